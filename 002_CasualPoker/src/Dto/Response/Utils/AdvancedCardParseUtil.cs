/*
 * Static helpers that turn battle JSON into card models. ParseCardsImpact is the widest entry
 * point: it finds the "cards" object, parses its "board" array and its "users" map of player id to
 * hand. Each card object passes through ParseAdvancedCard, which requires a "card" label and
 * collects optional effects per key. Missing arrays give the shared empty arrays rather than null,
 * but a card without its label, or a non-object card entry, throws DataMisalignedException.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TinyJSON;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Impact;

namespace CasualPoker.Dto.Response.Utils {
    public static class AdvancedCardParseUtil {
        private const string CARD_KEY      = "card";
        private const string CARDS_KEY     = "cards";
        private const string USERS_KEY     = "users";
        private const string BOARD_KEY     = "board";
        private const string ACTIONS_KEY   = "actions";
        private const string WINNERS_KEY   = "winners";
        private const string POSITION_KEY  = "position";

        /// <summary>
        /// Writes a bracketed, comma-separated list using each card's own ToString(StringBuilder);
        /// two cards give "[x, y]", where x and y are their texts. A null list writes the text
        /// null.
        /// </summary>
        public static void PrintCards(StringBuilder sb, IList<AdvancedCard> list) {
            if (list == null) {
                sb.Append("null");
                return;
            }

            sb.Append('[');
            for (var i = 0; i < list.Count; i++) {
                list[i].ToString(sb);
                if (i + 1 < list.Count) {
                    sb.Append(", ");
                }
            }
            sb.Append(']');
        }
        
        /// <summary>
        /// userID is not read from the JSON but is passed through unchanged, so every card records
        /// the caller-supplied user. Position and hand are read with GetValueSave.
        /// </summary>
        public static AdvancedCard ParseAdvancedCard(Variant json, int userID) {
            var ownerIdObj = json as ProxyObject;
            if (ownerIdObj == null) {
                throw new System.DataMisalignedException();
            }
            return new AdvancedCard(
                CheckAndParseCard(ownerIdObj),
                CommonParseUtils.GetValueSave<int>(ownerIdObj, POSITION_KEY),
                CheckAndParseActions(ownerIdObj),
                userID,
                CommonParseUtils.GetValueSave<int>(ownerIdObj, "hand")
            );
        }

        public static List<AdvancedCard> ParseListOfCards(Variant cardsJson, int userID) {
            return new List<AdvancedCard>(ParseArrOfCards(cardsJson, userID));
        }

        /// <summary>
        /// A non-array input, including null, returns AdvancedCard.EMPTY_CARD_ARR instead of null.
        /// </summary>
        public static AdvancedCard[] ParseArrOfCards(Variant cardsJson, int userId) {
            var cardsArrJson = cardsJson as ProxyArray;
            AdvancedCard[] result;
            if (cardsArrJson != null) {
                result = new AdvancedCard[cardsArrJson.Count];
                for (var i = 0; i < cardsArrJson.Count; i++) {
                    result[i] = ParseAdvancedCard(cardsArrJson[i], userId);
                }
            } else {
                result = AdvancedCard.EMPTY_CARD_ARR;
            }
            return result;
        }

        /// <summary>
        /// Same shape as ParseArrOfCards, but builds plain Card values from each element's string
        /// form, with no position, effects or owner.
        /// </summary>
        public static Card[] ParseArrOfSimpleCards(Variant cardsJson) {
            var cardsArrJson = cardsJson as ProxyArray;
            Card[] result;
            if (cardsArrJson != null) {
                result = new Card[cardsArrJson.Count];
                for (var i = 0; i < cardsArrJson.Count; i++) {
                    result[i] = new Card(cardsArrJson[i].ToString());
                }
            } else {
                result = Card.EMPTY_CARD_ARR;
            }
            return result;
        }

        /// <summary>
        /// The empty defaults stay in place when the input is not an object or has no "cards"
        /// entry.
        /// </summary>
        public static CardsStateImpact ParseCardsImpact(Variant cardsImpactJson, int userID) {
            AdvancedCard[] boardCards = AdvancedCard.EMPTY_CARD_ARR ;
            IDictionary<int, AdvancedCard[]> usersHands = CardsStateImpact.EMPTY_DICT;

            Variant cardsJson;
            var rootNode = cardsImpactJson as ProxyObject;
            if (rootNode != null && rootNode.TryGetValue(CARDS_KEY, out cardsJson)) {
                var cardsNode = cardsJson as ProxyObject;
                // The board array goes through ParseArrOfCards with the same userID that every
                // hand receives.
                boardCards = ParseArrOfCards(cardsJson[BOARD_KEY], userID);
                usersHands = ParsePlayersHands(cardsNode, userID);
            }

            return new CardsStateImpact(boardCards, usersHands);
        }

        /// <summary>
        /// The "card" label is mandatory; without it the whole card parse throws
        /// DataMisalignedException.
        /// </summary>
        private static Card CheckAndParseCard(ProxyObject json) {
            Variant cardLabelJson;
            if (json.TryGetValue(CARD_KEY, out cardLabelJson)) {
                return new Card(cardLabelJson.ToString());
            }
            throw new System.DataMisalignedException();
        }

        /// <summary>
        /// Builds a map from integer key to the effects listed under it. A missing or non-object
        /// "actions" entry gives an empty map, and int.Parse throws on a non-numeric key.
        /// </summary>
        private static Dictionary<int, ECardEffect[]> CheckAndParseActions(ProxyObject json) {
            Variant actionJson;
            var result = new Dictionary<int, ECardEffect[]>();
            if (json.TryGetValue(ACTIONS_KEY, out actionJson)) {
                var rootNode = actionJson as ProxyObject;
                if (rootNode != null) {
                    foreach (var couple in ((ProxyObject)actionJson)) {
                        result.Add(int.Parse(couple.Key), ParseEffetcs(couple.Value));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Maps each numeric key under "users" to that player's parsed card array; an absent or
        /// non-object "users" entry gives an empty map.
        /// </summary>
        private static Dictionary<int, AdvancedCard[]> ParsePlayersHands(ProxyObject json, int userID) {
            Variant handsJson;
            var result = new Dictionary<int, AdvancedCard[]>();
            if (json.TryGetValue(USERS_KEY, out handsJson)) {
                var rootNode = handsJson as ProxyObject;
                if (rootNode != null) {
                    foreach (var couple in rootNode) {
                        result.Add(int.Parse(couple.Key), ParseArrOfCards(couple.Value, userID));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Effects are matched to ECardEffect by their description text. The input must be an
        /// array, since its Count is read directly.
        /// </summary>
        private static ECardEffect[] ParseEffetcs(Variant json) {
            var jarray = json as ProxyArray;
            var result = new ECardEffect[jarray.Count];
            for (int i = 0; i < result.Length; i++) {
                result[i] = jarray[i].ToString().GetValueFromDescription<ECardEffect>();
            }
            
            return result;
        }

        /// <summary>
        /// Returns null, not an empty array, when the object is null or has no "winners" entry;
        /// otherwise the array is converted with ToArr&lt;int&gt;.
        /// </summary>
        public static int[] ParseWinners(ProxyObject json) {
            Variant winnersJson;
            int[] result = null;
            if (json != null && json.TryGetValue(WINNERS_KEY, out winnersJson)) {
                var winnersJsonAsArr = winnersJson as ProxyArray;
                result = winnersJsonAsArr.ToArr<int>();
            }
            return result;
        }
    }
}
