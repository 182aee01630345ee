/*
 * Builds the battle history from the "list" array. Each entry's "type" string is matched to a
 * HistoryElementType through a lower-case lookup that defaults to Undefined. Ability and
 * round-finish entries are parsed from their "params" object and appended in input order. Every
 * other type is skipped.
 */
using System.Collections.Generic;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using CasualPoker.Model.Battle;
using CasualPoker.View.SceneViews.Battle.History;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleCommon
{
    public class BattleHistoryResponseDto : ResponseDto
    {
        public readonly List<HistoryElement> elements;

        public BattleHistoryResponseDto(Variant data, IParseContext pc) : base(CommandType.EClientCommand.GameHistory)
        {
            this.elements = new List<HistoryElement>();

            ProxyArray arr = data["list"] as ProxyArray;

            foreach (Variant variant in arr)
            {
                string type = variant["type"];
                var enumType =
                    EnumUtils.GetValueByLowerCaseString<HistoryElement.HistoryElementType>(type,
                        HistoryElement.HistoryElementType.Undefined);

                switch (enumType)
                {
                    case HistoryElement.HistoryElementType.Ability:
                        this.elements.Add(
                            ParseHistoryAbility(variant["params"] as ProxyObject, pc)
                        );
                        break;
                    case HistoryElement.HistoryElementType.RoundFinish:
                        this.elements.Add(
                            ParseHistoryRound(variant["params"] as ProxyObject, pc)
                        );
                        break;
                    // Unknown or unsupported entry types are dropped, so the list can be shorter
                    // than the input.
                    default:
                    {
                        break;
                    }
                }
            }
        }

        private static HistoryAbilityData ParseHistoryAbility(ProxyObject jsonObject, IParseContext pc)
        {
            // Records whether the local user used the ability, together with the ability's code
            // string.
            return new HistoryAbilityData(
                jsonObject["idUser"].AsInt() == pc.userID,
                (string) jsonObject["code"]
            );
        }

        private static HistoryRoundData ParseHistoryRound(ProxyObject roundData, IParseContext pc)
        {
            // An unrecognised win type falls back to Fold. Combinations are parsed only for a
            // Cards win and are otherwise null, the same rule the live round-finish response uses.
            EWinType winType = EnumUtils.GetValueByLowerCaseString(roundData["winType"], EWinType.Fold);
            
            var data = new FinishRoundData(
                winType,
                FinishRoundParseUtils.ParseWinners(roundData["winners"] as ProxyArray),
                (winType == EWinType.Cards ? FinishRoundParseUtils.InitCombinations(roundData["cards"] as ProxyArray, pc) : null),
                AdvancedCardParseUtil.ParseArrOfCards(roundData["board"], pc.userID)
            );

            return new HistoryRoundData(data);
        }
    }
}
