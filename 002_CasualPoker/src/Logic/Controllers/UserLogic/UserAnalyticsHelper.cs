/*
 * Logs a one-time analytics event once the user's registerSince reaches 86400. An options flag set
 * to "1" keeps it from being sent again.
 */
namespace CasualPoker.Logic.Controllers.UserLogic
{
	using NorleTia.Analytics;
	using CasualPoker.Model;

	public static class UserAnalyticsHelper
	{
		public static void CheckEventSending(User u, Options op)
		{
			CheckNextDay(u, op);
		}

		private static void CheckNextDay(User u, Options op)
		{
			if (op.GetValue("UserAnalyticsHelper.CheckNextDay") == "1")
			{
				return;
			}

			const int targetTime = 86400; //seconds = 24 hours
			if (u.registerSince < targetTime)
				return;

			op.SetValue("UserAnalyticsHelper.CheckNextDay", "1");
			TrackGameEvent.LogTargetLevelReached();
		}
	}
}
