/*
 * Hosts the ability screen for one hero: the storage grid of owned and unowned ability cards, the
 * hand, and the hero panel. The first show wires the drag controller, storage, hand and hero-data
 * events once, and each show then fills all three views for the hero in the show info. Starting a
 * swap from a card greys the backdrop, scrolls to the hand and enters drag mode, and a finished
 * swap reverses this and rebuilds the storage. Server updates refresh the current hero, and hand
 * edits and purchases go back to the hero data under the current hero id. Clear undoes every
 * subscription so the next show runs Init again.
 */
using System;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model.Ability;
using CasualPoker.View.Permanent.Hint;
using CasualPoker.View.SceneViews.Heroes.Cards;
using CasualPoker.View.Windows;
using NorleTia;
using NorleTia.WinSystem;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Heroes.Abilities
{
    public class AllAbilitiesWindow : TreeContainingWindow, IHasHeroId
    {
        private const string BUY_PLACE = "upgradeAbility";

        public AbilitiesHand hand;
        public AbilitiesHeroPanel heroPanel;
        public GameObject selectCardLabel;
        public GameObject averageCardValueContainer;
        public GameObject lowPartBackground;
        public GameObject handGrid;
        
        protected ExtShaderUISprite _backSprite;
        private UserController _userController;
        private HeroScreenData _data;
        private AbilitiesViewDragController _dragController;
        private HeroCardData _currentHero;

        public event Action OnDragStarted;
        public event Action OnDragFinished;

        protected override EWindowType pokerWindowType => EWindowType.AllAbilities;
        
        /// <summary>
        /// Init sets _userController and Clear nulls it, so this flag is true only between the
        /// first show after a Clear and the next Clear.
        /// </summary>
        private bool isInited => _userController != null;

        protected override void onShow(BaseWindowInfo info)
        {
            var allAbilitiesInfo = info as AllAbilitiesWindowInfo;
            // Subscriptions are made only once per lifetime between Clears, so reopening the
            // window does not add duplicate handlers.
            if (!isInited)
            {
                Init(allAbilitiesInfo.data, allAbilitiesInfo.hintManager, allAbilitiesInfo.userController);
            }
            ShowHero(allAbilitiesInfo.heroCardData);
            // The base show stores the info for the close callback and rebinds the animator on the
            // first show.
            base.onShow(info);
        }

        protected override void OnShowAnimFinished()
        {
            base.OnShowAnimFinished();
            // Scroll bounds are recomputed only once the show animation has ended, after the
            // content has been filled.
            _mainScrollView.InvalidateBounds();
        }

        private void Init(HeroScreenData allData, HintManager hintManager, UserController userController)
        {
            _backSprite = _backWidget as ExtShaderUISprite;
            _userController = userController;
            _data = allData;
            _dragController = new AbilitiesViewDragController();
            _dragController.OnDragFinished += DragFinishHandler;
            _dragController.OnDragStarted += DragStartHandler;
            _dragController.OnWrongDragPress += WrongDragPress;

            storage.Init(ScrollToTransform);
            storage.OnStartSwapCard += OnStartSwapCard;
            storage.OnRequestToOpenWindow += OnRequestToOpenWindow;
            
            hand.Init(ScrollToTransform);
            hand.OnSwapFinished += OnSwapFinished;
            hand.OnRequestToOpenWindow += OnRequestToOpenWindow;
            hand.OnHandUpdated += OnHandUpdated;

            _data.OnServerUserHeroDataUpdated += UpdateHeroAbilities;
            _data.OnServerUpdateAllHeroes += OnServerUpdateAllHeroes;
        }

        public void ShowHero(HeroCardData hcd)
        {
            // ResetAll runs first so any swap in progress is finished and the scroll position is
            // reset before the new hero's cards are built.
            ResetAll();
            _currentHero = hcd;
            storage.SetData(hcd, _userController.user);
            hand.SetData(hcd);
            heroPanel.ShowHero(hcd);
        }

        private void ResetAll()
        {
            // The hand is asked to finish the swap only when drag mode is on, so a hero switch
            // never leaves the hand mid-swap.
            if (_dragController.isDragMode)
            {
                hand.FinishSwap();
            }
            _mainScrollView.ResetPosition();
            _currentHero = null;
        }

        /// <summary>
        /// Only data for the shown hero is applied, and the storage refreshes its existing cards in
        /// place (UpdateData) instead of rebuilding its layout as ShowHero does.
        /// </summary>
        private void UpdateHeroAbilities(HeroCardData hcd)
        {
            if (_currentHero.hero.id == hcd.hero.id)
            {
                _currentHero = hcd;
                storage.UpdateData(hcd);
                hand.SetData(hcd);
                heroPanel.ShowHero(hcd);
            }
        }

        protected override void Clear()
        {
            base.Clear();
            // A window that was never initialised has nothing to unsubscribe or dispose.
            if (!isInited)
            {
                return;
            }
            storage.OnStartSwapCard -= OnStartSwapCard;
            storage.OnRequestToOpenWindow -= OnRequestToOpenWindow;
            hand.OnSwapFinished -= OnSwapFinished;
            hand.OnRequestToOpenWindow -= OnRequestToOpenWindow;
            hand.OnHandUpdated -= OnHandUpdated;
            _dragController.OnDragFinished -= DragFinishHandler;
            _dragController.OnDragStarted -= DragStartHandler;
            _dragController.OnWrongDragPress -= WrongDragPress;
            _data.OnServerUserHeroDataUpdated -= UpdateHeroAbilities;
            _data.OnServerUpdateAllHeroes -= OnServerUpdateAllHeroes;
            
            _dragController.Dispose();
            // Nulling _userController makes isInited false, so the next onShow calls Init again
            // with fresh data.
            _userController = null;
            _data = null;
        }

        /// <summary>
        /// The card id is passed to the hand, which takes over the swap; drag mode is set first so
        /// the scroll view and storage are already disabled.
        /// </summary>
        private void OnStartSwapCard(AbilityData ac, bool wasCalledByLongTap)
        {
            if (_backSprite != null)
            {
                _backSprite.shaderType = ExtShaderUISprite.EShaderType.BlackAndWhite;
            }
            
            ScrollToTransform(hand.scrollToTarget);
            SetDragMode(true);
            hand.TrySwapCard(ac.id);
            // For a swap started by a long press, the drag controller is told to skip its first
            // drag-finish.
            if (wasCalledByLongTap)
            {
                _dragController.SkipFirstDragFinish();   
            }
        }

        private void OnSwapFinished()
        {
            SetDragMode(false);
            storage.OnFinishSwapCard();
            // Scrolling back to the hero panel is delayed by 0.5 seconds through the shared Timer,
            // not done at once.
            Singleton<Timer>.instance.AddDelayCall(ScrollToTop, 0.5f);
            if (_backSprite != null)
            {
                _backSprite.shaderType = ExtShaderUISprite.EShaderType.Default;
            }
        }

        private void ScrollToTop()
        {
            ScrollToTransform(this.heroPanel.transform);
        }

        private void OnRequestToOpenWindow(AbilityCard ac)
        {
            // The detailed card window gets this window's OnStartSwapCard and OnAbilityBuy as
            // callbacks, so a swap or purchase started there runs through the same handlers as one
            // started on the grid.
            var abilityCardInfo = 
                AbilityCardWindowInfo.CreateDetailedView(ac.data, _currentHero.userData, OnStartSwapCard, OnAbilityBuy, _userController, _data);
            Singleton<WinManager>.instance.ShowWindow(abilityCardInfo);
        }

        private void OnHandUpdated(string[] hand)
        {
            _data.InterfaceHeroHandUpdate(_currentHero.hero.id, hand);
        }
        
        private void OnAbilityBuy(AbilityData abilityData)
        {
            _data.InterfaceAbilityBuy(_currentHero.hero.id, abilityData.id);
        }

        /// <summary>
        /// Returns early when the mode is unchanged; otherwise drag mode hides the bottom close
        /// button and the storage grid and freezes the main scroll view, and leaving it restores
        /// all three.
        /// </summary>
        private void SetDragMode(bool value)
        {
            if (value == _dragController.isDragMode)
            {
                return;
            }
            _bottomCloseButton.gameObject.SetActive(!value);
            storage.innerGO.SetActive(!value);
            _dragController.isDragMode = value;
            _mainScrollView.enabled = !value;
        }

        private void DragStartHandler()
        {
            OnDragStarted.Fire();
        }

        private void DragFinishHandler()
        {
            OnDragFinished.Fire();
        }

        private void WrongDragPress()
        {
            hand.FinishSwap();
        }

        private void OnServerUserHeroDataUpdated(HeroCardData hcd)
        {
            if (_currentHero!=null && hcd.hero.id == _currentHero.hero.id)
            {
                ShowHero(hcd);
            }
        }

        private void OnServerUpdateAllHeroes()
        {
            if (_currentHero != null)
            {
                // Re-shows the current hero from the refreshed allHeroes map by its id, which is a
                // full rebuild.
                ShowHero(_data.allHeroes[_currentHero.hero.id]);
            }
        }

        /// <summary>
        /// Reports 0 while no hero, or no hero model, is set.
        /// </summary>
        int IHasHeroId.heroId => _currentHero != null && _currentHero.hero != null ? _currentHero.hero.id : 0;
    }
}
