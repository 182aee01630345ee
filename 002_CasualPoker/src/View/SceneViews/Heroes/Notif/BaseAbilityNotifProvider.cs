/*
 * Counts the opened abilities that the viewed-cards store still marks as new, and publishes that
 * count as a notification badge. Subclasses choose which heroes to count. A change in viewed
 * cards, in one hero or in all heroes triggers a recount. While the provider is blocked, the
 * published count stays at zero. Dispose must be called to drop the three subscriptions made in
 * the constructor.
 */
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model.Ability;
using CasualPoker.View.SceneViews.Base;

namespace CasualPoker.View.SceneViews.Heroes.Notif
{
	public abstract class BaseAbilityNotifProvider : INotifProvider
	{
		protected readonly UserController _userController;
		protected readonly IGameDataController _dataController;

		private bool _isBlocked;

		protected BaseAbilityNotifProvider(UserController userController, IGameDataController dataController)
		{
			_userController = userController;
			_dataController = dataController;

			// The base constructor does not count, because subclass fields are not yet set here;
			// subclasses call UpdateState themselves.
			CookieViewedCards.Changed += OnNewCardsChanged;
			_userController.OnOneHeroUpdated += OnHeroUpdate;
			_userController.OnUserHeroesUpdated += OnAllHeroesUpdate;
		}

		public int notifCount { get; protected set; }
		public bool urgent { get; private set; }
		public event Action OnCountChanged;

		public abstract void TryMarkAsViewed();

		public void Block()
		{
			// Blocking does not clear the current count. It takes effect on the next recount or on
			// ResetValue.
			_isBlocked = true;
		}

		public void Unblock()
		{
			_isBlocked = false;
		}

		public void Dispose()
		{
			CookieViewedCards.Changed-= OnNewCardsChanged;
			_userController.OnOneHeroUpdated -= OnHeroUpdate;
			_userController.OnUserHeroesUpdated -= OnAllHeroesUpdate;
		}

		public void ResetValue()
		{
			SetCounter(0);
		}

		protected void UpdateState()
		{
			CheckNewAbilities();
		}

		protected int CheckHeroNewAbilities(UserHeroData hero)
		{
			int abilitiesNum = 0;
			// For example, opened abilities a, b and c, with b and c still new, give 2.
			foreach (var abilityId in hero.openedAbilities)
			{
				if (CookieViewedCards.CheckAbilityIsNew(abilityId))
					abilitiesNum++;
			}

			return abilitiesNum;
		}

		protected abstract int CheckNewAbilitiesInternal();

		#region CookieCallbacks
		private void OnNewCardsChanged(string obj)
		{
			UpdateState();
		}
		
		private void OnAllHeroesUpdate()
		{
			UpdateState();
		}

		private void OnHeroUpdate(UserHeroData heroData)
		{
			UpdateState();
		}
		#endregion

		private void CheckNewAbilities()
		{
			int count = CheckNewAbilitiesInternal();

			SetCounter(count);
		}

		private void SetCounter(int value)
		{
			// OnCountChanged fires on every call, even when the value has not changed.
			if (value == 0 || _isBlocked)
			{
				notifCount = 0;
				urgent = false;
				ActionExtension.Fire(OnCountChanged);
				return;
			}
			
			urgent = value > 0;
			notifCount = value;
			ActionExtension.Fire(OnCountChanged);
		}
	}
}
