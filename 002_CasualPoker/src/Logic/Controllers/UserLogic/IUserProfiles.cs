/*
 * User profiles keyed by int id: request, lookup, removal and a GetProfile event that carries the
 * result.
 */
using System;
using CasualPoker.Model;

namespace CasualPoker.Logic.Controllers.UserLogic
{
    public interface IUserProfiles
    {
        event Action<ProfileScreenData> GetProfile;
        ProfileScreenData TryGetProfile(int id);
        void RequestProfile(int id);
        void RemoveInfo(int id);
    }
}
