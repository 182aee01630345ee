/*
 * Reports the player's answer to the rate-us prompt as an ERateUsResult value.
 */
using static CasualPoker.Model.CommandType;
using CasualPoker.Model;

namespace CasualPoker.Dto.Request.Main
{
    public class SetRateUsRequestDto : BaseRequestDto
    {
        public readonly ERateUsResult action;

        public SetRateUsRequestDto(ERateUsResult action) : base(EServerCommand.UserSetRateUs)
        {
            this.action = action;
        }
    }
}
