/*
 * Lets the player resolve a conflict between two profiles, the current one and another, shown side
 * by side. onShow creates two ConflictProfileView instances in the table and wires their events.
 * Picking a profile opens a confirmation modal; confirming passes the chosen id to the info's
 * callback and closes this window. Expanding one profile collapses the other. OnClose detaches the
 * handlers and OnClearState destroys both views, so each show builds them fresh.
 */
using NorleTia.Utils;
using NorleTia.WinSystem;
using CasualPoker.View.Windows.Modal;

namespace CasualPoker.View.Windows.SocialConflict {
    using UnityEngine;

    public class SocialConflictWindow : PokerBaseWindow {
        private const string CONFIRMATION_TITLE = "ET_CONFIRM_MERGE";
        private const string CONFIRMATION_DESC = "ET_CONFIRM_MERGE_DESC";
        private const string WINDOW_DESC = "ET_CONFLICT_DESCRIPTION";
        
        [SerializeField] protected ConflictProfileView profileViewPrefab;
        [SerializeField] protected UITable profileSelectionTable;
        [SerializeField] protected UILabel description;
        
        private ConflictProfileView _currentProfile;
        private ConflictProfileView _anotherProfile;

        private SocialConflictWindowInfo _info;

        protected override EWindowType pokerWindowType {
            get { return EWindowType.SocialConflict; }
        }

        public override bool isWholeScreenWindow {
            get { return true; }
        }

        public override bool isNeedToUseBlur {
            get { return false; }
        }

        protected override void onShow(BaseWindowInfo info) {
            _info = info as SocialConflictWindowInfo;
            _currentProfile = profileSelectionTable.transform.AddChildSimple(profileViewPrefab);
            _anotherProfile = profileSelectionTable.transform.AddChildSimple(profileViewPrefab);
            _currentProfile.SetData(_info.gameDataController, _info.current, true);
            _anotherProfile.SetData(_info.gameDataController, _info.another, false);
            _currentProfile.OnProgressSelected += OnProgressSelected;
            _anotherProfile.OnProgressSelected += OnProgressSelected;
            _currentProfile.OnDetailsShown += UpdateProfileViews;
            _anotherProfile.OnDetailsShown += UpdateProfileViews;
            // The localized description is a format string whose first placeholder receives the
            // other player's name.
            description.text = string.Format(Locale.GetText(WINDOW_DESC), _info.another.playerName);
        }

        protected override void OnClose() {
            _currentProfile.OnProgressSelected -= OnProgressSelected;
            _anotherProfile.OnProgressSelected -= OnProgressSelected;
            _currentProfile.OnDetailsShown -= UpdateProfileViews;
            _anotherProfile.OnDetailsShown -= UpdateProfileViews;
        }

        /// <summary>
        /// Destroys the views built in onShow; without this, each show would add two more entries
        /// to the table.
        /// </summary>
        protected override void OnClearState() {
            Destroy(_currentProfile.gameObject);
            Destroy(_anotherProfile.gameObject);
            _currentProfile = null;
            _anotherProfile = null;
        }

        private void OnProgressSelected(int profileId) {
            // The confirmation text names the profile that was not chosen: choosing the current id
            // shows the other player's name, and the reverse.
            var anotherPlayerName = profileId == _info.current.id ? _info.another.playerName : _info.current.playerName;
            // Only the confirm action applies the selection and closes this window. The cancel
            // action is empty, so the conflict window stays open.
            var okData = new ModalData.ButtonData(() => {
                _info.OnProfileSelected(profileId);
                Close();
            }, Locale.GetText("ET_OK"), ModalData.ButtonData.EButType.Confirm);

            var cancelData = new ModalData.ButtonData(() => { 
            }, Locale.GetText("ET_CANCEL"), ModalData.ButtonData.EButType.Discard);

            var data = new ModalData(string.Format(Locale.GetText(CONFIRMATION_DESC), anotherPlayerName), Locale.GetText(CONFIRMATION_TITLE),
                new[] {okData, cancelData});
            // The modal is shown through the shared WinManager singleton.
            Singleton<WinManager>.instance.ShowWindow(ModalInfo.CreateInfo(data));
        }

        /// <summary>
        /// Collapses whichever profile was not just expanded, then repositions the table so its
        /// layout follows the changed views.
        /// </summary>
        private void UpdateProfileViews(int selectedProfile) {
            if (selectedProfile == _info.current.id) {
                _anotherProfile.UpdateSelectionView(false);
            } else {
                _currentProfile.UpdateSelectionView(false);
            }
            profileSelectionTable.Reposition();
        }
    }
}
