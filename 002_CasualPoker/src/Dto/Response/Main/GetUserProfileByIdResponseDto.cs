/*
 * Carries the profile screen data for a user requested by id, built entirely by the shared
 * ParseProfileScreenData extension on the raw reply.
 */
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response.Main {
    public class GetUserProfileByIdResponseDto : ResponseDto {
        public ProfileScreenData screenData { get; private set; }
        public GetUserProfileByIdResponseDto(Variant data) : base(CommandType.EClientCommand.UserProfileById) {
            screenData = data.ParseProfileScreenData();
        }
    }
}
