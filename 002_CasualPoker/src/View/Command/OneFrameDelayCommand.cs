/*
 * Finishes when EventDispatcher runs its single call. Clear withdraws that call on both finish and
 * termination.
 */
namespace CasualPoker.View.Command
{
	public class OneFrameDelayCommand : BaseCommand
	{
		protected override void InternalExecute()
		{
			EventDispatcher.instance.AddSingleCall(OnFinish);
		}
		
		protected override void Clear()
		{
			EventDispatcher.instance.RemoveSingleCall(OnFinish);
		}
	}
}
