/*
 * Parses the UserPromos response into BankPromo objects, filled field by field from each list
 * entry. Any exception during parsing is logged, and the response gets an empty array instead.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Bank;
using TinyJSON;
using UnityEngine;

namespace CasualPoker.Dto.Response
{
	public class BankPromosResponseDto : ResponseDto
	{
		/// <summary>
		/// Shared zero-length array used for missing, empty or unparsable lists, so promos is never
		/// null.
		/// </summary>
		private static readonly BankPromo[] EMPTY_ARR = new BankPromo[0];
		
		public readonly BankPromo[] promos;

		public BankPromosResponseDto(Variant data) : base(Model.CommandType.EClientCommand.UserPromos)
		{
			try
			{
				promos = ParsePromos(data["list"] as ProxyArray);
			}
			catch (System.Exception e)
			{
				Debug.LogException(e);
				promos = EMPTY_ARR;
			}
		}

		private static BankPromo[] ParsePromos(ProxyArray json)
		{
			// A missing list makes the as-cast yield null, which is handled here rather than by
			// the constructor's catch.
			if (json == null || json.Count == 0)
			{
				return EMPTY_ARR;
			}

			var array = new BankPromo[json.Count];

			for (int i = 0; i < json.Count; i++)
			{
				var promoJson = json[i];
				var promo = new BankPromo();
				promo.id = CommonParseUtils.AsInt(promoJson["id"]);
				promo.type = CommonParseUtils.AsEnum<EPromo>(promoJson["type"]);
				promo.title = (string) promoJson["title"];
				promo.countTotal = CommonParseUtils.AsInt(promoJson["countTotal"]);
				promo.countAvailable = CommonParseUtils.AsInt(promoJson["countAvailable"]);
				promo.bankCard = (string) promoJson["bankcard"];
				promo.cardPrice = BasicParseUtils.ParseMoney(promoJson["price"] as ProxyObject);
				// A field that throws here leaves the loop, so one bad entry discards every promo
				// through the constructor's catch.
				promo.timeRemain = new global::Utils.TimeMark(CommonParseUtils.AsInt(promoJson["timeRemain"]));
				promo.discount = CommonParseUtils.AsInt(promoJson["discount"]);
				promo.content = BasicParseUtils.ParseResources(promoJson["content"] as ProxyArray);

				array[i] = promo;
			}

			return array;
		}
	}
}
