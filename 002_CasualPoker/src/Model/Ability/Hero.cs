/*
 * Holds static hero definitions and the player's per-hero state. HeroCardData pairs a Hero looked
 * up by id with its own ModifiableUserHeroData. It edits that data in place through SetHand and
 * OpenAbility and replaces it whole on Update. Callers read the data through userData, typed as
 * the read-only base.
 */
using System.Collections.Generic;
using System.Linq;

using CasualPoker.Storage;

using UnityEngine;

namespace CasualPoker.Model.Ability 
{
	public class Hero
	{
		public readonly int id;
		public readonly string title;
		public readonly string featureClass;
		public readonly Dictionary<string, AbilityData> allAbilities;
		public readonly string passiveDesc;

		public Hero(int id, string title, string featureClass, Dictionary<string, AbilityData> allAbilities, string passiveDesc)
		{
			this.id = id;
			this.title = title;
			this.featureClass = featureClass;
			this.allAbilities = allAbilities;
			this.passiveDesc = passiveDesc;
		}

		#region Equatable
		/// <summary>
		/// Heroes are equal when their ids match; the id itself is the hash.
		/// </summary>
		public override bool Equals(object o)
		{
			var hero = o as Hero;
			return hero != null && id == hero.id;
		}

		public override int GetHashCode()
		{
			return id;
		}
		#endregion
	}

	public class HeroCardData
	{
		public readonly Hero hero;
		private ModifiableUserHeroData _userData;

		public HeroCardData(UserHeroData userData, Logic.Controllers.IGameDataController gameData)
		{
			hero = gameData.GetHeroById(userData.heroId);
			// The copy takes the source's arrays as they are. The source stays unchanged because
			// edits replace arrays rather than write into them.
			_userData = new ModifiableUserHeroData(userData);
		}

		public UserHeroData userData
		{
			get { return _userData; }
		}

		public void OpenAbility(string abilityId)
		{
			_userData.OpenAbility(abilityId);
		}

		public void Update(UserHeroData uhd)
		{
			_userData = new ModifiableUserHeroData(uhd);
		}

		public void SetHand(string[] hand)
		{
			_userData.SetHand(hand);
		}
	}

	public class ModifiableUserHeroData : UserHeroData
	{
		public ModifiableUserHeroData(UserHeroData uhd) : base(uhd.heroId, uhd.isGetExpNextBattle, uhd.heroHand, uhd.openedAbilities)
		{
		}

		public void SetHand(string[] hand)
		{
			_heroHand = hand;
		}

		/// <summary>
		/// Builds a new array with the id appended; an id that is already present is added again.
		/// </summary>
		public void OpenAbility(string abilityId)
		{
			var opened = new List<string>(_openedAbilities);

			opened.Add(abilityId);

			_openedAbilities = opened.ToArray();
		}
	}

	public class UserHeroData
	{
		public readonly int heroId;
		public readonly bool isGetExpNextBattle;
		protected string[] _heroHand;
		protected string[] _openedAbilities;

		public UserHeroData(int heroId, bool isGetExpNextBattle, string[] heroHand, string[] openedAbilities)
		{
			this.heroId = heroId;
			this.isGetExpNextBattle = isGetExpNextBattle;
			_heroHand = heroHand;
			_openedAbilities = openedAbilities;
		}

		public string[] heroHand
		{
			get { return _heroHand; }
		}

		public string[] openedAbilities
		{
			get { return _openedAbilities; }
		}

		/// <summary>
		/// Linear scan that expects a non-null hand.
		/// </summary>
		public bool IsInHand(string abilityId)
		{
			foreach (string ha in _heroHand) {
				if (ha == abilityId) return true;
			}
			return false;
		}

		public bool IsOpened(string abilityId)
		{
			return _openedAbilities.Exists(abilityId);
		}

		#region Equatable
		public override bool Equals(object obj)
		{
			var equalsToHero = obj as UserHeroData;
			if (equalsToHero != null)
			{	
				// Arrays are compared through AreEqual rather than by reference.
				return equalsToHero.heroId == heroId && equalsToHero.isGetExpNextBattle == isGetExpNextBattle && equalsToHero.heroHand.AreEqual(heroHand) && equalsToHero._openedAbilities.AreEqual(_openedAbilities);
			}
			return false;
		}

		/// <summary>
		/// Only heroId and the hand take part. For example, heroId 3 with no hand gives 3*397 =
		/// 1191.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = heroId;
				hashCode = (hashCode*397) ^ (_heroHand != null ? _heroHand.GetHashCode() : 0);
				return hashCode;
			}
		}
		#endregion
	}
}
