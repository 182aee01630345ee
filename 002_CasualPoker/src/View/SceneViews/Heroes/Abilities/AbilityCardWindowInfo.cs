/*
 * Data handed to the ability card window, built by one of two factories. The simplified form holds
 * only the ability and has no user hero data, so isOpened and isInHand report true. The detailed
 * form also carries the user's hero data, the use and buy callbacks, the user controller and the
 * hero screen data. TryToBuy charges the buy price through the money controller and runs the buy
 * callback on success. UpdateUserData re-reads the hero data by hero id.
 */
using System;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model.Ability;
using NorleTia.WinSystem;

namespace CasualPoker.View.SceneViews.Heroes.Abilities
{
	public class AbilityCardWindowInfo : BaseWindowInfo
	{
		private const string BUY_PLACE = "OpenAbility";
		
		/// <summary>
		/// True only for the single-argument constructor, which leaves the callbacks and
		/// controllers null.
		/// </summary>
		public readonly bool isSimplifiedView;
		
		public readonly UserController userController;
		public readonly HeroScreenData heroScreenData;
		
		private readonly Action<AbilityData, bool> _onUseCallback;
		private readonly Action<AbilityData> _onBuyCallback;

		private AbilityCardWindowInfo(AbilityData cardData)
		{
			data = cardData;
			isSimplifiedView = true;
		}
		
		private AbilityCardWindowInfo(
			AbilityData cardData,
			UserHeroData userHeroData,
			Action<AbilityData, bool> useCallback,
			Action<AbilityData> buyCallback,
			UserController userController,
			HeroScreenData heroScreenData)
		{
			data = cardData;
			_onUseCallback = useCallback;
			_onBuyCallback = buyCallback;
			
			isSimplifiedView = false;
			
			this.userHeroData = userHeroData;
			this.userController = userController;
			this.heroScreenData = heroScreenData;
		}

		public override WindowType windowType { get { return View.Windows.PokerWindowType.Get(View.Windows.EWindowType.AbilityCardInfo); } }

		public override bool isUrgent { get { return true; } }

		protected override bool isSingle { get { return true; } }

		public static AbilityCardWindowInfo CreateSimplifiedView(AbilityData ad)
		{
			return new AbilityCardWindowInfo(ad);
		}
		
		public static AbilityCardWindowInfo CreateDetailedView(
			AbilityData cardData,
			UserHeroData userHeroData,
			Action<AbilityData, bool> useCallback,
			Action<AbilityData> buyCallback,
			UserController userController,
			HeroScreenData heroScreenData)
		{
			return new AbilityCardWindowInfo(
				cardData,
				userHeroData,
				useCallback,
				buyCallback,
				userController,
				heroScreenData);
		}
		
		public IMoneyController moneyController { get { return userController.moneyController; } }

		public UserHeroData userHeroData { get; private set; }

		public void CallUseCallback()
		{
			// Requires the detailed form; in the simplified form the callback is null.
			_onUseCallback.Invoke(data, false);
		}
		
		public AbilityData data { get; private set; }
		
		public bool TryToBuy()
		{
			// An opened card is never charged again.
			if (isOpened)
				return false;
			
			var canBuy = moneyController.TryBuy(data.buyPrice, BUY_PLACE);
			
			if (canBuy)
			{
				_onBuyCallback.Invoke(data);
			}
			
			return canBuy;
		}
		
		public bool isOpened
		{
			get
			{
				// No hero data (simplified form) counts as opened.
				if (userHeroData == null)
				{
					return true;
				}
				
				return userHeroData.IsOpened(data.id);
			}
		}
		
		public bool isInHand
		{
			get
			{
				if (userHeroData == null)
				{
					return true;
				}
				
				return userHeroData.IsInHand(data.id);
			}
		}

		public void UpdateUserData()
		{
			// Needs userHeroData to be non-null, because its hero id is used for the lookup.
			userHeroData = heroScreenData.GetHeroById(userHeroData.heroId).userData;
		}
	}
}
