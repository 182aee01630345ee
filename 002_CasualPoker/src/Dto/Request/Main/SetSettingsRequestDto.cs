/*
 * Builds a SetSettings command request; only lang is set by the constructor, and email starts
 * empty.
 */
namespace CasualPoker.Dto.Request.Main
{
	public class SetSettingsRequestDto : BaseRequestDto
	{
		public string lang;
		public int notify;
		public string email = string.Empty;

		public SetSettingsRequestDto(string lang)
			: base(Model.CommandType.EServerCommand.SetSettings)
		{
			this.lang = lang;
		}
	}
}
