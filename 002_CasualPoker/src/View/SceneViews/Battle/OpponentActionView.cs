/*
 * Briefly shows the opponent's last action as a label over a backing sprite. ShowAction sets the
 * text, fades the label and backing in over half a second, and schedules a hide after the
 * configured timing. The hide fades both out and raises OnHide. A pending hide is removed from the
 * timer before each new action and when the object is destroyed.
 */
using System;
using NorleTia;
using CasualPoker.Model.Battle.Actions;
using CasualPoker.View.SceneViews.Battle.Money;
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle
{
    public class OpponentActionView : MonoBehaviour
    {
        private const string ALL_IN_LABEL = "ALL IN";
        private const string BET_LABEL = "BET";
        [SerializeField] protected BetTimingSettings _settings;
        [SerializeField] protected UILabel _action;
        [SerializeField] protected UISprite _back;
        private int _opponentId;
        
        public event Action OnHide;

        private void Awake()
        {
            _action.gameObject.SetActive(false);
        }

        private void OnDestroy()
        {
            Clear();
        }

        public void Init(int rivalId)
        {
            _opponentId = rivalId;
        }

        public void ShowAction(int playerId, bool hasBets, PlayerAction.EActionType action)
        {
            Clear();
            switch (action)
            {
                case PlayerAction.EActionType.AllIn:
                    _action.text = ALL_IN_LABEL;
                    break;
                case PlayerAction.EActionType.Raise:
                    // When hasBets is false a raise is labelled BET; otherwise it shows the
                    // upper-cased action name.
                    _action.text = hasBets ? action.ToString().ToUpper() : BET_LABEL;
                    break;
                default:
                    _action.text = action.ToString().ToUpper();
                    break;
            }

            _action.gameObject.SetActive(true);
            DOTween.To(SetAlpha, 0f, 1f, 0.5f);
            Timer.instance.AddDelayCall(HideLabelHandler, _settings.opponentActionTiming);
        }

        private void SetAlpha(float a)
        {
            // Only alpha changes, and the label and its backing get the same value so they fade
            // together.
            _action.color = new Color(_action.color.r, _action.color.g, _action.color.b, a);
            _back.color = new Color(_back.color.r, _back.color.g, _back.color.b, a);
        }

        /// <summary>
        /// OnHide is raised as soon as the fade-out starts, not after it ends.
        /// </summary>
        private void HideLabelHandler()
        {
            DOTween.To(SetAlpha, 1f, 0f, 0.5f);
            OnHide.Fire();
        }

        private void Clear()
        {
            // The timer instance is checked first because this also runs from OnDestroy.
            if (Timer.instance != null)
            {
                Timer.instance.Remove(HideLabelHandler);
            }
        }
    }
}
