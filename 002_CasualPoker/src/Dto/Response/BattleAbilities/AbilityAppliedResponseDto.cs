/*
 * Builds the GameAbilityApplied response. After the base classes parse the shared fields,
 * abilityParams supplies the card impact, the predicted winners and the predicted combination. The
 * ability object is resolved through the parse context for userId and bundled with any error into
 * AppliedAbilityData.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Impact;
using static CasualPoker.Model.CommandType;
using TinyJSON;
using UnityEngine;

namespace CasualPoker.Dto.Response.BattleAbilities
{
	public class AbilityAppliedResponseDto : BaseAbilityAppliedResponseDto
	{
		public readonly CardsStateImpact abilityImpact;
		public readonly Model.Battle.Ability.AppliedAbilityData appliedAbilityData;
		public readonly int[] predictedWinners;
		public readonly ECombination predictedCombination;
		
		public AbilityAppliedResponseDto(Variant data, IParseContext pc) : base(EClientCommand.GameAbilityApplied, data)
		{
			var abilityParams = data["abilityParams"] as ProxyObject;
			abilityImpact = AdvancedCardParseUtil.ParseCardsImpact(abilityParams, pc.userID);
			predictedWinners = AdvancedCardParseUtil.ParseWinners(abilityParams);
			predictedCombination = ParseCombination(abilityParams);
			var ability = BattleAbilitiesParseUtils.ParseAbility(data["ability"] as ProxyObject, pc, userId);
			appliedAbilityData = new Model.Battle.Ability.AppliedAbilityData(userId, ability, ParseError(data as ProxyObject));
		}

		/// <summary>
		/// Returns null when there is no error key or its value isn't an object; otherwise it wraps
		/// the code and msg values.
		/// </summary>
		private Model.Battle.Ability.AbilityApplicationError ParseError(ProxyObject data)
		{
			Model.Battle.Ability.AbilityApplicationError error = null;
			if (data.TryGetValue("error", out Variant jsonError))
			{
				var objail = jsonError as ProxyObject;
				if (objail != null)
				{
					error = new Model.Battle.Ability.AbilityApplicationError(objail["code"], objail["msg"]);
				}
			}
			
			return error;
		}

		/// <summary>
		/// Falls back to ECombination.Undefined when abilityParams is null or GetSave gives null
		/// for combination; otherwise the value's string is matched against the enum's
		/// descriptions.
		/// </summary>
		private ECombination ParseCombination(ProxyObject abilityParams)
		{
			if (abilityParams != null)
			{
				var comb =  CommonParseUtils.GetSave(abilityParams, "combination");
				if (comb != null)
				{
						return comb.ToString().GetValueFromDescription<ECombination>();
				}
			}

			return ECombination.Undefined;
		}
	}
}
