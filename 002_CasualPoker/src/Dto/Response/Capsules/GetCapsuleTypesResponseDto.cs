/*
 * Converts the server's catalogue of capsule types into CapsuleType objects in list order. Each
 * entry gives an id, a category, a type, a title, an unlock time, a price, its contents and an
 * optional guarantee. Only the category and the guarantee tolerate bad or missing data; other
 * fields fail the parse.
 */
using System;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using CasualPoker.Model.Capsules;
using static CasualPoker.Model.CommandType;
using UnityEngine;

using TinyJSON;

namespace CasualPoker.Dto.Response.Capsules
{
	public class GetCapsuleTypesResponseDto : ResponseDto
	{
		public CapsuleType[] capsules;

		public GetCapsuleTypesResponseDto(Variant data) : base(EClientCommand.AllCapsules)
		{
			// "list" must be an array; otherwise the cast yields null and ParseCapsules fails on
			// Count.
			capsules = ParseCapsules(data["list"] as ProxyArray);
		}

		private static CapsuleType[] ParseCapsules(ProxyArray jsonList)
		{
			CapsuleType[] ret = new CapsuleType[jsonList.Count];
			for (int i = 0; i < ret.Length; i++)
			{
				ret[i] = ParseCapsuleType(jsonList[i] as ProxyObject);
			}

			return ret;
		}

		private static CapsuleType ParseCapsuleType(ProxyObject json)
		{
			// The Variant converts implicitly to int here, and likewise to string at the other
			// fields below.
			int id = json["id"];
			// An unknown category is only logged, and the capsule is still added with undefined.
			CapsuleType.ECategory category = json["category"].AsEnum<CapsuleType.ECategory>();
			if (category == CapsuleType.ECategory.undefined) Debug.LogWarning("[ParseCapsuleType] can't parse category: " + (string)json["category"]);
			string type = json["type"];
			string title = json["title"];
			int unlockTime = json["unlockTime"];
			MoneyData price = BasicParseUtils.ParseMoney(json["price"] as ProxyObject);
			CapsuleType.Content content = ParseContent(json["content"] as ProxyObject);
			CapsuleType.Guarantee guarantee = ParseGuarantee(json["guarantee"] as ProxyObject);
			// Read through GetValueSave, unlike the required fields above.
			int moneySoftMin = json.GetValueSave<int>("moneySoftMin");
			
			return new CapsuleType(id, category, type, title, price, content, guarantee, unlockTime, moneySoftMin);
		}

		private static CapsuleType.Content ParseContent(ProxyObject json)
		{
			int count = CommonParseUtils.AsInt(json["count"]);
			var rarityLow = CommonParseUtils.AsEnum<CapsuleType.EProbabilityRarity>(json["rarityLow"]);
			var rarityHigh = CommonParseUtils.AsEnum<CapsuleType.EProbabilityRarity>(json["rarityHigh"]);
			return new CapsuleType.Content(count, rarityLow, rarityHigh);
		}

		/// <summary>
		/// The guarantee is optional: it is built only when the object exists and has both "num"
		/// and "rarity", and otherwise it is null.
		/// </summary>
		private static CapsuleType.Guarantee ParseGuarantee(ProxyObject json)
		{
			if (json != null && json.Contains("num") && json.Contains("rarity"))
			{
				int num = json["num"].AsInt();
				CapsuleType.EProbabilityRarity rarity = json["rarity"].AsEnum<CapsuleType.EProbabilityRarity>();
				return new CapsuleType.Guarantee(num, rarity);
			}

			return null;
		}
	}
}
