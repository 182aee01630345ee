/*
 * Factory helpers for clan requests. Member actions such as promote, demote, kick, accept and
 * reject share CreateUserReq and differ only in the command; each sends {"idUser": id}. Battle
 * join sends the event id under "idRequest". Battle request and cancel carry no parameters. Tops
 * sends the enum member name from ToString under "type". Except for the two plain battle requests,
 * every helper builds a GenericRequestDto, so the payload is the parameter dictionary itself.
 */
using CasualPoker.Model.Clans;
using static CasualPoker.Model.CommandType;
using UnityEngine;

namespace CasualPoker.Dto.Request.Clans
{
    public static class ClanRequestUtils
    {
        public static BaseRequestDto Promote(int idUser)
        {
            return CreateUserReq(EServerCommand.ClanUserPromote, idUser);
        }

        public static BaseRequestDto Demote(int idUser)
        {
            return CreateUserReq(EServerCommand.ClanUserDemote, idUser);
        }

        public static BaseRequestDto Kick(int idUser)
        {
            return CreateUserReq(EServerCommand.ClanUserKick, idUser);
        }

        public static BaseRequestDto Accept(int idUser)
        {
            return CreateUserReq(EServerCommand.ClanJoinAccept, idUser);
        }

        public static BaseRequestDto Reject(int idUser)
        {
            return CreateUserReq(EServerCommand.ClanJoinReject, idUser);
        }

        public static BaseRequestDto UserMessage(string message)
        {
            GenericRequestDto req = new GenericRequestDto(EServerCommand.ClanEventsUserMessageAdd);
            req.SetParam("message", message);
            return req;
        }

        /// <summary>
        /// Every member action funnels through here, so changing the "idUser" key changes all five
        /// requests at once.
        /// </summary>
        private static GenericRequestDto CreateUserReq(EServerCommand cmd, int idUser)
        {
            GenericRequestDto req = new GenericRequestDto(cmd);
            req.SetParam("idUser", idUser);
            return req;
        }

        public static BaseRequestDto BattleRequest()
        {
            return new BaseRequestDto(EServerCommand.ClanBattleRequest);
        }

        public static BaseRequestDto BattleCancel()
        {
            return new BaseRequestDto(EServerCommand.ClanBattleCancel);
        }

        public static BaseRequestDto BattleJoin(long eventId)
        {
            return CreateBattleReq(EServerCommand.ClanBattleJoin, eventId);
        }

        /// <summary>
        /// eventId stays a long, so large ids are not truncated to int.
        /// </summary>
        private static GenericRequestDto CreateBattleReq(EServerCommand cmd, long eventId)
        {
            GenericRequestDto req = new GenericRequestDto(cmd);
            req.SetParam("idRequest", eventId);
            return req;
        }

        public static BaseRequestDto Tops(ClanTopsType ctt)
        {
            GenericRequestDto req = new GenericRequestDto(EServerCommand.ClanTops);
            req.SetParam("type", ctt.ToString());
            return req;
        }
    }
}
