/*
 * Builds a SetTutorialStep command request holding one step string fixed at construction.
 */
namespace CasualPoker.Dto.Request.Main
{
	public class SetTutorialStepRequestDto : BaseRequestDto
	{
		public readonly string step;

		public SetTutorialStepRequestDto(string step)
			: base(Model.CommandType.EServerCommand.SetTutorialStep)
		{
			this.step = step;
		}
	}
}
