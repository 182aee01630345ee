/*
 * Emoji picker panel. On Awake it creates one button per emoji type except Undefined, stacks them
 * in a grid, sizes the background anchor to fit, and starts listening to every NGUI click. Showing
 * and hiding go through animator triggers, and a click outside the panel while it is visible hides
 * it. Button clicks are forwarded as OnEmojiSelected, and a static mute flag, toggled by the mute
 * button, is shared by all instances and read by EmojiController.
 */
using CasualPoker.Model.Battle.Proxy;
using CasualPoker.Storage;
using System;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Emoji
{
    public class EmojiSelectionList : MonoBehaviour
    {
        [SerializeField]
        protected UIGrid buttonGrid;

        [SerializeField]
        protected Transform backAnchor;

        [SerializeField]
        protected int backMargin;

        [SerializeField]
        protected EmojiSelectButton buttonPrefab;

        [SerializeField]
        protected Animator _animator;
        
        [SerializeField]
        protected GameObject _muteIcon;

        [SerializeField]
        protected GameObject _unmuteIcon;

        [SerializeField]
        protected GameObject _visibilityObject;

        private const string SWITCH = "SwitchVisibility";
        private const string HIDE = "Hide";



        /// <summary>
        /// Static, so the value persists across lists and battles until ResetIsMuted is called.
        /// </summary>
        public static bool isMuted
        {
            get;
            private set;
        }


        public static void ResetIsMuted()
        {
            isMuted = false;
        }



        public event Action<EmojiProxyCommand.E_EmojiType> OnEmojiSelected;

        private Transform _trans;


        private void Awake()
        {
            this._trans = this.transform;

            InstantiateButtons();
            UpdateMuteIcons();

            UICamera.onClick += OnGlobalClick;
        }


        private void OnDestroy()
        {
            UICamera.onClick -= OnGlobalClick;
        }


        private void OnGlobalClick(GameObject go)
        {
            // Ignores clicks while the panel is hidden and clicks on its own children, so taps
            // inside the panel, such as on the mute button, do not close it.
            if (!_visibilityObject.activeSelf || go.transform.IsChildOf(_trans))
            {
                return;
            }

            Hide();
        }



        public void OnClickMuteButton()
        {
            isMuted = !isMuted;

            UpdateMuteIcons();
        }


        public void SwitchVisibility()
        {
            // Each setter clears the opposite trigger, so a pending Hide and a pending Switch
            // never fire together.
            _animator.ResetTrigger(HIDE);
            _animator.SetTrigger(SWITCH);
        }


        public void Hide()
        {
            _animator.ResetTrigger(SWITCH);
            _animator.SetTrigger(HIDE);
        }



        private void InstantiateButtons()
        {
            Transform parent = this.buttonGrid.transform;

            foreach (EmojiProxyCommand.E_EmojiType emojiType in EnumUtils.GetValues<EmojiProxyCommand.E_EmojiType>())
            {
                if (emojiType == EmojiProxyCommand.E_EmojiType.Undefined)
                {
                    continue;
                }

                EmojiSelectButton button = parent.AddChildSimple(this.buttonPrefab, true, false);
                button.Init(OnButtonClick, emojiType);
            }

            this.buttonGrid.Reposition();
            
            // The height grows with the number of children: e.g. a margin of 20, four buttons and
            // a cell height of 60 give Y = 20 + 4 * 60 = 260; childCount counts every child of the
            // grid.
            this.backAnchor.SetPosY(this.backMargin + parent.childCount * this.buttonGrid.cellHeight);
        }


        private void OnButtonClick(EmojiSelectButton but)
        {
            OnEmojiSelected.Fire(but.emoji);
        }


        private void UpdateMuteIcons()
        {
            // The mute icon shows while not muted and the unmute icon shows while muted.
            _muteIcon.SetActive(!isMuted);
            _unmuteIcon.SetActive(isMuted);
        }
    }
}
