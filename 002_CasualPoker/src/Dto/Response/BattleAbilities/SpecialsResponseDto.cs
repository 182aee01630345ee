/*
 * Parses per-player special effects in a battle. The "specials" object maps a player id, given as
 * a string key, to an array of effects. Each key becomes a PlayerSpecials entry whose effect array
 * is built by ParseArr. A missing object yields a shared empty array, and so does a missing or
 * empty effect list.
 */
using System;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using static CasualPoker.Model.Battle.Card;
using CasualPoker.Model.Battle.Specials;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleAbilities
{
    public class SpecialsResponseDto : ResponseDto
    {
        /// <summary>
        /// Shared zero-length results, reused instead of allocating a new empty array for each
        /// response.
        /// </summary>
        private static readonly PlayerSpecial[] NULL_ARR = new PlayerSpecial[0];
        private static readonly PlayerSpecials[] NULL_PLAYER_ARR = new PlayerSpecials[0];

        public readonly PlayerSpecials[] playerSpecials;

        public SpecialsResponseDto(Variant jsonData, IParseContext context) : base(
            CommandType.EClientCommand.GameSpecialEvents)
        {
            ProxyObject specialsObj = jsonData["specials"] as ProxyObject;

            if (specialsObj == null)
            {
                playerSpecials = NULL_PLAYER_ARR;
            }
            else
            {
                this.playerSpecials = new PlayerSpecials[specialsObj.Count];
                int i = 0;
                foreach (var kvp in specialsObj)
                {
                    // Keys are player ids as text, so "42" becomes 42; Int32.Parse throws on a
                    // non-numeric key.
                    playerSpecials[i].playerId = Int32.Parse(kvp.Key);
                    playerSpecials[i].specials = ParseArr(kvp.Value as ProxyArray, context);

                    i++;
                }
            }
        }

        private static PlayerSpecial[] ParseArr(ProxyArray json, IParseContext context)
        {
            if (json == null || json.Count == 0)
            {
                return NULL_ARR;
            }

            PlayerSpecial[] result = new PlayerSpecial[json.Count];

            for (int i = 0; i < result.Length; i++)
            {
                Variant element = json[i];

                EPlayerSpecial code = element["special"].AsEnum<EPlayerSpecial>();
                // An effect is marked used when its applier id equals the local user's id.
                bool used = element["applierId"].AsInt() == context.userID;

                // Only the removed-suit effect carries extra data: its "params.suit" string is
                // mapped to an ESuit through the enum description.
                if (code == EPlayerSpecial.CardsSuitRemoved)
                {
                    ESuit suit = EnumUtils.GetValueFromDescription<ESuit>((string)element["params"]["suit"]);
                    result[i] = new SuitRemovedSpecial(suit, used);
                }
                else
                {
                    result[i] = new PlayerSpecial(code, used);
                }
            }

            return result;
        }
    }
}
