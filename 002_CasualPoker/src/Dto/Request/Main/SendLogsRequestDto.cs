/*
 * Sends a log dictionary as the whole payload. It has no fields of its own.
 */
using System.Collections.Generic;
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Main
{
    public class SendLogsRequestDto : BaseRequestDto
    {
        public SendLogsRequestDto(Dictionary<string, object> logs) : base(EServerCommand.SendSystemLogs)
        {
            overrideJsonData = logs;
        }
    }
}
