/*
 * Resolves abilities in battle responses. ParseAbility combines the ability definition looked up
 * through the parse context with its live state: disable reason, params, use price, specials and
 * enabled status. The lookup tries the given player first and falls back to the opposite player,
 * so an ability owned by either side resolves.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using CasualPoker.Model.Ability;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Ability;
using CasualPoker.Model.Battle.Ability.Params;
using CasualPoker.Model.Battle.Specials;
using TinyJSON;
using UnityEngine;

namespace CasualPoker.Dto.Response.BattleAbilities
{
	public static class BattleAbilitiesParseUtils
	{
		/// <summary>
		/// Returns null for a missing object; disableReason stays undefined when absent, and the
		/// ability is enabled only when status equals enable exactly.
		/// </summary>
		public static BattleAbility ParseAbility(ProxyObject json, IParseContext parseContext, int playerId)
		{
			if (json == null)
			{
				return null;
			}

			var DisableReason = EDisableReason.undefined;

			var jsonDisableReason = json.GetSave("disableReason");
			if (jsonDisableReason != null)
			{
				DisableReason = jsonDisableReason.AsEnum<EDisableReason>();
			}

			var abilityId = (string) json["ability"];
			var abilityData = GetBattleAbilityAbility(parseContext, playerId, abilityId);

			var abilityParams = ParseParams(abilityId, (json.GetSave("params") as ProxyObject), parseContext, playerId);
			var usePrice = BasicParseUtils.ParseUsePrice(json["usePrice"] as ProxyObject);
			var specials = ParseSpecials(json["specials"] as ProxyArray);
			var isEnable = "enable".Equals((string) json["status"]);
			var state = new BattleAbilityState(isEnable, usePrice, specials, abilityParams, DisableReason);
			var ability = new BattleAbility(state, abilityData);
			return ability;
		}

		public static AbilityData GetBattleAbilityAbility(IParseContext parseContext, int playerId,
			string abilityId)
		{
			var result = parseContext.GetAbility(playerId, abilityId);
			if (result == null)
			{
				var opponentPlayerId = parseContext.GetOppositePlayerId(playerId);
				result = parseContext.GetAbility(opponentPlayerId, abilityId);
			}

			return result;
		}

		/// <summary>
		/// Each specials entry maps to an ECardSpecial in order; the array must be present, since
		/// its Count is read.
		/// </summary>
		private static ECardSpecial[] ParseSpecials(ProxyArray json)
		{
			var result = new ECardSpecial[json.Count];
			for (var i = 0; i < result.Length; i++)
			{
				var special = json[i].AsEnum<ECardSpecial>();
				result[i] = special;
			}

			return result;
		}

		/// <summary>
		/// Returns null when params are absent or a nested ability is missing. Only AbilityNested
		/// is handled, resolving its ability from the opposite player; any other type is logged and
		/// yields null.
		/// </summary>
		private static BaseAbilityParams ParseParams(string abilityId, ProxyObject json,
			IParseContext parseContext, int playerId)
		{
			if (json == null)
			{
				return null;
			}

			BaseAbilityParams result = null;
			var paramsType = json["type"].AsEnum<Model.Battle.Ability.Params.EAbilityParams>();

			switch (paramsType)
			{
				case EAbilityParams.AbilityNested:
				{
					if (json["ability"] == null)
					{
						return null;
					}

					var opponentPlayerId = parseContext.GetOppositePlayerId(playerId);
					var abilityData = parseContext.GetAbility(opponentPlayerId, json["ability"]);
					result = new NestedAbilityParams(abilityData);
					break;
				}
				default:
					Debug.LogError("[BattleAbilitiesParseUtils] unknown ability params type: " + json["type"]);
					break;
			}

			return result;
		}
	}
}
