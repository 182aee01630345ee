/*
 * Requests the profile of the user with the given id.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Main
{
    public class GetUserProfileByIdRequestDto : BaseRequestDto
    {
        public int id;

        public GetUserProfileByIdRequestDto(int id): base(EServerCommand.GetUserProfileById)
        {
            this.id = id;
        }
    }
}
