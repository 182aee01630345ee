/*
 * Sends the full list of ability ids for one hero under SaveAbilities. The array is stored as
 * given, without copying.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Abilities
{
    public class SaveAbilitiesRequestDto : BaseHeroRequestDto
    {
        public string[] abilities;

        public SaveAbilitiesRequestDto(int idHero, string[] listOfAbilities)
            : base(EServerCommand.SaveAbilities, idHero)
        {
            abilities = listOfAbilities;
        }
    }
}
