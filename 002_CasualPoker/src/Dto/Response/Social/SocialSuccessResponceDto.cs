/*
 * Social success reply that also carries a token, assigned only when the token entry is non-null
 * and otherwise left null.
 */
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response.Social {
    public class SocialSuccessResponceDto : SocialBaseResponseDto {
        public readonly string token;

        public SocialSuccessResponceDto(Variant json) : base(CommandType.EClientCommand.ClientSocialSuccess, json) {
            if (json["token"] != null) {
                token = json["token"];    
            }
        }
    }
}
