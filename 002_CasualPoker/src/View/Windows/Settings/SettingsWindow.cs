/*
 * Shows the settings window: sound and music toggles bound to the shared audio settings, the
 * player id, the app version, a language sub-panel, the social login state, and optional broadcast
 * and native-network buttons. onShow reads everything from the SettingsWindowInfo it receives. It
 * then subscribes to the social manager's and DeviceSNManager's state events and refreshes the
 * views. OnClearState removes those subscriptions and resets the language sub-panel. The two
 * switchers are created once, on the first show, and reused afterwards, so their handlers are
 * attached on every show and detached on every clear.
 */
namespace CasualPoker.View.Windows.Settings {
    using UnityEngine;
    using NorleTia.Utils;
    using CasualPoker.Logic.Controllers.Localization;
    using CasualPoker.Social;
    using CasualPoker.View.Common;
    using CasualPoker.View.Permanent.Broadcasting;
    using CasualPoker.View.SceneViews.Common;
    using CasualPoker.View.Social;
    using CasualPoker.View.Windows.ChangeLocale;

    public class SettingsWindow : PokerBaseWindow {
        private const string VERSION_KEY = "ET_VERSION";
        private const string URL_VK_GAMES = "https://vk.com/vkgames";

        [SerializeField] protected GameObject mainPart;
        [SerializeField] protected ChangeLocaleWindow localePart;
        [SerializeField] protected LocaleButton changeLocaleButton;
        [SerializeField] protected UILabel nameLabel;
        [SerializeField] protected UILabel versionLabel;
        [SerializeField] protected SwitchComponent switcherPrefab;
        [SerializeField] protected Transform soundSwitcherParent;
        [SerializeField] protected Transform musicSwitcherParent;
        [SerializeField] protected NamedStateObjects _socialStates;
        /// <summary>
        /// UpdateState indexes this array by casting snManager.name to int, so the array order must
        /// match that enum's order.
        /// </summary>
        [SerializeField, Tooltip("According to enum SNNames items order")] protected SNUserDataView[] _userDataViews;
        [SerializeField] protected NativeGameNetworkComponent _gpgsComponent;
        [SerializeField] protected GameObject _broadcastButton;
        [SerializeField] protected GameObject[] _logoutButtons;

        private SettingsWindowInfo _info;
        private SwitchComponent _soundSwitcher;
        private SwitchComponent _musicSwitcher;
        private ILocalizationController _localizationController;

        /// <summary>
        /// Created in onShow from the current snManager and released through Snippets.Dispose in
        /// OnClearState.
        /// </summary>
        private AuthorizeWaiter _authorizeWaiter;

        private ISNManager snManager {
            get { return _info.snManager; }
        }

        protected override EWindowType pokerWindowType {
            get { return EWindowType.Settings; }
        }

        public override bool isWholeScreenWindow {
            get { return false; }
        }

        /// <summary>
        /// Relies on onShow having run, since it reaches _info through snManager and uses the
        /// switchers created there.
        /// </summary>
        protected override void OnClearState() {
            localePart.Hide();
            localePart.OnCloseWindow -= Close;
            // Brings back the main panel in case ShowLanguageWindow hid it, so the next show
            // starts on the main page.
            mainPart.gameObject.SetActive(true);
            snManager.StateChanged -= SocialStateChangedHandler;
            DeviceSNManager.OnAuthStateChanged -= UpdateNativeSnButtons;
            Snippets.Dispose(ref _authorizeWaiter);
            _soundSwitcher.OnValueChange -= OnValueChangeSound;
            _musicSwitcher.OnValueChange -= OnValueChangeMusic;
        }

