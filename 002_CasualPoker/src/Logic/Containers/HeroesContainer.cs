/*
 * Keeps the heroes from the server's all-heroes response in a list and finds a hero by id. The
 * base class sends GetAllHeroes and passes each response to StoreData.
 */
using System.Collections.Generic;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Heroes;
using CasualPoker.Model.Ability;
using static CasualPoker.Model.CommandType;

namespace CasualPoker.Logic.Containers
{
    /// <summary>
    /// Every hero of the game with its abilities. Empty until the server's list arrives.
    /// </summary>
    public class HeroesContainer : BaseDataContainer
    {
        private List<Hero> _heroes = new List<Hero>();

        /// <summary>
        /// Returns the stored list itself, so changes made through it are seen by GetHeroById and
        /// by every other caller.
        /// </summary>
        public IList<Hero> heroes
        {
            get { return _heroes; }
        }

        protected override EClientCommand command
        {
            get { return EClientCommand.AllHeroes; }
        }

        protected override EServerCommand requestCommand
        {
            get { return EServerCommand.GetAllHeroes; }
        }

        /// <summary>
        /// Null when no hero has this id.
        /// </summary>
        public Hero GetHeroById(int id)
        {
            foreach (var hero in _heroes)
            {
                if (hero.id == id)
                {
                    return hero;
                }
            }
            return null;
        }

        protected override bool StoreData(ResponseDto dto)
        {
            var heroesDto = dto as GetAllHeroesResponseDto;
            if (heroesDto == null)
            {
                return false;
            }
            // A new list replaces the old one rather than refilling it, so a reference taken from
            // heroes earlier keeps the previous heroes.
            _heroes = heroesDto.heroes ?? new List<Hero>();
            return true;
        }
    }
}
