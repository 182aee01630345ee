/*
 * Logs in with a token under UserLoginByToken.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Main
{
    public class LoginRequestDto : BaseRequestDto
    {
        public string token;

        public LoginRequestDto(string token) : base(EServerCommand.UserLoginByToken)
        {
            this.token = token;
        }
    }
}
