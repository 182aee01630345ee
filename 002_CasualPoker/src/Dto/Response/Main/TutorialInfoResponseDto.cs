/*
 * Carries the player's tutorial step as the raw string from the "step" field of the reply.
 */
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response.Main {
    public class TutorialInfoResponseDto : ResponseDto {
        public readonly string step;
        public TutorialInfoResponseDto(Variant jsonObject) : base(CommandType.EClientCommand.TutorialInfo) {
            step = jsonObject["step"];
        }
    }
}
