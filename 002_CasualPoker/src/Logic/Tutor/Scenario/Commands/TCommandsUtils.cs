/*
 * Static helpers that tutor commands use to find scene objects and choose targets. The scene
 * objects are the bottom panel, the PvP screen, the battle logic and the abilities window. The
 * targets are a hero that is not selected, an ability to buy, and an ability to use or swap.
 * Lookups by tag or by the window manager return null when nothing is found. The abilities-window
 * helpers instead throw when the window or the ability is missing.
 */
using System;
using NorleTia.WinSystem;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model;
using Ability = CasualPoker.Model.Ability;
using CasualPoker.View;
using CasualPoker.View.GameScroll;
using CasualPoker.View.Pvp;
using CasualPoker.View.SceneViews.Battle;
using CasualPoker.View.SceneViews.Heroes.Abilities;
using CasualPoker.View.SceneViews.MainMenu;
using CasualPoker.View.SceneViews.MainMenu.ExpAnimation;
using CasualPoker.View.Windows;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	public static class TCommandsUtils
	{
		/// <summary>
		/// True once the user's battle count reaches the name-change threshold; for example, 3
		/// battles against a threshold of 3 gives true.
		/// </summary>
		public static bool IsNeedToChangeName(MainController mc)
		{
			int battleCount = mc.userController.user.battleCount;
			int battleCountChangeName = mc.gameDataController.settings.nameChangeSettings.battleCountChangeName;
			return battleCount >= battleCountChangeName;
		}

		/// <summary>
		/// False when the bottom panel is missing; true only if it holds a button named "Bank".
		/// </summary>
		public static bool IsBankScreenVisible()
		{
			var bottomButtons = GetBottomButtons();
			if (bottomButtons == null) return false;
			return bottomButtons.GetButton("Bank") != null;
		}

		public static ExpAnimHeroController GetExpAnimHeroController()
		{
			return GameObjectUtils.GetObjectWithTag<ExpAnimHeroController>("ExpAnimHeroController");
		}

		public static PvpScreen GetPvpScreen()
		{
			return MainMenuUtils.GetPvpScreen();
		}

		public static BottomPanelButtonController GetBottomButtons()
		{
			return MainMenuUtils.GetBottomButtons();
		}

		public static BattleSceneLogic GetBattleSceneLogic()
		{
			GameObject go = GameObject.FindWithTag("BattleSceneLogic");
			if (go != null) return go.GetComponent<BattleSceneLogic>();
			return null;
		}

		public static PvpHeroButton GetNotSelectedHeroButton(MainController mc)
		{
			int heroId = GetNotSelectedHeroId(mc);
			PvpScreen pvpScreen = GetPvpScreen();
			return pvpScreen.heroChoosePanel.GetHeroButton(heroId);
		}

        /// <summary>
        /// Returns the id of the first hero in the user's list that is not the current one. If
        /// every hero is the current one, it logs an error and returns 0.
        /// </summary>
        public static int GetNotSelectedHeroId(MainController mc)
        {
            User user = mc.userController.user;

            int curHeroId = user.playerData.heroId;

            foreach (var hero in user.heroes)
            {
                if (hero.heroId != curHeroId)
                    return hero.heroId;
            }

            Debug.LogError("[TCommandsUtils] can't find not selected hero");
            return 0;
        }

        /// <summary>
        /// Returns null when no ability can be bought; otherwise returns the card of that ability
        /// in the abilities window storage.
        /// </summary>
        public static Transform GetAbilityTransformForBuying(MainController mc)
        {
	        string abilityId = GetAbilityForBuying(mc);
	        if (string.IsNullOrEmpty(abilityId)) return null;
	        return GetAllAbilitiesWindow().storage.GetCard(abilityId).transform;
        }

        public static void ScrollToBuyingAbility(MainController mc)
        {
	        string abilityId = GetAbilityForBuying(mc);
	        GetAllAbilitiesWindow().storage.ScrollToCard(abilityId);
        }

        /// <summary>
        /// Picks the first ability of the current hero, in allAbilities order, that is not opened,
        /// is not Normal rarity and is affordable with the current money; returns null if none
        /// qualifies.
        /// </summary>
        public static string GetAbilityForBuying(MainController mc)
        {
	        UserController uc = mc.userController;
	        ComplexMoneyData money = uc.moneyController.money;
	        Ability.UserHeroData userHero = uc.user.currentHero;
	        Ability.Hero heroData = mc.gameDataController.GetHeroById(userHero.heroId);
	        foreach (var valuePair in heroData.allAbilities)
	        {
		        if (userHero.IsOpened(valuePair.Key)) continue;
		        if (valuePair.Value.rarity == Ability.ERarity.Normal) continue;
		        if (!money.IsMoneyEnough(valuePair.Value.buyPrice)) continue;
		        return valuePair.Key;
	        }

	        return null;
        }

        /// <summary>
        /// Uses the last id in the current hero's hand; an empty hand makes the index -1 and
        /// throws.
        /// </summary>
        public static Transform GetLastAbilityInHand(MainController mc)
        {
	        AllAbilitiesWindow window = GetAllAbilitiesWindow();
	        string[] hand = mc.userController.user.currentHero.heroHand;
	        string abilId = hand[hand.Length - 1];
	        return window.hand.GetCard(abilId).transform;
        }

        
        /// <summary>
        /// Opening and scrolling target the new ability to use in the storage list, while swapping
        /// targets the ability to swap in the hand list.
        /// </summary>
        public static Transform GetOpenCardTransform(MainController mc)
        {
			FillAbilityData(mc, false, out AllAbilitiesWindow aaw, out Ability.AbilityData acd);
			return aaw.storage.GetCard(acd.id).transform;
		}

        public static void ScrollToAbility(MainController mc)
        {
	        FillAbilityData(mc, false, out AllAbilitiesWindow aaw, out Ability.AbilityData acd);
			aaw.storage.ScrollToCard(acd.id);
		}

        public static Transform GetSwapCardTransform(MainController mc)
        {
			FillAbilityData(mc, true, out AllAbilitiesWindow aaw, out Ability.AbilityData acd);
			return aaw.hand.GetCard(acd.id).transform;
		}

        /// <summary>
        /// Throws when no ability is found, so callers can read acd.id without a null check.
        /// </summary>
        private static void FillAbilityData(MainController mc, bool forSwap, out AllAbilitiesWindow aaw, out Ability.AbilityData acd)
        {
			aaw = GetAllAbilitiesWindow();

			if (forSwap)
			{
				acd = TAbilityForUpgrade.FindAbilityToSwap(mc);
			}
			else
			{
				acd = TAbilityForUpgrade.FindNewAbilityToUse(mc);
			}

			if (acd == null)
			{
				throw new Exception("[TScrollToAbility] can't find ability");
			}
		}

		/// <summary>
		/// Throws when the window manager returns no AllAbilities window, or one of another type,
		/// instead of returning null.
		/// </summary>
		private static AllAbilitiesWindow GetAllAbilitiesWindow()
		{
			BaseWindow window = WinManager.instance.GetWindow(PokerWindowType.Get(EWindowType.AllAbilities));
			if (window == null)
			{
				throw new Exception("[TScrollToAbility] can't find all abilities window");
			}

			var aaw = window as AllAbilitiesWindow;
			if (aaw == null)
			{
				throw new Exception("[TScrollToAbility] unexpected window type");
			}

			return aaw;
		}
    }
}
