/*
 * Holds the flop stage of a battle: the updated pot, the three community cards from "card1" to
 * "card3", and the current blinds. Cards are resolved against the local user's id.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using CasualPoker.Model.Battle;
using static CasualPoker.Model.CommandType;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleRounds
{
	public class FlopResponseDto : ResponseDto
	{
		public int bank { get; private set; }
		public AdvancedCard cardFirst { get; private set; }
		public AdvancedCard cardSecond { get; private set; }
		public AdvancedCard cardThird { get; private set; }
		public int smallBlind { get; private set; }
		public int bigBlind { get; private set; }

		public FlopResponseDto(Variant data, IParseContext pc) : base(EClientCommand.GameStageFlop)
		{
			// Parse errors are not caught in this constructor, so a missing or non-numeric field
			// propagates to the caller.
			bank = int.Parse(data["bank"]);
			cardFirst = AdvancedCardParseUtil.ParseAdvancedCard(data["card1"], pc.userID);
			cardSecond = AdvancedCardParseUtil.ParseAdvancedCard(data["card2"], pc.userID);
			cardThird = AdvancedCardParseUtil.ParseAdvancedCard(data["card3"], pc.userID);
			// The JSON keys put "blind" first, so "blindBig" fills bigBlind and "blindSmall" fills
			// smallBlind.
			bigBlind = int.Parse(data["blindBig"]);
			smallBlind = int.Parse(data["blindSmall"]);
		}
	}
}
