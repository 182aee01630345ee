/*
 * Caches clan profiles by clan id and routes two server replies into that cache. RequestClanInfo
 * sends a profile request; the reply stores the ClanInfo, replacing any earlier one, and raises
 * GetClanProfile. UpdateUsersStatus asks for member statuses; the reply patches or replaces the
 * users of a clan already cached and raises UsersUpdate. RemoveInfo only drops a cache entry, so
 * TryGetClan returns null until a new profile arrives.
 */
using NorleTia;
using CasualPoker.Dto.Request.Clans;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Clans;
using CasualPoker.Model;
using CasualPoker.Model.Clans;
using System.Collections.Generic;

namespace CasualPoker.Logic.Controllers.Clans
{
    public class ClanProfiles : IClanProfiles
    {
        private readonly ICommandDispatcher _dispatcher;
        private Dictionary<int, ClanInfo> _clanInfos;

        public ClanProfiles(ICommandDispatcher cd)
        {
            _dispatcher = cd;
            // Both commands share HandleResponse, which tells them apart by the reply's type.
            _dispatcher.commandRegistrator.RegisterCommandHandler(CommandType.EClientCommand.ClanProfile, HandleResponse);
            _dispatcher.commandRegistrator.RegisterCommandHandler(CommandType.EClientCommand.ClanUsersStatus, HandleResponse);

            _clanInfos = new Dictionary<int, ClanInfo>();
        }

        public event System.Action<ClanInfo> GetClanProfile;
        public event System.Action<ClanInfo> UsersUpdate;

        public ClanInfo TryGetClan(int id)
        {
            ClanInfo clanInfo;
            // TryGetValue leaves clanInfo null for an unknown id, so callers get null rather than
            // an exception.
            _clanInfos.TryGetValue(id, out clanInfo);
            return clanInfo;
        }

        public void RequestClanInfo(int id)
        {
            _dispatcher.SendCommand(new ClanRequestDto(CommandType.EServerCommand.ClanProfile, id));
        }

        public void RemoveInfo(int id)
        {
            _clanInfos.Remove(id);
        }

        public void UpdateUsersStatus()
        {
            _dispatcher.SendCommand(new Dto.Request.BaseRequestDto(CommandType.EServerCommand.ClanUsersStatus));
        }

        private void HandleResponse(ResponseDto dto)
        {
            if (dto.type == CommandType.EClientCommand.ClanProfile)
            {
                HandleProfile(dto as ClanProfileResponseDto);
            }
            else if (dto.type == CommandType.EClientCommand.ClanUsersStatus)
            {
                HandleStatus(dto as Dto.Response.Clans.ClanUsersStatusResponseDto);
            }
            else
            {
                Log.Error("[ClanProfiles] unknown resp: " + dto.type);
            }
        }

        private void HandleProfile(ClanProfileResponseDto resp)
        {
            _clanInfos[resp.clanInfo.id] = resp.clanInfo;
            GetClanProfile.Fire(resp.clanInfo);
        }

        private void HandleStatus(Dto.Response.Clans.ClanUsersStatusResponseDto resp)
        {
            // Status replies apply only to a clan whose profile is already cached; otherwise they
            // are logged and dropped without raising UsersUpdate.
            ClanInfo info = TryGetClan(resp.idClan);
            if (info == null)
            {
                Log.Error("[ClanProfiles] can't find clan: " + resp.idClan);
                return;
            }

            // A partial list overwrites just the listed members at their existing positions; for
            // example, a reply with two users changes two slots and leaves the rest. Members not
            // found are logged and skipped. A full list replaces the whole users array.
            if (resp.listType == EListType.partial)
            {
                for (int i = 0; i < resp.users.Length; i++)
                {
                    ClanPlayerData status = resp.users[i];
                    int index = ClanUtils.GetUserIndex(info, status.id);
                    if (index < 0)
                    {
                        Log.Error("[ClanProfiles] user not found: " + status.id);
                        continue;
                    }
                    info.users[index] = status;
                }
            }
            else
            {
                info.users = resp.users;
            }

            UsersUpdate.Fire(info);
        }
    }
}
