/*
 * Hero request that also carries an ability id, for commands that act on one ability of one hero.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Abilities
{
    public class BaseAbilityRequestDto : BaseHeroRequestDto
    {
        public readonly string idAbility;

        public BaseAbilityRequestDto(EServerCommand commandType, int idHero, string idAbility)
            : base(commandType, idHero)
        {
            this.idAbility = idAbility;
        }
    }
}
