/*
 * Read access to game data: settings, heroes, arenas and leagues. Arenas, heroes and capsule types
 * are looked up by int id, and abilities by hero id plus name or by name alone.
 */
using System.Collections.Generic;
using CasualPoker.Model;
using CasualPoker.Model.Ability;
using CasualPoker.Model.Arenas;
using CasualPoker.Model.Capsules;
using CasualPoker.Model.Leagues;

namespace CasualPoker.Logic.Controllers
{
    public interface IGameDataController
    {

        SettingsData settings { get; }

        IList<Hero> allHeroes { get; }
        Arena[] allArenas { get; }
        League[] leagues { get; }

        Arena GetArenaById(int id);
        Hero GetHeroById(int id);
        AbilityData GetAbilityData(int heroId, string abilityName);
        AbilityData GetAbilityDataByName(string abilityName);
        CapsuleType GetCapsuleById(int id);
    }
}
