/*
 * Reads the BankNeed response's list array into the cards string array.
 */
using CasualPoker.Dto.Response.Utils;
using TinyJSON;

namespace CasualPoker.Dto.Response
{
	public class BankNeedResponseDto : ResponseDto
	{
		public readonly string[] cards;
		
		public BankNeedResponseDto(Variant data) : base(Model.CommandType.EClientCommand.BankNeed)
		{
			cards = CommonParseUtils.ToArr<string>(data["list"] as ProxyArray);
		}
	}
}
