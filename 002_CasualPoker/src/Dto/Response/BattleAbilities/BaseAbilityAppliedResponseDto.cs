/*
 * Base for ability-applied responses: after the base action fields, it parses the players impact
 * from abilityParams, which AbilityAppliedResponseDto reads again for the card effects.
 */
using CasualPoker.Dto.Response.BattleActions;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using CasualPoker.Model.Battle.Impact;
using static CasualPoker.Model.CommandType;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleAbilities
{
	public class BaseAbilityAppliedResponseDto : BaseActionResponseDto
	{
		public readonly PlayersImpact playersImpact;
		
		public BaseAbilityAppliedResponseDto(EClientCommand command, Variant data)
			: base(command, data)
		{
			playersImpact = PlayerImpactParseUtils.Parse(data["abilityParams"]);
		}
	}
}
