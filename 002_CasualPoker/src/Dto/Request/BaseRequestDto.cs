/*
 * Root of all request DTOs, holding the server command and an optional replacement payload.
 */
using TinyJSON;
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request
{
    public class BaseRequestDto
    {
        /// <summary>
        /// [Exclude] keeps TinyJSON from writing these fields when the DTO itself is dumped.
        /// </summary>
        [Exclude]
        public EServerCommand command;

        [Exclude]
        public object overrideJsonData = null;

        public BaseRequestDto(EServerCommand command)
        {
            this.command = command;
        }
    }
}
