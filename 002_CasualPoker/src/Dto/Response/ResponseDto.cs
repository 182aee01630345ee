/*
 * Base of every response DTO here, storing only which client command the parsed reply belongs to.
 */
using CasualPoker.Dto.Response;
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response {

    public class ResponseDto {
        public readonly CommandType.EClientCommand type;

        public ResponseDto(CommandType.EClientCommand commandType) {
            this.type = commandType;
        }
    }
}
