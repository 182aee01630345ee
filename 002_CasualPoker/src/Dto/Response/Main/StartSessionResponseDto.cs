/*
 * Holds the session id the server returns when a session starts, read from the "sid" field.
 */
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response.Main {
    public class StartSessionResponseDto : ResponseDto {
        public string sid { get; private set; }

        public StartSessionResponseDto(Variant jsonObject) : base(CommandType.EClientCommand.StartSession) {
            sid = jsonObject["sid"];
        }
    }
}
