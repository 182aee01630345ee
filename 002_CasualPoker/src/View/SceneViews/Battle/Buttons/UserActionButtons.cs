/*
 * Coordinates three action buttons, a menu button, a blackout and hint and description labels from
 * a single AllViewState. Every Show* or HideAll call rewrites that state and enables the
 * component. The next Update pushes the state to all widgets and disables the component again, so
 * several calls in one frame collapse into one refresh. ShowBasicHint applies its state in two
 * steps: the buttons are hidden first, and the hint appears only once no button reports isHiding.
 */
#region Using Statements
using System;
using UnityEngine;
#endregion

namespace CasualPoker.View.SceneViews.Battle.Buttons
{
    public class UserActionButtons : MonoBehaviour
    {
        /// <summary>
        /// ShowPokerActions reads exactly this many entries, in the order left, center, right.
        /// </summary>
        public const int BUTTONS_COUNT = 3;

        [SerializeField]
        protected ActionButtonView _leftButton;
        [SerializeField]
        protected CenterButtonView _centerButton;
        [SerializeField]
        protected RightButtonView _rightButton;
        [SerializeField]
        protected UIButton _menuButton;

        [SerializeField]
        protected GameObject _blackout;
        [SerializeField]
        protected UILabel _hintLabel;
        [SerializeField]
        protected UILabel _descriptionLabel;


        /// <summary>
        /// Keeps Update from touching the buttons before Init has run.
        /// </summary>
        private bool _inited;
        private bool _isPokerActions;

        private AllViewState _viewState;
        /// <summary>
        /// This state is applied only after every button has finished hiding. ResetViewState clears
        /// it, so any later Show call cancels a pending hint.
        /// </summary>
        private AllViewState? _afterHidingCompleteState;
        /// <summary>
        /// Nothing here clears it, so after LockMenuButton the menu button can no longer be shown.
        /// </summary>
        private bool _menuButtonIsLocked;

        public bool isMenuButtonActive { get { return _menuButton.gameObject.activeSelf; } }

        public void Init()
        {
            _leftButton.Init();
            _rightButton.Init();
            _centerButton.Init();

            // The component starts disabled; Update runs only once OrderUpdateViewState enables
            // it.
            enabled = false;

            _inited = true;
        }


        /// <summary>
        /// Only the colliders are disabled. The next refresh re-enables every button that has data,
        /// because SetData enables non-null buttons.
        /// </summary>
        public void LockButtonsClicks()
        {
            _leftButton.buttonIsEnabled = false;
            _rightButton.buttonIsEnabled = false;
            _centerButton.buttonIsEnabled = false;
        }


        private void Update()
        {
            if (_inited)
            {
                // Applies the current state first; for a pending hint that is the all-hidden
                // state, which starts the hide animations.
                UpdateViewState();

                if (_afterHidingCompleteState.HasValue)
                {
                    // Returning here leaves the component enabled, so Update runs again next frame
                    // and keeps polling until hiding is done.
                    if (IsAnyButtonHiding())
                    {
                        return;
                    }

                    _viewState = _afterHidingCompleteState.Value;
                    _afterHidingCompleteState = null;

                    UpdateViewState();
                }
            }

            // Reached once the state is fully applied, or when Init has not run, so Update stops
            // until the next order.
            enabled = false;
        }


        public void HideAll()
        {
            if (_isPokerActions)
            {
                _isPokerActions = false;
            }

            ResetViewState();
            OrderUpdateViewState();
        }


        public void HideMenuButton()
        {
            _menuButton.gameObject.SetActive(false);
        }


        public void EnableMenuButton()
        {
            // Stays hidden once LockMenuButton has been called.
            _menuButton.gameObject.SetActive(!_menuButtonIsLocked);
        }


        public void LockMenuButton()
        {
            _menuButtonIsLocked = true;
            HideMenuButton();
        }


        public void AddMenuButtonDelegate(EventDelegate.Callback onClick)
        {
            EventDelegate.Add(_menuButton.onClick, onClick);
        }


        public void RemoveMenuButtonDelegate(EventDelegate.Callback onClick)
        {
            EventDelegate.Remove(_menuButton.onClick, onClick);
        }


        public void ShowPokerActions(ButtonData[] arr, bool isCenterFrozen, bool isRightBoosted)
        {
            // Also cancels any hint still waiting for the buttons to hide.
            ResetViewState();
            // The array needs at least BUTTONS_COUNT entries; index 0 goes to the left button, 1
            // to the center and 2 to the right.
            _viewState.leftData = arr[0];
            _viewState.centerData = arr[1];
            _viewState.rightData = arr[2];
            _viewState.isCenterFrozen = isCenterFrozen;
            _viewState.isRightBoosted = isRightBoosted;
            OrderUpdateViewState();
            _isPokerActions = true;
        }


        public void ShowBlackout()
        {
            ResetViewState();
            _viewState.showBlackout = true;
            OrderUpdateViewState();
        }


