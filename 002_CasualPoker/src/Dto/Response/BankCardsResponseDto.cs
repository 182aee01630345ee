/*
 * Decodes the AllBankCards response into bank categories. The list array is walked category by
 * category, and each category's cards array is parsed with that category's enum passed down, so
 * every BankCard records the category it came from. Prices come from ParseMoney and bonuses from
 * ParseResource.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using CasualPoker.Model.Bank;
using TinyJSON;

namespace CasualPoker.Dto.Response
{
	public class BankCardsResponseDto : ResponseDto
	{
		public readonly BankCategory[] categories;
		
		public BankCardsResponseDto(Variant data) : base(Model.CommandType.EClientCommand.AllBankCards)
		{
			categories = ParseBankCategories(data["list"] as ProxyArray);

		}

		private static BankCategory[] ParseBankCategories(ProxyArray json)
		{
			var jsonCount = json.Count;
			var array = new BankCategory[jsonCount];

			for (int i = 0; i < array.Length; i++)
			{

				array[i] = ParseBankCategory(json[i] as ProxyObject);
			}

			return array;
		}
		
		private static BankCategory ParseBankCategory(ProxyObject json)
		{
			// The category is parsed first because ParseBankCards needs it to stamp each card.
			var cat = CommonParseUtils.AsEnum<EBankCategory>(json["category"]);
			var cards = ParseBankCards(json["cards"] as ProxyArray, cat);

			return new BankCategory(cat, cards);
		}

		private static BankCard[] ParseBankCards(ProxyArray json, EBankCategory cat)
		{
			var jsonCount = json.Count;
			var array = new BankCard[jsonCount];

			for (int i = 0; i < array.Length; i++)
			{
				array[i] = ParseBankCard(json[i] as ProxyObject, cat);
			}

			return array;
		}

		private static BankCard ParseBankCard(ProxyObject json, EBankCategory category)
		{
			var price = BasicParseUtils.ParseMoney(json["price"] as ProxyObject);
			var bonus = BasicParseUtils.ParseResource(json["bonus"] as ProxyObject);

			// The text fields are cast straight from the entry, while price and bonus are nested
			// objects parsed above.
			return new BankCard((string) json["name"], (string) json["title"], (string) json["description"], category, price, bonus);
		}
	}
}
