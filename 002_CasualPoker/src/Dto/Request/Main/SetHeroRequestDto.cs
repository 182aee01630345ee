/*
 * Selects a hero for a battle type, sent as idHero and gameType.
 */
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Dto.Request.Main
{
    public class SetHeroRequestDto : BaseRequestDto
    {
        public int idHero;
        public string gameType;

        public SetHeroRequestDto(int heroId,string battleType): base(EServerCommand.SetHero)
        {
            idHero = heroId;
            gameType = battleType;
        }
    }
}
