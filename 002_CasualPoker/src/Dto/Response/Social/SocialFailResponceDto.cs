/*
 * Signals a social failure reply; it carries nothing beyond the base network name.
 */
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response.Social {
    public class SocialFailResponceDto : SocialBaseResponseDto {
        public SocialFailResponceDto(Variant json) : base(CommandType.EClientCommand.ClientSocialFail, json) { }
    }
}
