using System.Collections.Generic;

namespace CasualPoker.Dto.Request.Abilities.Confirm
{
    /// <summary>
    /// Confirmation that sends only a min or max choice. The static AddMinMax is shared with
    /// SelectWithMinMaxRequestDto so both requests encode the choice the same way.
    /// </summary>
    public class ShowMinMaxRequestDto : BaseConfirmAbilityRequestDto
    {
        private const string MIN_STR = "min";

        private const string MAX_STR = "max";

        public ShowMinMaxRequestDto(string gameId, string abilityName, bool isMax)
            : base(gameId, abilityName)
        {
            AddMinMax(abilityParams, isMax);
        }

        /// <summary>
        /// Writes "max" when isMax is true and "min" otherwise, under "type". It overwrites any
        /// earlier "type" value.
        /// </summary>
        public static void AddMinMax(Dictionary<string, object> abilityParams, bool isMax)
        {
            abilityParams["type"] = isMax ? MAX_STR : MIN_STR;
        }
    }
}
