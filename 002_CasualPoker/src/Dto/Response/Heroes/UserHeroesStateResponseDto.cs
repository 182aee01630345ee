/*
 * Response for the UserHeroesInfo command: it turns the "list" array into UserHeroData entries,
 * one per element, in the same order.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Ability;
using static CasualPoker.Model.CommandType;
using TinyJSON;

namespace CasualPoker.Dto.Response.Heroes
{
  public class UserHeroesStateResponseDto : ResponseDto
  {
    public readonly UserHeroData[] heroesData;

    public UserHeroesStateResponseDto(Variant data) : base(EClientCommand.UserHeroesInfo)
    {
      heroesData = ParseHeroes(data["list"] as ProxyArray);
    }

    private static UserHeroData[] ParseHeroes(ProxyArray jsonData)
    {
      // The output has the same length as the JSON array, so index i in heroesData matches element
      // i in the source.
      UserHeroData[] heroesData = new UserHeroData[jsonData.Count];
      for (int i = 0; i < heroesData.Length; i += 1)
      {
        Variant heroData = jsonData[i];
        // Arguments in order: hero id, the isGetExpNextBattle flag converted implicitly, then the
        // heroHand and openedCards arrays converted to string arrays.
        heroesData[i] = new UserHeroData(
            heroData["heroId"].AsInt(),
            heroData["isGetExpNextBattle"],
            (heroData["heroHand"] as ProxyArray).ToArr<string>(),
            (heroData["openedCards"] as ProxyArray).ToArr<string>()
          );
      }
      return heroesData;
    }
  }
}
