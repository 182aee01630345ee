/*
 * Holds the heroes shown on the hero screen, keyed by hero id, and applies server and interface
 * changes to them. Server updates replace a hero's HeroCardData when its user data has changed,
 * then fire events so views can refresh. Interface methods change an existing hero directly and
 * report the change through their own events.
 */
using CasualPoker.Model.Ability;
using System;
using System.Collections.Generic;
using CasualPoker.Logic.Controllers;

namespace CasualPoker.View.SceneViews.Heroes
{
	public class HeroScreenData
	{
		private Dictionary<int, HeroCardData> _allHeroes;
		private IGameDataController _gameData;

		public HeroScreenData(IEnumerable<HeroCardData> allHeroes, IGameDataController gameData)
		{
			_gameData = gameData;
			SetHeroes(allHeroes);
		}

		public Dictionary<int, HeroCardData> allHeroes { get { return _allHeroes; } }
		public event Action<HeroCardData> OnServerUserHeroDataUpdated;
		public event Action OnServerUpdateAllHeroes;

		public event Action<int, string[]> OnInterfaceHeroHandUpdate;
		public event Action<int, string> OnInterfaceAbilityBuy;

		public void ServerUpdateHeroes(IList<UserHeroData> heroes)
		{
			// Several changed heroes still produce one OnServerUpdateAllHeroes event, and the
			// event is not fired when nothing changed.
			int updates = 0;
			for (int i = 0; i < heroes.Count; i++)
			{
				if (CheckHeroUpdate(heroes[i]))
				{
					updates++;
				}
			}

			if (updates > 0)
			{
				ActionExtension.Fire(OnServerUpdateAllHeroes);
			}
		}

		public void ServerUpdateHero(UserHeroData userHeroData)
		{
			// CheckHeroUpdate adds an entry if this id was missing, so the lookup below finds a
			// hero. The Update call and the event run even when the data was unchanged.
			CheckHeroUpdate(userHeroData);
			HeroCardData data = GetHeroById(userHeroData.heroId);
			data.Update(userHeroData);
			ActionExtension.Fire(OnServerUserHeroDataUpdated, data);
		}

		public HeroCardData GetHeroById(int id)
		{
			HeroCardData d;
			if (_allHeroes.TryGetValue(id, out d))
				return d;
			return null;
		}

		#region Interface methods

		public void InterfaceAbilityBuy(int heroId, string abilityId)
		{
			// The indexer throws KeyNotFoundException for an unknown hero id, unlike GetHeroById,
			// which returns null.
			HeroCardData data = _allHeroes[heroId];
			data.OpenAbility(abilityId);
			ActionExtension.Fire(OnInterfaceAbilityBuy, heroId, abilityId);
		}

		public void InterfaceHeroHandUpdate(int heroId, string[] heroHand)
		{
			HeroCardData data = _allHeroes[heroId];
			data.SetHand(heroHand);
			ActionExtension.Fire(OnInterfaceHeroHandUpdate, heroId, heroHand);
		}

		#endregion

		private bool CheckHeroUpdate(UserHeroData userHeroData)
		{
			HeroCardData data = GetHeroById(userHeroData.heroId);
			// Equality is decided by UserHeroData.Equals. A missing hero or any difference builds
			// a fresh HeroCardData instead of updating the old one.
			if (data != null && data.userData.Equals(userHeroData))
			{
				return false;
			}
			else
			{
				var newData = new HeroCardData(userHeroData, _gameData);
				_allHeroes[userHeroData.heroId] = newData;
				return true;
			}
		}

		private void SetHeroes(IEnumerable<HeroCardData> ah)
		{
			if (_allHeroes == null)
			{
				_allHeroes = new Dictionary<int, HeroCardData>();
			}
			else
			{
				_allHeroes.Clear();
			}

			foreach (HeroCardData data in ah)
			{
				// Add throws when two heroes share an id.
				_allHeroes.Add(data.hero.id, data);
			}
		}
	}
}
