/*
 * Shared base for social-network replies, adding the network name read from "net" to the command
 * type.
 */
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response.Social {
    public class SocialBaseResponseDto : ResponseDto {
        public readonly string snName;

        public SocialBaseResponseDto(CommandType.EClientCommand type, Variant json) : base(type) {
            snName = json["net"];
        }
    }
}