        public void ShowBasicHint(string hintText, bool showBlackOut = true)
        {
            ResetViewState();
            _viewState.showBlackout = showBlackOut;

            // AllViewState is a struct, so toHide is a copy and _viewState keeps every button
            // hidden. Update shows that state first, waits for the hide animations, then switches
            // to this copy with the hint text.
            var toHide = _viewState;
            toHide.showBlackout = showBlackOut;
            toHide.hintText = hintText;
            _afterHidingCompleteState = toHide;

            OrderUpdateViewState();
        }


        public void ShowConfirmButton(string buttonText, Action callback, bool showBlackOut = true)
        {
            ResetViewState();
            _viewState.showBlackout = showBlackOut;
            _viewState.centerData = new ButtonData(buttonText, callback);
            OrderUpdateViewState();
        }


        public void ShowTwoSelectionButtonsWithDesc(string leftButtonText, Action leftCallback,
                                                    string rightButtonText, Action rightCallback,
                                                    string description, bool showBlackOut = true)
        {
            ResetViewState();
            _viewState.showBlackout = showBlackOut;
            _viewState.leftData = new ButtonData(leftButtonText, leftCallback);
            _viewState.rightData = new ButtonData(rightButtonText, rightCallback);
            _viewState.descriptionText = description;
            OrderUpdateViewState();
        }


        public void ShowTwoSelectionButtonsWithConfirmButton(string leftButtonText, Action leftCallback,
                                                             string rightButtonText, Action rightCallback,
                                                             string confirmButtonText, Action confirmButtonCallback,
                                                             bool showBlackOut = true)
        {
            ResetViewState();
            _viewState.showBlackout = showBlackOut;
            _viewState.leftData = new ButtonData(leftButtonText, leftCallback);
            _viewState.rightData = new ButtonData(rightButtonText, rightCallback);
            _viewState.centerData = new ButtonData(confirmButtonText, confirmButtonCallback);
            OrderUpdateViewState();
        }


        /// <summary>
        /// Changes only the state and orders no update. The button follows at the next refresh
        /// ordered by another call, or by an Update that is already pending.
        /// </summary>
        public void DisableLeftButton()
        {
            _viewState.leftData = ButtonData.NULL;
        }


        public void DisableRightButton()
        {
            _viewState.rightData = ButtonData.NULL;
        }


        /// <summary>
        /// Unity overloads the comparison, so this is false once the component has been destroyed;
        /// enabling is then skipped and a warning is logged.
        /// </summary>
        private void OrderUpdateViewState()
        {
            if (this != null)
            {
                enabled = true;
            }
            else
            {
                Debug.LogWarning("[UserActionButtons] objects is already destroyed");
            }
        }


        private void UpdateViewState()
        {
            _leftButton.SetData(_viewState.leftData);

            // The frozen and boosted flags are set before SetData, so the show trigger chosen
            // inside SetData already matches the new state.
            _centerButton.SetFrozen(_viewState.isCenterFrozen);
            _centerButton.SetData(_viewState.centerData);

            _rightButton.SetIsBoosted(_viewState.isRightBoosted);
            _rightButton.SetData(_viewState.rightData);

            SetBlackoutActive(_viewState.showBlackout);

            // An empty or null hint hides the label and leaves its old text unchanged.
            _hintLabel.cachedGameObject.SetActive(_viewState.hasHint);
            if (_viewState.hasHint)
            {
                _hintLabel.text = _viewState.hintText;
            }

            _descriptionLabel.cachedGameObject.SetActive(_viewState.hasDesc);
            if (_viewState.hasDesc)
            {
                _descriptionLabel.text = _viewState.descriptionText;
            }
        }


        private void ResetViewState()
        {
            _viewState.leftData = ButtonData.NULL;
            _viewState.centerData = ButtonData.NULL;
            _viewState.rightData = ButtonData.NULL;

            _viewState.showBlackout = false;
            _viewState.descriptionText = null;
            _viewState.hintText = null;

            _viewState.isCenterFrozen = false;
            _viewState.isRightBoosted = false;

            _afterHidingCompleteState = null;
        }


        /// <summary>
        /// The blackout is optional; without one assigned, blackout requests are ignored.
        /// </summary>
        private void SetBlackoutActive(bool value)
        {
            if (_blackout != null)
            {
                _blackout.SetActive(value);
            }
        }


        private bool IsAnyButtonHiding()
        {
            return _leftButton.isHiding || _centerButton.isHiding || _rightButton.isHiding;
        }

        /// <summary>
        /// Being a value type, assigning it copies every field, which the two-step state in
        /// ShowBasicHint depends on.
        /// </summary>
        struct AllViewState
        {
            public ButtonData leftData;
            public ButtonData centerData;
            public ButtonData rightData;

            public bool showBlackout;

            public string hintText;
            public string descriptionText;

            public bool isCenterFrozen;
            public bool isRightBoosted;

            public bool hasHint { get { return !string.IsNullOrEmpty(hintText); } }
            public bool hasDesc { get { return !string.IsNullOrEmpty(descriptionText); } }
        }
    }
}
