/*
 * Converts the server's "list" of battle animations into typed animation data. Each element's
 * "type" picks a parser. Card animations read position/owner pairs, move animations read
 * owner/place pairs, and ability animations read an object. Owner ids are mapped to user, rival or
 * board by comparing them with the context's user id. An exception from any element discards the
 * whole list and yields an empty array.
 */
using System;
using CasualPoker.Dto.Response.BattleAbilities;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using CasualPoker.Model.Battle.Anim;
using static CasualPoker.Model.Battle.Card;
using TinyJSON;
using UnityEngine;

namespace CasualPoker.Dto.Response.BattleCommon
{
    public class BattleAnimationsResponseDto : ResponseDto
    {
        /// <summary>
        /// Returned when any element fails to parse, so the caller receives an empty array rather
        /// than null.
        /// </summary>
        private static readonly BaseAnimData[] EMPTY_ARR = new BaseAnimData[0];

        public readonly BaseAnimData[] animData;

        public BattleAnimationsResponseDto(Variant data, IParseContext context) 
            : base(CommandType.EClientCommand.GameAnimations)
        {
            animData = ParseData(data["list"] as ProxyArray, context);
        }

        private static BaseAnimData[] ParseData(ProxyArray json, IParseContext context)
        {
            // One bad element aborts the whole list: the exception is logged and the shared empty
            // array is returned instead of a partial list.
            try
            {
                BaseAnimData[] animData = new BaseAnimData[json.Count];

                for (int i = 0; i < animData.Length; i++)
                {
                    ProxyObject element = json[i] as ProxyObject;
                    animData[i] = ParseOneData(element, context);
                }

                return animData;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return EMPTY_ARR;
            }
        }

        private static BaseAnimData ParseOneData(ProxyObject json, IParseContext context)
        {
            EAnimType animType = json["type"].AsEnum<EAnimType>();

            // A type that maps to Undefined is rejected here, before its payload is read.
            if (animType == EAnimType.Undefined)
            {
                throw new Exception("Unknown animType: " + (string) json["type"]);
            }

            Variant data = json["data"];
            BaseAnimData result = null;

            // The five card types share one parser, the mana, cash and hero-force types share the
            // move parser, and only AbilityApply reads an object payload.
            switch (animType)
            {
                case EAnimType.CardRemove:
                case EAnimType.CardAdd:
                case EAnimType.CardReplace:
                case EAnimType.CardMove:
                case EAnimType.CardBurn:
                    result = ParseCardData(animType, data as ProxyArray, context);
                    break;

                case EAnimType.ManaMove:
                case EAnimType.CashMove:
                case EAnimType.HeroForce:
                    result = ParseMoveData(animType, data as ProxyArray, context);
                    break;
                
                case EAnimType.AbilityApply:
                    result = ParseAbilityData(data as ProxyObject, context);
                    break;

                default:
                    throw new Exception("Unknown animType: " + (string) json["type"]);
            }

            return result;
        }

        private static AbilityAnimData ParseAbilityData(ProxyObject data, IParseContext context)
        {
            // The ability is parsed against the id of the user who applied it, and the flag
            // records whether that user is the local one.
            int userId = data["userId"].AsInt();
            var ability = BattleAbilitiesParseUtils.ParseAbility(data["ability"] as ProxyObject, context, userId);
            return new AbilityAnimData(ability, userId == context.userID);
        }

        private static MoveAnimData ParseMoveData(EAnimType animType, ProxyArray data, IParseContext context)
        {
            // The array is read as [fromUserId, fromPlace, toUserId, toPlace]; with local user 7,
            // [7, "cash", 0, "bank"] gives a move from UserCash to Bank.
            EAnimPlace fromPlace = ParsePlace(data[0], data[1], context);
            EAnimPlace toPlace = ParsePlace(data[2], data[3], context);

            return new MoveAnimData(animType, fromPlace, toPlace);
        }

        private static EAnimPlace ParsePlace(Variant idJson, Variant placeJson, IParseContext context)
        {
            EAnimPlace place = EAnimPlace.Undefined;

            int userId = idJson.AsInt();
            bool userPlaceId = userId == context.userID;

            // The owner id matters only for mana, cash and heroForce, which split into user and
            // rival places; ability and bank ignore it. Any other name throws, which makes
            // ParseData drop the whole list.
            string sPlace = placeJson.ToString();

            switch (sPlace)
            {
                case "mana":
                    place = userPlaceId ? EAnimPlace.UserMana : EAnimPlace.RivalMana;
                    break;
                case "cash":
                    place = userPlaceId ? EAnimPlace.UserCash : EAnimPlace.RivalCash;
                    break;
                case "ability":
                    place = EAnimPlace.Ability;
                    break;
                case "bank":
                    place = EAnimPlace.Bank;
                    break;
                case "heroForce":
                    place = userPlaceId ? EAnimPlace.UserHeroAbility : EAnimPlace.RivalHeroAbility;
                    break;
                default:
                    throw new Exception("Unknown anim place: " + sPlace);
            }

            return place;
        }

        private static CardAnimData ParseCardData(EAnimType animType, ProxyArray data, IParseContext context)
        {
            // Every card animation reads one position from data[0] and data[1]; only CardMove
            // reads a second, destination position from data[2] and data[3].
            CardPosition pos1 = ParsePosition(data[0], data[1], context);
            CardAnimData result = null;

            if (animType == EAnimType.CardMove)
            {
                CardPosition pos2 = ParsePosition(data[2], data[3], context);
                result = new CardMoveData(pos1, pos2);
            }
            else
            {
                result = new CardAnimData(animType, pos1);
            }

            return result;
        }

        /// <summary>
        /// Each pair is [position, owner]. Owner 0 means the board, the local user's id means the
        /// user, and any other id means the opponent. With userID 5, [3, 0] is board slot 3 and [1,
        /// 9] is opponent slot 1.
        /// </summary>
        private static CardPosition ParsePosition(Variant posJson, Variant placeJson, IParseContext context)
        {
            int val = placeJson.AsInt();

            ECardPlace place = ECardPlace.Undefined;

            if (val == 0)
            {
                place = ECardPlace.Board;
            }
            else if (val == context.userID)
            {
                place = ECardPlace.User;
            }
            else
            {
                place = ECardPlace.Opponent;
            }

            return new CardPosition(place, posJson.AsInt());
        }
    }
}
