/*
 * Empty abstract BaseCommand subtype from which the UI commands derive.
 */
namespace CasualPoker.View.Command.UiCommands
{
	public abstract class BaseUiCommand : BaseCommand
	{
	}
}
