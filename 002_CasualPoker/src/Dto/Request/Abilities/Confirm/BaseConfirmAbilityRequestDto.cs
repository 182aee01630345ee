/*
 * Base for every ability confirmation request. Each one is sent as GameConfirmAbility with the
 * game id and ability name, and each subclass puts its own choices into abilityParams.
 */
using System.Collections.Generic;
using static CasualPoker.Model.CommandType;
using CasualPoker.Dto.Request.GameActions;

namespace CasualPoker.Dto.Request.Abilities.Confirm
{
    public abstract class BaseConfirmAbilityRequestDto : BaseGameRequestDto
    {
        public readonly string ability;
        /// <summary>
        /// The reference is readonly but the dictionary is not. Subclass constructors fill it after
        /// this base constructor has created it.
        /// </summary>
        public readonly  Dictionary<string, object> abilityParams;

        protected BaseConfirmAbilityRequestDto(string gameId, string abilityName) : base(EServerCommand.GameConfirmAbility, gameId)
        {
            this.abilityParams = new Dictionary<string, object>();
            this.ability = abilityName;
        }
    }
}
