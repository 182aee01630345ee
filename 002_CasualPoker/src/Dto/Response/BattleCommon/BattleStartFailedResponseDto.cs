/*
 * Holds the status string the server sends when a battle fails to start.
 */
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response.BattleCommon
{
	public class BattleStartFailedResponseDto : ResponseDto
	{
		public string status;

		public BattleStartFailedResponseDto(Variant data) : base(CommandType.EClientCommand.GameStartError)
		{
			this.status = data["status"];
		}
	}
}
