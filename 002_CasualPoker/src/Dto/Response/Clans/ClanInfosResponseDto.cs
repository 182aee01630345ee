/*
 * Parses the "list" array into ClanInfo records; the caller supplies which command the response
 * answers.
 */
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Model.Clans;
using TinyJSON;

namespace CasualPoker.Dto.Response.Clans
{
	public class ClanInfosResponseDto : ResponseDto
	{
		public readonly ClanInfo[] infos;

		public ClanInfosResponseDto(Model.CommandType.EClientCommand type, Variant json) : base(type)
		{
			infos = ClanParseUtils.ParseInfos(json["list"] as ProxyArray);
		}
	}
}
