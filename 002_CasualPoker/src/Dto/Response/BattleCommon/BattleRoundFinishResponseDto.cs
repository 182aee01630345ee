/*
 * Parses the end of a poker round: the win type (Fold when unrecognised), winners with prizes, the
 * final board cards and, only for a Cards win, each player's combination. All of these are exposed
 * separately and also bundled into FinishRoundData.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using CasualPoker.Model.Battle;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleCommon
{
    public class BattleRoundFinishResponseDto : ResponseDto
    {
        public EWinType winType { get; private set; }
        public FinishRoundData data { get; private set; }
        public RoundWinner[] winners { get; private set; }
        public AdvancedCard[] boardCards { get; private set; }

        private readonly FinishRoundCardInfo[] _combinations;

        public BattleRoundFinishResponseDto(Variant jsonData, IParseContext pc) : base(CommandType.EClientCommand.GameRoundFinish)
        {
            this.winType = EnumUtils.GetValueByLowerCaseString(jsonData["winType"], EWinType.Fold);

            // For any other win type _combinations stays null and is passed to FinishRoundData as
            // null.
            if (this.winType == EWinType.Cards)
            {
                this._combinations = FinishRoundParseUtils.InitCombinations(jsonData["cards"] as ProxyArray, pc);
            }

            this.winners = FinishRoundParseUtils.ParseWinners(jsonData["winners"] as ProxyArray);
            this.boardCards = AdvancedCardParseUtil.ParseArrOfCards(jsonData["board"], pc.userID);
            this.data = new FinishRoundData(winType, winners, _combinations, boardCards);
        }
    }
}
