/*
 * Response for the AllHeroes command: the "list" value goes to HeroesParseUtil.ParseHeroes, and
 * the resulting list can only be replaced from inside this class.
 */
using System.Collections.Generic;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Ability;
using static CasualPoker.Model.CommandType;
using TinyJSON;

namespace CasualPoker.Dto.Response.Heroes
{
  public class GetAllHeroesResponseDto : ResponseDto
  {
    public List<Hero> heroes { get; private set; }

    public GetAllHeroesResponseDto(Variant data)
      : base(EClientCommand.AllHeroes)
    {
      this.heroes = HeroesParseUtil.ParseHeroes(data["list"]);
    }
  }
}