        protected override void onShow(NorleTia.WinSystem.BaseWindowInfo info) {
            // Both switchers are instantiated together only on the first show; later shows reuse
            // the same instances.
            if (_soundSwitcher == null && _musicSwitcher == null) {
                _soundSwitcher = soundSwitcherParent.AddChildSimple(switcherPrefab);
                _musicSwitcher = musicSwitcherParent.AddChildSimple(switcherPrefab);
            }
            _info = info as SettingsWindowInfo;
            // Each switcher gets its value before its handler is attached. Detaching in
            // OnClearState keeps handlers from piling up across repeated shows.
            _soundSwitcher.SetData(_info.audio.soundOn);
            _soundSwitcher.OnValueChange += OnValueChangeSound;
            _musicSwitcher.SetData(_info.audio.musicOn);
            _musicSwitcher.OnValueChange += OnValueChangeMusic;
            _localizationController = _info.localizationController;
            nameLabel.text = _info.currentPlayerData.id.ToString();
            changeLocaleButton.SetData(_localizationController.currentLocale, true, isMenuButton: true);
            // Appends Application.version, the app's build version string, to the localized
            // version caption.
            versionLabel.text = Locale.GetText(VERSION_KEY) + Application.version;
            DeviceSNManager.OnAuthStateChanged += UpdateNativeSnButtons;
            snManager.StateChanged += SocialStateChangedHandler;
            _authorizeWaiter = new AuthorizeWaiter(snManager);
            // The broadcast button's visibility must be set before UpdateNativeSnButtons runs,
            // because that method reads its activeSelf.
            _broadcastButton.SetActive(BroadcastView.isCanBroadcast);
            UpdateState();
            UpdateNativeSnButtons();

            var isOn = true;
            foreach (var button in _logoutButtons) {
                button.SetActive(isOn);
            }
        }

        /// <summary>
        /// Logs an error and opens nothing when settings is null or its supportUrl is null or
        /// empty.
        /// </summary>
        public void OnSupportClick() {
            if (_info.settings != null && !string.IsNullOrEmpty(_info.settings.supportUrl)) {
                URLUtil.OpenURL(_info.settings.supportUrl);
            } else {
                Debug.LogError("Support url is unavailable");
            }
        }

        public void OnSocialGroupClick() {
            SocialGroupVisiting.HandleGroupButtonClick(snManager.name);
        }

        public void OnVKGamesClick() {
            URLUtil.OpenURL(URL_VK_GAMES);
        }

        public void OnLoginClick() {
            snManager.Login();
        }

        public void OnLogoutClick() {
            snManager.Logout();
        }

        /// <summary>
        /// Swaps the main panel for the language panel. The language panel's close event closes
        /// this whole window, and OnClearState removes that subscription.
        /// </summary>
        public void ShowLanguageWindow() {
            localePart.Show(_localizationController);
            mainPart.gameObject.SetActive(false);
            localePart.OnCloseWindow += Close;
        }

        /// <summary>
        /// Starts the broadcast, then closes the settings window.
        /// </summary>
        public void OnStartBroadcastClick() {
            BroadcastView.StartBroadcast();
            Close();
        }

        private void OnValueChangeSound(bool value) {
            _info.audio.soundOn = value;
        }

        private void OnValueChangeMusic(bool value) {
            _info.audio.musicOn = value;
        }

        private void SocialStateChangedHandler() {
            UpdateState();
        }

        /// <summary>
        /// Selects the named social state and pushes the manager's user data into the view at the
        /// index of its network name.
        /// </summary>
        private void UpdateState() {
            _socialStates.current = GetStateName();
            _userDataViews[(int) snManager.name].userData = snManager.userData;
        }

        /// <summary>
        /// Builds the state name from the connection state and the network name; for example, an
        /// authorized manager named SomeNet gives "connected_SomeNet". Any state other than
        /// Authorized gets the "disconnected_" prefix.
        /// </summary>
        private string GetStateName() {
            var prefix = _info.snManager.state == SNManagerStates.Authorized ? "connected_" : "disconnected_";
            return prefix + _info.snManager.name;
        }

        /// <summary>
        /// While the broadcast button is shown, the native network component is given a null state;
        /// otherwise it mirrors DeviceSNManager.isAuthenticated.
        /// </summary>
        private void UpdateNativeSnButtons() {
            if (_broadcastButton.activeSelf) {
                Debug.LogError("[SettingsWindow] can't show gpgs and broadcast button simultaneously. Need to remake the interface");
                _gpgsComponent.SetState(null);
            } else {
                _gpgsComponent.SetState(DeviceSNManager.isAuthenticated);
            }
        }
    }
}
