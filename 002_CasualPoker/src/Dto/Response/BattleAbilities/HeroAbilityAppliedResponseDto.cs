/*
 * Reads the name of an applied hero ability as the string form of the "ability" field, on top of
 * what the base applied-ability response parses.
 */
using CasualPoker.Dto.Response.BattleCommon;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleAbilities
{
    public class HeroAbilityAppliedResponseDto : BaseAbilityAppliedResponseDto
    {
        public readonly string abilityName;

        public HeroAbilityAppliedResponseDto(Variant jsonData) : base(CommandType.EClientCommand.GameHeroAbilityApplied, jsonData)
        {
            this.abilityName = jsonData["ability"].ToString();
        }
    }
}
