/*
 * Form for creating or editing a clan: title, description, icon, minimum league, and open or
 * closed type. InitAsCreation or InitAsEdit must run first to build the league and open/close
 * components. ShowClanCreation or ShowClanEdit then fills the form and toggles between the
 * creation and edit sets of objects. On a button press the form is copied into data, a wait window
 * opens, and ClickCreateClan or ClickEditClan is raised for a listener to send the request.
 * ShowError closes the wait window and shows a message, which any later input change hides.
 */
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Model;
using CasualPoker.Model.Clans;
using CasualPoker.Model.Leagues;
using CasualPoker.View.Clans.ClanIcons;
using CasualPoker.View.Clans.Tabs;
using CasualPoker.View.Common;
using CasualPoker.View.SceneViews.Common;
using NorleTia.WinSystem;
using UnityEngine;

namespace CasualPoker.View.Clans.Options
{
    public class ClanOptionView : ClanTabView
    {
        /// <summary>
        /// Purchase place tag passed with the clan creation payment.
        /// </summary>
        private const string BUY_PLACE = "clan_create";

        [SerializeField]
        protected GameObject[] _creationStateObjects;

        [SerializeField]
        protected GameObject[] _editStateObjects;

        [SerializeField]
        protected UIInput _titleInput;

        [SerializeField]
        protected UIInput _descInput;

        [SerializeField]
        protected PrefabIcon _clanIcon;

        [SerializeField]
        protected Transform _leagueMinParent;

        [SerializeField]
        protected TextLeftRightComponent _leagueMinPrefab;

        [SerializeField]
        protected Transform _openCloseParent;

        [SerializeField]
        protected SwitchComponent _openClosePrefab;

        [SerializeField]
        protected GameObject _openedHint;

        [SerializeField]
        protected GameObject _closedHint;

        [SerializeField]
        protected ResourceComponent _createPriceView;

        [SerializeField]
        protected UILabel _errorMessage;

        private TextLeftRightComponent _leagueMinComponent;
        private SwitchComponent _openCloseComponent;

        private IMoneyController _moneyController;
        private MoneyData _createClanPrice;
        private League[] _leagues;

        public event Action ClickCreateClan;
        public event Action ClickEditClan;
        /// <summary>
        /// Options being shown. UpdateDataFromView writes the form into this same object, so in
        /// edit mode the options passed to ShowClanEdit are changed in place.
        /// </summary>
        public ClanOptions data { get; private set; }

        public void InitAsCreation(IMoneyController mc, MoneyData createClanPrice, League[] leagues)
        {
            _createClanPrice = createClanPrice;
            _moneyController = mc;
            _leagues = leagues;
            // The price view is refreshed now and on every money update until OnDestroy
            // unsubscribes.
            _moneyController.OnMoneyUpdated += OnMoneyUpdated;
            OnMoneyUpdated();
            
            InitCommon();
        }

        public void InitAsEdit(League[] leagues)
        {
            _leagues = leagues;

            InitCommon();
        }
        
        public void ShowClanCreation()
        {
            UpdateView(null);
        }

        public void ShowClanEdit(ClanOptions co)
        {
            UpdateView(co);
        }

        public void ShowError(string message)
        {
            ClearWaitCallback();
            _errorMessage.text = message;
            _errorMessage.cachedGameObject.SetActive(true);
        }
        
        #region UI CALLBACKS

        public void OnClickChangeClanIcon()
        {
            var iconsInfo = new ClanIconChooseInfo(_clanIcon.id);
            iconsInfo.IconChoosen += OnIconChoosen;
            Singleton<WinManager>.instance.ShowWindow(iconsInfo);
        }

        public void OnClickCreateClan()
        {
            // Payment comes first; if TryBuyWithoutPrediction fails, nothing is copied and no
            // event is raised.
            if (_moneyController.TryBuyWithoutPrediction(_createClanPrice, BUY_PLACE))
            {
                // Form values are copied before the event because listeners read them from data.
                UpdateDataFromView();
                ShowWaitWindow();
                if (ClickCreateClan != null)
                {
                    ClickCreateClan();
                }
            }
        }

        public void OnClickEditClan()
        {
            UpdateDataFromView();
            ShowWaitWindow();
            if (ClickEditClan != null)
            {
                ClickEditClan();
            }
        }

        #endregion

        #region UNITY METHODS

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (_moneyController != null)
            {
                _moneyController.OnMoneyUpdated -= OnMoneyUpdated;
            }
        }

        #endregion
        
        private void InitCommon()
        {
            // Both components start at index 0 until UpdateView sets the real values.
            _leagueMinComponent = GameObjectUtils.AddChildSimple(_leagueMinParent, _leagueMinPrefab, true, false);
            _leagueMinComponent.SetValues(_leagues, 0);

            _openCloseComponent = GameObjectUtils.AddChildSimple(_openCloseParent, _openClosePrefab, true, false);
            _openCloseComponent.OnValueChange += OpenCloseComponentOnValueChange;

            // Any typing hides an error message that is showing.
            EventDelegate.Set(_titleInput.onChange, OnAnyInputChange);
            EventDelegate.Set(_descInput.onChange, OnAnyInputChange);
        }

        private void OnMoneyUpdated()
        {
            _createPriceView.ShowMoney(_createClanPrice, _moneyController);
        }

        private void OnIconChoosen(int id)
        {
            _clanIcon.SetId(id);
        }

        private void OpenCloseComponentOnValueChange(bool isEnabled)
        {
            _openedHint.SetActive(isEnabled);
            _closedHint.SetActive(!isEnabled);
            OnAnyInputChange();
        }

        private void OnAnyInputChange()
        {
            _errorMessage.cachedGameObject.SetActive(false);
        }

        private void UpdateView(ClanOptions co)
        {
            ClearState();
            // Null options select creation mode and are replaced by fresh default options.
            SetStateVisibility(co == null);
            if (co == null)
            {
                co = new ClanOptions();
            }

            data = co;
            // A leagueMin not found among _leagues falls back to index 0, the first league.
            var leagueIndex = Array.FindIndex(_leagues, l => l.id == data.leagueMin);
            _leagueMinComponent.SetValues(_leagues, leagueIndex >= 0 ? leagueIndex : 0);
            _titleInput.value = data.title;
            _descInput.value = data.description;
            
            // Icon ids of zero or below count as unset and get a random icon.
            if (data.icon > 0)
            {
                _clanIcon.SetId(data.icon);
            }
            else
            {
                _clanIcon.SetRandomIcon();
            }

            var isOpen = data.type == ClanOptions.EType.Open;
            _openCloseComponent.SetData(isOpen, true);
            // Called directly so the open/closed hints match the initial switch value.
            OpenCloseComponentOnValueChange(isOpen);
        }

        private void UpdateDataFromView()
        {
            data.title = _titleInput.value;
            data.description = _descInput.value;
            data.icon = _clanIcon.id;
            // Stores the id of the selected league, not its index.
            data.leagueMin = _leagues[_leagueMinComponent.curIndex].id;
            data.type = _openCloseComponent.GetIsEnabled() ? ClanOptions.EType.Open : ClanOptions.EType.Closed;
        }

        private void SetStateVisibility(bool showCreation)
        {
            foreach (var go in _creationStateObjects)
            {
                go.SetActive(showCreation);
            }

            foreach (var go in _editStateObjects)
            {
                go.SetActive(!showCreation);
            }
        }
    }
}
