using System;

namespace CasualPoker.View.SceneViews.Base
{
	/// <summary>
	/// Source of the notification count shown in a circle on a button. While blocked (its screen
	/// is open) the count does not grow.
	/// </summary>
	public interface INotifProvider
	{
		event Action OnCountChanged;

		int notifCount { get; }

		bool urgent { get; }

		void TryMarkAsViewed();

		void Block();

		void Unblock();
	}
}
