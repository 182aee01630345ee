/*
 * Sets one user option as a string key and string value.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Main
{
    public class OptionSetRequestDto : BaseRequestDto
    {
        public readonly string key;
        public readonly string value;

        public OptionSetRequestDto(string key, string value) : base(EServerCommand.UserOptionSet)
        {
            this.key = key;
            this.value = value;
        }
    }
}
