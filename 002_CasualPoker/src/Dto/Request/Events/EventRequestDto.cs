/*
 * Request carrying one event id, with the command chosen by the caller.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Events
{
    public class EventRequestDto : BaseRequestDto
    {
        public readonly int id;

        public EventRequestDto(EServerCommand cmd, int eventId) : base(cmd)
        {
            id = eventId;
        }
    }
}
