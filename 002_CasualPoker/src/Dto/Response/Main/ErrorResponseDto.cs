/*
 * Wraps a server error reply, reading the numeric code and message text from the JSON object and
 * tagging it with whichever client command the caller passes.
 */
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response.Main {
    public class ErrorResponseDto : ResponseDto {
        public readonly int code;
        public readonly string message;

        public ErrorResponseDto(CommandType.EClientCommand c, Variant data) : base(c) {
            var objData = data as ProxyObject;
            code = objData.GetValueSave<int>("code");
            message = objData.GetValueSave<string>("message");
        }
    }
}
