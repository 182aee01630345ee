/*
 * Starts a tutor when the current bankOffer promo has not been seen yet. Its id is saved in user
 * options whenever the Bank screen is the selected button. On each promo update or button change,
 * the saved id is compared with the current one. The start check runs only while the bank screen
 * is reported visible but Bank is not the selected button.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Bank;
using CasualPoker.Logic.Tutor.Scenario;
using CasualPoker.Logic.Tutor.Scenario.Commands;
using CasualPoker.Logic.Tutor.Scenario.Types;
using CasualPoker.Model.Bank;
using CasualPoker.View.Windows;

namespace Logic.Tutor.Scenario.Types
{
    public class TShowPromoScenario : TScreenScenario
    {
        private const string KEY_OPTION_PROMO = "last_promo";

        public TShowPromoScenario(TScenarioParseData data, MainController mainController)
            : base(data, mainController) { }

        /// <summary>
        /// Resets the saved id to "0", so any current promo with a different id counts as new
        /// again.
        /// </summary>
        public static void ClearSavedPromo(MainController mc)
        {
            SetPromoValue(mc, "0");
        }

        private static void SetPromoValue(MainController mc, string value)
        {
            mc.userController.options.SetValue(KEY_OPTION_PROMO, value);
        }

        /// <summary>
        /// The blocked set is every auto-shown window except LeagueFinishing.
        /// </summary>
        public override EWindowType[] GetCustomBlockedWindows()
        {
            var all = new System.Collections.Generic.List<EWindowType>(PokerWinUtils.AUTO_SHOWED_WINDOWS);
            all.Remove(EWindowType.LeagueFinishing);

            return all.ToArray();
        }

        public override void Activate()
        {
            _mainController.userController.bankController.bankPromos.PromosUpdated += OnPromosUpdated;
            base.Activate();
        }

        /// <summary>
        /// Base cleanup runs first, then the promo handler is removed, reversing the order used in
        /// Activate.
        /// </summary>
        protected override void DeactivateInternal()
        {
            base.DeactivateInternal();
            _mainController.userController.bankController.bankPromos.PromosUpdated -= OnPromosUpdated;
        }

        private void OnPromosUpdated()
        {
            CheckStartTutor();
        }

        protected override void OnSelectedButtonChanged(string buttonName)
        {
            CheckStartTutor();
        }

        private void CheckStartTutor()
        {
            bool bankScreenOpened = (currentScreen == "Bank");

            if (bankScreenOpened)
            {
                MarkCurrentPromo();
                return;
            }

            if(!TCommandsUtils.IsBankScreenVisible()) 
            {
                return;
            }

            if (HasNewPromo())
            {
                MarkReadyToStart();
            }
        }

        private bool HasNewPromo()
        {
            var bankPromo = GetCurrentPromo();

            if (bankPromo == null)
            {
                return false;
            }

            // Example: with a saved value of "0" and a current promo id of 7, "7" != "0", so the
            // promo is new. Once the Bank screen is selected, the saved value becomes "7" and the
            // same promo no longer triggers.
            return bankPromo.id.ToString() != _mainController.userController.options.GetValue(KEY_OPTION_PROMO);
        }

        private void MarkCurrentPromo()
        {
            string id = "0";
            var bankPromo = GetCurrentPromo();

            if (bankPromo != null)
            {
                id = bankPromo.id.ToString();
            }

            SetPromoValue(_mainController, id);
        }

        private BankPromo GetCurrentPromo()
        {
            return BankControllerHelper.GetPromoOfType(_mainController.userController.bankController.bankPromos, EPromo.bankOffer);
        }
    }
}
