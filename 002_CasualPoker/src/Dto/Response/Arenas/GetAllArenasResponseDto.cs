/*
 * Turns the AllArenas response's list array into Arena models, reading id, title, buy-in money,
 * visibility and battle prize from each entry in list order.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model;
using CasualPoker.Model.Arenas;
using TinyJSON;

namespace CasualPoker.Dto.Response.Arenas
{
	public class GetAllArenasResponseDto : ResponseDto
	{
		public readonly Arena[] arenas;

		public GetAllArenasResponseDto(Variant data) : base(Model.CommandType.EClientCommand.AllArenas)
		{
			arenas = ParseArenas(data["list"] as ProxyArray);
		}

		private static Arena[] ParseArenas(ProxyArray jsonList)
		{
			var arenasQnt = jsonList.Count;
			var arenas = new Arena[arenasQnt];

			for (var i = 0; i < arenasQnt; i++)
			{
				var arena = jsonList[i];
				var id = CommonParseUtils.AsInt(arena["id"]);
				var title = (string) arena["title"];
				var buyIn = BasicParseUtils.ParseMoney(arena["buyIn"] as ProxyObject);
				var visibleValue = CommonParseUtils.AsInt(arena["isVisible"]);
				// Visibility only counts for pvp_rating arenas: any other type is forced hidden,
				// and only a value of exactly 1 makes an arena visible.
				if ((string) arena["type"] != "pvp_rating")
				{
					visibleValue = 0;
				}
				
				var visibility = visibleValue == 1;
				
				var battlePrize = BasicParseUtils.ParseMoney(arena["battlePrize"] as ProxyObject);
				
				arenas[i] = new Arena(id, title, buyIn, battlePrize, visibility);
			}

			return arenas;
		}
	}
}
