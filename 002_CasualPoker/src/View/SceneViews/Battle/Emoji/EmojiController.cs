/*
 * Wires up battle emoji. Init registers for incoming emoji proxy commands, spawns the user and
 * opponent emoji views, the selection list and its toggle button under the configured anchors, and
 * starts the tap hint if one is assigned. Picking an emoji sends it to the opponent through the
 * proxy controller, shows it on the user's side and hides the list. Emoji received from the
 * opponent appear on the opponent view unless the list is muted, and OnDestroy removes both
 * subscriptions.
 */
using CasualPoker.Logic.Controllers.Proxy;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Proxy;
using CasualPoker.Storage;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Emoji
{
    public class EmojiController : MonoBehaviour
    {
        [SerializeField]
        protected EmojiView _emojiViewPrefab;

        [SerializeField]
        protected EmojiSelectionList _emojiSelectionListPrefab;

        [SerializeField]
        protected UIButton _emojiButtonPrefab;

        [SerializeField]
        protected EmojiPositions _positions;

        [SerializeField]
        protected EmojiTapHint _tapHint;



        private IProxyController _proxyController;
        private int _opponentId;

        private EmojiView _userView;
        private EmojiView _opponentView;
        private EmojiSelectionList _selectionList;
        private UIButton _showHideButton;



        /// <summary>
        /// Init sets the proxy controller, so a non-null controller marks the component as set up;
        /// OnDestroy clears it again.
        /// </summary>
        public bool inited
        {
            get
            {
                return _proxyController != null;
            }
        }



        public void Init(IProxyController proxyController, EBattleMode battleMode, int battleCount, int opponentId)
        {
            // A second Init is rejected, so handlers are not registered twice and the views are
            // not spawned twice.
            if (inited)
            {
                Debug.LogError("[Emojicontroller] already inited");
                return;
            }

            _proxyController = proxyController;
            _opponentId = opponentId;
            _proxyController.AddHandlerForType(EProxyCommand.Emoji, EmojiReceivedHandler);

            _userView = _positions.userEmojiParent.AddChildSimple(_emojiViewPrefab, true, true);
            _opponentView = _positions.opponentEmojiParent.AddChildSimple(_emojiViewPrefab, true, true);
            _selectionList = _positions.emojiListParent.AddChildSimple(_emojiSelectionListPrefab, true, true);
            _showHideButton = _positions.buttonParent.AddChildSimple(_emojiButtonPrefab, true, true);

            EventDelegate.Set(_showHideButton.onClick, SwitchSelectionVisibility);

            _selectionList.OnEmojiSelected += OnEmojiSelected;
            _selectionList.Hide();

            // Only the opponent view gets the hero loader, so only received emoji can trigger a
            // hero animation.
            _opponentView.SetHeroLoader(_positions.heroLoader);

            if (_tapHint != null)
            {
                _tapHint.Init(battleCount, battleMode);

                _tapHint.TryShowHint();
            }
        }


        /// <summary>
        /// Any tap on the toggle button counts as acting on the hint.
        /// </summary>
        private void SwitchSelectionVisibility()
        {
            if (_tapHint != null)
            {
                _tapHint.OnHintActionCompleted();
            }

            _selectionList.SwitchVisibility();
        }


        private void OnDestroy()
        {
            if (_proxyController != null)
            {
                _proxyController.RemoveHandlerForType(EProxyCommand.Emoji, EmojiReceivedHandler);
                _proxyController = null;
            }

            if (_selectionList != null)
            {
                _selectionList.OnEmojiSelected -= OnEmojiSelected;
            }
        }


        private void OnEmojiSelected(EmojiProxyCommand.E_EmojiType emojiType)
        {
            // The local view shows the emoji at once, without waiting for any reply.
            _proxyController.SendProxyCommand(_opponentId, new EmojiProxyCommand(emojiType));
            _userView.ShowEmoji(emojiType);
            _selectionList.Hide();
        }



        private void EmojiReceivedHandler(int senderId, BaseProxyCommand command)
        {
            // Mute is static on EmojiSelectionList, so it applies to every controller; commands
            // from any sender other than the opponent are ignored.
            if (EmojiSelectionList.isMuted || senderId != _opponentId)
            {
                return;
            }

            // Relies on Emoji commands arriving as EmojiProxyCommand instances, since the handler
            // is registered only for that command type.
            EmojiProxyCommand emojiCommand = command as EmojiProxyCommand;

            _opponentView.ShowEmoji(emojiCommand.emojiType);
        }
    }
}
