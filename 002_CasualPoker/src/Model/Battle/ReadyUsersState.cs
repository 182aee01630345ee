/*
 * Immutable pair of flags telling whether the user and the rival are each ready.
 */
namespace CasualPoker.Model.Battle
{
	public class ReadyUsersState
	{
		public readonly bool isUserReady;
		public readonly bool isRivalReady;

		public ReadyUsersState(bool isUserReady, bool isRivalReady)
		{
			this.isUserReady = isUserReady;
			this.isRivalReady = isRivalReady;
		}
	}
}
