/*
 * Holds the showdown result as two parts, the card state and the effects on players, each parsed
 * from the whole message.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using CasualPoker.Model.Battle.Impact;
using static CasualPoker.Model.CommandType;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleRounds
{
	public class ShowdownResponseDto : ResponseDto
	{
		public PlayersImpact playersImpact;
		public CardsStateImpact cardsImpact;

		public ShowdownResponseDto(Variant data, IParseContext pc) : base(EClientCommand.GameStageShowdown)
		{
			cardsImpact = AdvancedCardParseUtil.ParseCardsImpact(data, pc.userID);
			// Both parsers receive the same root object, so each picks out its own fields.
			playersImpact = PlayerImpactParseUtils.Parse(data);
		}
	}
}
