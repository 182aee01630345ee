/*
 * Immutable catalogue entry for an ability, plus AbilityId, a key pairing a hero with one of its
 * abilities.
 */
using System;

namespace CasualPoker.Model.Ability
{
	public class AbilityData : IEquatable<AbilityData> 
	{
		public readonly string id;
		public readonly string hint;
		public readonly string title;
		public readonly ERarity rarity;
		public readonly EApplyType applyType;
		public readonly bool isVisible;

		public readonly string desc;
		public readonly AbilityUsePrice usePrice;
		public readonly MoneyData buyPrice;


		public AbilityData(string id, string title, string desc, string hint, ERarity rarity, EApplyType applyType, AbilityUsePrice usePrice, MoneyData buyPrice, bool isVisible)
		{
			this.id = id;
			this.hint = hint;
			this.desc = desc;
			this.title = title;
			this.rarity = rarity;
			this.applyType = applyType;
			this.usePrice = usePrice;
			this.buyPrice = buyPrice;
			this.isVisible = isVisible;
		}

		#region Equatable
		/// <summary>
		/// Equality and hashing use only id. Two entries with the same id but different text or
		/// prices therefore count as equal in sets and as dictionary keys.
		/// </summary>
		public override bool Equals(object obj) 
		{
			AbilityData abilityData = obj as AbilityData;
			return abilityData != null && Equals(abilityData);
		}

		public bool Equals(AbilityData other) 
		{
			return this.id == other.id;
		}

		public override int GetHashCode() 
		{
			return id.GetHashCode();
		}
		#endregion

		public enum EApplyType
		{
			BeforeDeal,
			BeforeAction,
		}
	}

	public struct AbilityId
	{
		public readonly int heroId;
		public readonly string abilityId;

		public AbilityId(int heroId, string abilityId)
		{
			this.heroId = heroId;
			this.abilityId = abilityId;
		}

		/// <summary>
		/// heroId 0 or a missing ability id counts as no ability, which makes default(AbilityId)
		/// null.
		/// </summary>
		public bool isNull
		{
			get { return heroId == 0 || string.IsNullOrEmpty(abilityId); }
		}

		public override string ToString()
		{
			return string.Format("[AbilityId: heroId={0}, abilityId={1}]", heroId, abilityId);
		}
	}
}
