/*
 * Shows the rival's ability card, plays it through the shared animation manager and reports when
 * it is done. ShowAbility takes a card from the pool and places it at the start position. Unless
 * manual mode is on, it also schedules OnShowTimeComplete after the configured show time; in
 * manual mode, ManualModeApply triggers that step instead. The card is then applied, and
 * OnShowComplete fires right after applying (before the deal) or once the card reaches history. A
 * static reference keeps the one registered instance.
 */
using System;
using CasualPoker.Model.Battle.Ability;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Abilities
{
    public class RivalAbilitiesViewController : MonoBehaviour
    {
        public static event Action OnStartShowingAbility;

        private static RivalAbilitiesViewController s_curInstance;

        public static RivalAbilitiesViewController curInstance => s_curInstance;

        [SerializeField] protected Transform _startPosition;

        private BattleAbilityCardView _view;

        private BAAnimationContext _context;

        private bool _isAbilityAnimating;
        private bool _isManualMode;

        public event Action OnShowComplete;

        private void Awake()
        {
            // A second instance logs an error and does not replace the first, which stays as
            // curInstance.
            if (s_curInstance != null)
            {
                NorleTia.Log.Error("[RivalAbilitiesViewController] should be only one instance");
                return;
            }

            s_curInstance = this;
        }

        private void OnDestroy()
        {
            // Cleared only if this is the registered instance, so destroying a duplicate leaves
            // the first one in place.
            if (s_curInstance == this)
            {
                s_curInstance = null;
            }
        }

        public void Init(BAAnimationContext context)
        {
            _context = context;
        }

        public void ActivateManualMode()
        {
            // Cancels a pending delayed apply, so the shown card waits for ManualModeApply.
            Timer.instance.Remove(OnShowTimeComplete);
            _isManualMode = true;
        }

        public void ManualModeApply()
        {
            if (!_isManualMode)
            {
                NorleTia.Log.Error($"[{nameof(RivalAbilitiesViewController)}] not in manual mode!");
                return;
            }

            if (_view == null)
            {
                NorleTia.Log.Error($"[{nameof(RivalAbilitiesViewController)}] view is null!");
                return;
            }

            if (_isAbilityAnimating)
            {
                NorleTia.Log.Error($"[{nameof(RivalAbilitiesViewController)}] view is already animating");
                return;
            }

            // Manual mode ends here, so the next ShowAbility uses the timer again unless manual
            // mode is switched on anew.
            _isManualMode = false;
            OnShowTimeComplete();
        }

        public void ResetView()
        {
            _isManualMode = false;
            
            if (_view != null)
            {
                Timer.instance.Remove(OnShowTimeComplete);

                // While the card animates, the animation manager holds it, so only the handlers
                // are removed; an idle card goes back to the pool instead.
                if (_isAbilityAnimating)
                {
                    _context.animManager.OnApplyComplete -= OnApplyComplete;
                    _context.animManager.OnMoveToHistoryComplete -= OnMoveToHistoryComplete;
                }
                else
                {
                    _context.cardPool.ReturnToThePool(_view);
                }

                _isAbilityAnimating = false;
                _view = null;
            }
        }

        public void ShowAbility(BattleAbility acd)
        {
            OnStartShowingAbility.Fire();
            
            _view = _context.cardPool.GetObjectFromPool();
            _view.mainTrans.SetParent(_startPosition, false);
            TransformUtils.ResetPosAndScale(_view.mainTrans);
            NGUITools.MarkParentAsChanged(_view.mainTrans.gameObject);
            _view.SetData(new BAData
            {
                ability = acd,
                isUser = false,
                isHistory = false,
                isClickable = false
            });

            if (!_isManualMode)
            {
                Timer.instance.AddDelayCall(OnShowTimeComplete, _context.animSettings.rivalAbilityShowTime);
            }
        }
		
        private void OnShowTimeComplete()
        {
            _view.ManualApply();
            _isAbilityAnimating = true;
            // Subscribing before OnCardApplied means a completion raised during that call is still
            // caught.
            _context.animManager.OnApplyComplete += OnApplyComplete;
            _context.animManager.OnCardApplied(_view);
        }

        private void OnApplyComplete(BattleAbilityCardView view)
        {
            if (_context.animManager.isBeforeDeal)
            {
                //if it's rival "intro" card - that's enough, let cards animate alone
                CheckShowComplete(view);
            }
            else if (_view == view)
            {
                //if it's rival "regular" card - wait until it moves to another half_screen
                _context.animManager.OnMoveToHistoryComplete += OnMoveToHistoryComplete;
            }
        }

        private void OnMoveToHistoryComplete(BattleAbilityCardView view)
        {
            CheckShowComplete(view);
        }
        
        private void CheckShowComplete(BattleAbilityCardView view)
        {
            // Events about other cards are ignored. Only this controller's current card ends the
            // sequence, after which both handlers are removed and _view is cleared so a new card
            // can be shown.
            if (_view == view)
            {
                _isAbilityAnimating = false;
                _view = null;
                _context.animManager.OnApplyComplete -= OnApplyComplete;
                _context.animManager.OnMoveToHistoryComplete -= OnMoveToHistoryComplete;
                OnShowComplete.Fire();
            }
        }
        
    }
}
