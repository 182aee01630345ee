/*
 * Keeps the leagues array from the server's leagues response; there is no lookup by id, so callers
 * read the array directly. The base class sends GetAllLeagues and routes responses to StoreData.
 */
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Leagues;
using CasualPoker.Model.Leagues;
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Logic.Containers
{
    /// <summary>
    /// The leagues of the game in the server's order. Empty until the server's list arrives.
    /// </summary>
    public class LeaguesContainer : BaseDataContainer
    {
        private League[] _leagues = new League[0];

        /// <summary>
        /// Returns the stored array, not a copy, so writing into it changes the container's data.
        /// </summary>
        public League[] leagues
        {
            get { return _leagues; }
        }

        protected override EClientCommand command
        {
            get { return EClientCommand.AllLeagues; }
        }

        protected override EServerCommand requestCommand
        {
            get { return EServerCommand.GetAllLeagues; }
        }

        protected override bool StoreData(ResponseDto dto)
        {
            var leaguesDto = dto as LeaguesResponseDto;
            if (leaguesDto == null)
            {
                return false;
            }
            // A null array from the server becomes an empty one.
            _leagues = leaguesDto.leagues ?? new League[0];
            return true;
        }
    }
}
