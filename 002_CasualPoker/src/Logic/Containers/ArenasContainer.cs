/*
 * Keeps the arena list from the server's all-arenas response and finds arenas by id. The base
 * class sends the GetAllArenas request and passes responses to StoreData, which keeps only its own
 * response type.
 */
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Arenas;
using CasualPoker.Model.Arenas;
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Logic.Containers
{
    /// <summary>
    /// The arenas a battle can be played in. Empty until the server's list arrives.
    /// </summary>
    public class ArenasContainer : BaseDataContainer
    {
        private Arena[] _arenas = new Arena[0];

        public Arena[] arenas
        {
            get { return _arenas; }
        }

        protected override EClientCommand command
        {
            get { return EClientCommand.AllArenas; }
        }

        protected override EServerCommand requestCommand
        {
            get { return EServerCommand.GetAllArenas; }
        }

        /// <summary>
        /// Null when no arena has this id.
        /// </summary>
        public Arena GetArenaById(int id)
        {
            // Linear scan in stored order; if two arenas share an id, the first one is returned.
            foreach (var arena in _arenas)
            {
                if (arena.id == id)
                {
                    return arena;
                }
            }
            return null;
        }

        protected override bool StoreData(ResponseDto dto)
        {
            var arenasDto = dto as GetAllArenasResponseDto;
            if (arenasDto == null)
            {
                return false;
            }
            // A response without an arena array stores an empty one, so arenas is never null.
            _arenas = arenasDto.arenas ?? new Arena[0];
            return true;
        }
    }
}
