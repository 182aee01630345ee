/*
 * Wraps a single news entry from the "update" object of the reply, parsed by the same
 * PerseNewsInfo extension that the full news list uses.
 */
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Logic.Controllers.News;
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response.News {
    public class UpdateResponseDto : ResponseDto {
        public NewsInfo updateInfo;
        public UpdateResponseDto(Variant json) : base(CommandType.EClientCommand.NewsUpdate) {
           updateInfo = (json["update"] as ProxyObject).PerseNewsInfo();
        }
    }
}
