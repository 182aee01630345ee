/*
 * Builds one PvpHeroButton per hero in a grid and fills them from HeroScreenData.allHeroes in its
 * enumeration order. It tracks the selected hero id and raises HeroSelected when a click changes
 * it. Edit-deck clicks are passed on as HeroDeckEditEvent. Server updates on the hero data refill
 * every button, and buttons are only ever added. Init must run first, because it creates the
 * button list and subscribes to the data events, which OnDestroy removes.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model.Ability;
using CasualPoker.View.SceneViews.Heroes;
using CasualPoker.View.SceneViews.MainMenu.ExpAnimation;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.Pvp
{
    public class PvpHeroChoosePanel : MonoBehaviour, IExpAnimHeroes
    {
        [SerializeField]
        protected PvpHeroButton _heroPrefab;
        [SerializeField]
        protected UIGrid _heroGrid;
        [SerializeField]
        protected UILabel _selectedHeroName;

        public event Action<int> HeroSelected;
        public event Action<int> HeroDeckEditEvent;

        private HeroScreenData _heroData;
        private List<PvpHeroButton> _buttons;
        /// <summary>
        /// The value 0 means no hero is selected yet. SetSelection uses this to keep the first
        /// selection silent.
        /// </summary>
        private int _curHeroId;
        private int _expBonus;

        /// <summary>
        /// This returns null when no button has that hero id.
        /// </summary>
        IExpAnimHero IExpAnimHeroes.GetHero(int heroId)
        {
            return GetHeroButton(heroId);
        }

        public void Init(HeroScreenData heroData, UserController uc, IGameDataController gd)
        {
            _heroData = heroData;
            _heroData.OnServerUpdateAllHeroes += OnServerUpdateAllHeroes;
            _heroData.OnServerUserHeroDataUpdated += OnServerUserHeroDataUpdated;

            // The initial button count is set here; if a later server update brings more heroes than
            // at Init, SetButtonsData adds the missing buttons.
            var heroesCount = heroData.allHeroes.Count;
            var expBonus = GameDataHelper.GetHeroExpBonus(gd, uc);
            _expBonus = expBonus;
            InitButtons(heroesCount, expBonus);
            SetButtonsData();
            // _curHeroId starts at 0, so this first selection updates the buttons and the name
            // label but does not raise HeroSelected.
            SetSelection(uc.playerData.heroId);
        }

        public PvpHeroButton GetSelectedHero()
        {
            return GetHeroButton(_curHeroId);
        }

        public PvpHeroButton GetHeroButton(int heroId)
        {
            foreach (var button in _buttons)
            {
                if (button.heroId == heroId)
                {
                    return button;
                }
            }
            
            return null;
        }

        public void EnableNotifications(UserController uc, IGameDataController gdc)
        {
            foreach (var button in _buttons)
            {
                button.EnableNewCardsNotif(uc, gdc);
            }
        }

        private void OnDestroy()
        {
            if (_heroData != null)
            {
                _heroData.OnServerUpdateAllHeroes -= OnServerUpdateAllHeroes;
                _heroData.OnServerUserHeroDataUpdated -= OnServerUserHeroDataUpdated;
            }
        }

        private void OnServerUserHeroDataUpdated(HeroCardData hcd)
        {
            SetButtonsData();
        }

        private void OnServerUpdateAllHeroes()
        {
            SetButtonsData();
        }
        
        private void SetButtonsData()
        {
            // When the data has fewer heroes than there are buttons, the extra buttons keep their
            // old hero. When it has more, the shortfall is added first so the indexing below stays
            // in range.
            var missing = _heroData.allHeroes.Count - _buttons.Count;
            if (missing > 0)
            {
                AddButtons(missing, _expBonus);
            }

            // The i-th hero in enumeration order goes to the i-th button. A change in that order
            // moves heroes between buttons.
            var i = 0;
            foreach (var kvp in _heroData.allHeroes)
            {
                _buttons[i].SetHero(kvp.Value);
                i++;
            }
        }

        private void SetSelection(int heroId)
        {
            // Selecting the hero that is already selected does nothing, and no event is raised.
            if (_curHeroId == heroId)
            {
                return;
            }
            
            // Example: going from 0 to 5 raises no event, while going from 5 to 7 raises
            // HeroSelected(7).
            var callCallback = _curHeroId != 0;
            
            _curHeroId = heroId;
            foreach (var button in _buttons)
            {
                button.SetSelection(button.heroId == _curHeroId);
            }

            // The id must exist in the hero data, because the title is read from the result.
            var hero = _heroData.GetHeroById(_curHeroId).hero;
            _selectedHeroName.text = hero.title;
            
            if (callCallback)
            {
                HeroSelected.Fire(_curHeroId);
            }
        }

        private void InitButtons(int heroesCount, int expBonus)
        {
            _buttons = new List<PvpHeroButton>(heroesCount);
            AddButtons(heroesCount, expBonus);
        }

        private void AddButtons(int count, int expBonus)
        {
            var added = NGUIUtilsALNOMEXDependent.AddChildren(_heroGrid, _heroPrefab, count);
            foreach (var button in added)
            {
                button.ClickEvent += OnClickEvent;
                button.ClickEditDeckEvent += OnClickEditDeckEvent;
                // Only the first button ever added is created with a mirrored hint, because the
                // list is still empty then. Buttons added later are never mirrored.
                button.Init(expBonus, _buttons.Count == 0);
                _buttons.Add(button);
            }
        }

        private void OnClickEditDeckEvent(PvpHeroButton b)
        {
            HeroDeckEditEvent.Fire(b.heroId);
        }

        /// <summary>
        /// A click selects that button's hero. This raises HeroSelected if a hero was selected
        /// before.
        /// </summary>
        private void OnClickEvent(PvpHeroButton b)
        {
            SetSelection(b.heroId);
        }
    }
}
