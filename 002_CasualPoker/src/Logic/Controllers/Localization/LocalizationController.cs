/*
 * Sets up the app's locale from a LocaleSettings asset in Resources and keeps it in step with the
 * user's chosen language. The constructor loads the asset, applies any language saved in
 * PlayerPrefs, initializes the locale provider and builds the list of available locales; it throws
 * if the asset is missing or of the wrong type. After SetController, language changes reported by
 * the user controller switch the locale, save the choice to PlayerPrefs and raise OnLocaleChanged.
 */
using System;
using System.Collections.Generic;
using NorleTia.Text;
using NorleTia.Utils;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Storage;
using CasualPoker.View.Bundles;
using CasualPoker.View.GameLoading.Scene;
using UnityEngine;
using Object = UnityEngine.Object;

namespace CasualPoker.Logic.Controllers.Localization
{
    public class LocalizationController : ILocalizationController {
        private const string LOCALE_RESOURCE_NAME = "LocaleSettings";
        private const string BUNDLE_NAME = "localization";
        
        private UserController _userController;
        private ILocaleSettings _localeSettings;
        private LocaleProviderResource _localeResource;
        private ScriptableObjectAssetLoader _assetLoader;

        public event Action OnLocaleChanged;
        public event Action OnBundlesLoaded;

        public LocalizationController() {
            LoadLocaleFromResource();
            // Must follow LoadLocaleFromResource, which sets _localeResource, and come before
            // Initialize, which takes the settings built here.
            InitLocalizationSettings();
            _localeResource.Initialize(_localeSettings);
            InitAvailableLocales();
        }

        public ILocale currentLocale => Locale.currentLocale;
        public string currentLocaleId => Locale.currentLocale.languageCode;
        public List<ILocale> availableLocales { get; private set; }

        public void LoadFromBundles(BundleGameManager bm) {
            // Raises OnBundlesLoaded at once, with the Resources copy of the settings still in
            // use.
            ActionExtension.Fire(OnBundlesLoaded);
        }

        public void SetController(UserController uc) {
            // Unsubscribing from the previous controller keeps two controllers from both driving
            // the locale.
            if (_userController != null) {
                _userController.OnUserLanguageUpdated -= CheckLocaleSwitchingAndCallEvents;
            }
            _userController = uc;
            _userController.OnUserLanguageUpdated += CheckLocaleSwitchingAndCallEvents;
            // The first sync calls CheckLocaleSwitching directly, so it changes the locale without
            // raising OnLocaleChanged.
            CheckLocaleSwitching(_userController.currentLanguage);
        }

        public void ChangeLocale(string newLangId) {
            // The locale is not switched here; it changes when the user controller raises
            // OnUserLanguageUpdated. SetController must have been called first.
            _userController.SetLanguage(newLangId);
        }

        private void CheckLocaleSwitchingAndCallEvents(string newLangId) {
            bool switched = CheckLocaleSwitching(newLangId);
            if (switched) {
                ActionExtension.Fire(OnLocaleChanged);
            }
        }

        private bool CheckLocaleSwitching(string newLangId) {
            // Returns false with no side effects when the language is unchanged.
            if (currentLocale.languageCode == newLangId) {
                return false;
            }
            // Saved before switching, so InitLocalizationSettings picks this language on the next
            // start.
            PlayerPrefs.SetString(CookieKeys.SELECTED_LANG, newLangId);
            PlayerPrefs.Save();
            Locale.SwitchLocale(newLangId);
            
            return true;
        }

        private void InitAvailableLocales() {
            availableLocales = new List<ILocale>();
            foreach (var code in _localeResource.languageCodes) {
                // One entry per language code in the resource, in the resource's order.
                availableLocales.Add(_localeResource.GetLocale(code.code));
            }
        }

        private void LoadLocaleFromResource() {
            Object loaded = Resources.Load(LOCALE_RESOURCE_NAME);
            if (loaded == null) {
                throw new Exception("Localization settings file wasn't found");
            }
            // The as cast yields null for an object of another type, and the next check turns that
            // into an exception.
            _localeResource = loaded as LocaleProviderResource;
            
            if (_localeResource == null) {
                throw new Exception("Localization settings file has wrong format");
            }
        }

        private void UpdateLocalizationFromAssetBundles(BundleGameManager bm) {
            _assetLoader = new ScriptableObjectAssetLoader(bm.GetBundle(BUNDLE_NAME), LOCALE_RESOURCE_NAME);
            _assetLoader.OnAssetInstantiated += OnLocalizationLoaded;
            _assetLoader.LoadAndRetain();
        }

        private void OnLocalizationLoaded(ScriptableObject so) {
            // Replaces the Resources copy with the bundle asset, initializes it with the same
            // settings and rebuilds the locale list before disposing of the loader.
            _localeResource = so as LocaleProviderResource;
            _localeResource.Initialize(_localeSettings);
            InitAvailableLocales();
            _assetLoader.Dispose();
            ActionExtension.Fire(OnBundlesLoaded);
        }

        private void InitLocalizationSettings() {
            _localeSettings = _localeResource.GetLocaleSettings();
            // A saved language overrides the resource's default current locale.
            if (PlayerPrefs.HasKey(CookieKeys.SELECTED_LANG)) {
                _localeSettings.currentLocale = PlayerPrefs.GetString(CookieKeys.SELECTED_LANG);
            }
        }
    }
}
