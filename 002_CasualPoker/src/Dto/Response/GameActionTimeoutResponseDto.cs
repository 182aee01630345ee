/*
 * Signals an action timeout; the message body is not read.
 */
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response
{
	public class GameActionTimeoutResponseDto : ResponseDto
	{
		public GameActionTimeoutResponseDto(Variant json) : base(CommandType.EClientCommand.GameActionTimeout)
		{
		}
	}
}
