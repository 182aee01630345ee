/*
 * Locale management: lists the available locales and exposes the current one as an object and as
 * an id. It loads text from a BundleGameManager, switches locale by id and raises events when the
 * locale changes or bundles finish loading. SetController attaches a UserController.
 */
using System;
using System.Collections.Generic;
using NorleTia.Text;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.View.Bundles;

namespace CasualPoker.Logic.Controllers.Localization
{
    public interface ILocalizationController
    {
        List<ILocale> availableLocales { get; }
        ILocale currentLocale { get; }
        string currentLocaleId { get; }

        event Action OnLocaleChanged;
        event Action OnBundlesLoaded;

        void LoadFromBundles(BundleGameManager bm);
        void ChangeLocale(string localeId);

        void SetController(UserController uc);
    }
}
