using System.Collections.Generic;
using CasualPoker.Model;
using CasualPoker.Model.Ability;
using TinyJSON;

namespace CasualPoker.Dto.Response.Utils
{
    /// <summary>
    /// Reads the hero catalogue: a list of {"id", "title", "featureClass", "passiveDesc",
    /// "abilities": [...]}, each ability {"id", "title", "desc", "hint", "rarity", "applyType",
    /// "usePrice", "buyPrice", "isVisible"}. An ability is visible unless "isVisible" says
    /// otherwise.
    /// </summary>
    public static class HeroesParseUtil
    {
        /// <summary>
        /// A missing list gives an empty one.
        /// </summary>
        public static List<Hero> ParseHeroes(Variant json)
        {
            var result = new List<Hero>();
            var list = json as ProxyArray;
            if (list == null)
            {
                return result;
            }
            foreach (var heroJson in list)
            {
                result.Add(ParseHero(heroJson as ProxyObject));
            }
            return result;
        }

        private static Hero ParseHero(ProxyObject json)
        {
            return new Hero(
                json["id"].AsInt(),
                json.GetValueSave<string>("title"),
                json.GetValueSave<string>("featureClass"),
                ParseAbilities(json.GetSave("abilities") as ProxyArray),
                json.GetValueSave<string>("passiveDesc"));
        }

        /// <summary>
        /// Keyed by ability id in the server's order; a repeated id keeps the last entry.
        /// </summary>
        private static Dictionary<string, AbilityData> ParseAbilities(ProxyArray json)
        {
            var result = new Dictionary<string, AbilityData>();
            if (json == null)
            {
                return result;
            }
            foreach (var abilityJson in json)
            {
                var ability = ParseAbility(abilityJson as ProxyObject);
                result[ability.id] = ability;
            }
            return result;
        }

        private static AbilityData ParseAbility(ProxyObject json)
        {
            bool isVisible = !json.Contains("isVisible") || json.GetValueSave<bool>("isVisible");
            return new AbilityData(
                (string)json["id"],
                json.GetValueSave<string>("title"),
                json.GetValueSave<string>("desc"),
                json.GetValueSave<string>("hint"),
                json.GetValueSave<ERarity>("rarity"),
                json.GetValueSave<AbilityData.EApplyType>("applyType"),
                BasicParseUtils.ParseUsePrice(json.GetSave("usePrice") as ProxyObject),
                (json.GetSave("buyPrice") as ProxyObject).ParseMoney(),
                isVisible);
        }
    }
}
