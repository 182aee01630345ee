/*
 * Wraps one extra card dealt mid-battle, taken from the message's "cards" array.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Battle;
using static CasualPoker.Model.CommandType;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleRounds
{
	public class AdditionalCardResponseDto : ResponseDto
	{
		public AdvancedCard card { get; private set; }

		public AdditionalCardResponseDto(Variant data, IParseContext pc) : base(EClientCommand.GameAdditionalCard)
		{
			// Only the first element is read; any further cards in the array are ignored, and an
			// empty array fails here.
			card = AdvancedCardParseUtil.ParseAdvancedCard(data["cards"][0], pc.userID);
		}
	}
}
