/*
 * Shop data. BankCard is one purchasable item with a price and a bonus resource. BankCategory
 * groups cards under a category, and BankPromo is a mutable promotional offer.
 */
using CasualPoker.Model.Res;

using UnityEngine;

namespace CasualPoker.Model.Bank 
{
	public class BankCard
	{
		public readonly string name;
		public readonly string title;
		public readonly string description;
		public readonly EBankCategory category;

		public readonly MoneyData price;
		public readonly Resource bonus;


		public BankCard(string name, string title, string description, EBankCategory category, MoneyData price, Resource bonus)
		{
			this.name = name;
			this.title = title;
			this.description = description;
			this.category = category;
			this.price = price;
			this.bonus = bonus;
		}

		/// <summary>
		/// Daily offers and soft-money packs count as money cards.
		/// </summary>
		public bool isMoneyCategory
		{
			get { return category == EBankCategory.offerDaily || category == EBankCategory.moneySoft;}
		}

		/// <summary>
		/// Gacha, hard and usual capsule categories count as capsule cards. A card can fall into
		/// neither group.
		/// </summary>
		public bool isCapsuleCategory
		{
			get { return category == EBankCategory.capsulesGacha || category == EBankCategory.capsulesHard || category == EBankCategory.capsulesUsual; }
		}

		public override string ToString()
		{
			return string.Format("[BankCard] name: {0}", name);
		}
	}

	public class BankCategory
	{
		public readonly EBankCategory category;
		public readonly BankCard[] cards;

		public BankCategory(EBankCategory cat, BankCard[] arr)
		{
			category = cat;
			cards = arr;
		}
	}

	public class BankPromo
	{
		public int id;
		public EPromo type;
		public string title;
		public int countTotal;
		public int countAvailable;
		public string bankCard;
		public MoneyData cardPrice;
		public Utils.TimeMark timeRemain;
		public int discount;
		public Resource[] content;
	}
}
