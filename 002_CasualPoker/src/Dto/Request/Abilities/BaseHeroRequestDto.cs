/*
 * Base for requests aimed at a hero: the command type plus the hero id, which becomes a JSON
 * field.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Abilities
{
    public class BaseHeroRequestDto : BaseRequestDto
    {
        public readonly int idHero;

        public BaseHeroRequestDto(EServerCommand commandType, int idHero)
            : base(commandType)
        {
            this.idHero = idHero;
        }
    }
}
