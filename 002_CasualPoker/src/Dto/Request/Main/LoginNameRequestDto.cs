/*
 * Sends a login name under one of two commands. UserCreate sends the name and language. UpdateName
 * sends the name with an empty language string.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Main
{
    public class LoginNameRequestDto : BaseRequestDto
    {
        public readonly string login;
        public readonly string lang;

        private LoginNameRequestDto(EServerCommand type, string login, string lang) : base(type)
        {
            this.login = login;
            this.lang = lang;
        }

        public static LoginNameRequestDto UserCreate(string name, string lang)
        {
            return new LoginNameRequestDto(EServerCommand.UserCreate, name, lang);
        }

        public static LoginNameRequestDto UpdateName(string name)
        {
            return new LoginNameRequestDto(EServerCommand.UserUpdateName, name, string.Empty);
        }
    }
}
