/*
 * Holds the river stage: the updated pot, the single card under the key "card", and the current
 * blinds, parsed as in the flop and turn messages.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using CasualPoker.Model.Battle;
using static CasualPoker.Model.CommandType;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleRounds
{
	public class RiverResponseDto : ResponseDto
	{
		public int bank { get; private set; }
		public AdvancedCard card { get; private set; }
		public int smallBlind { get; private set; }
		public int bigBlind { get; private set; }

		public RiverResponseDto(Variant data, IParseContext pc) : base(EClientCommand.GameStageRiver)
		{
			bank = int.Parse(data["bank"]);
			// The card is parsed with the local user's id, as every card parser here requires.
			card = AdvancedCardParseUtil.ParseAdvancedCard(data["card"], pc.userID);
			bigBlind = int.Parse(data["blindBig"]);
			smallBlind = int.Parse(data["blindSmall"]);
		}
	}
}
