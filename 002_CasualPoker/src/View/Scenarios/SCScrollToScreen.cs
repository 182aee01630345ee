using CasualPoker.Logic.Base;
using CasualPoker.View.GameScroll;

namespace CasualPoker.View.Scenarios
{
	/// <summary>
	/// Moves the main menu scroller to a named screen, either animated or immediately.
	/// </summary>
	public class SCScrollToScreen : ScenarioCommand
	{
		private const string TAG = "MainMenuScroll";

		private readonly string _screenName;

		private readonly bool _immediate; // Immediate scroll flag.

		private ScrollScreenController _scroll;

		/// <param name="screenName">Screen name to scroll</param>
		/// <param name="immediate">Move and end scroll without any moving animation</param>
		private SCScrollToScreen(string screenName, bool immediate)
		{
			_screenName = screenName;
			_immediate = immediate;
		}

		public static SCScrollToScreen ScrollToBank()
		{
			return new SCScrollToScreen("Bank", false);
		}

		protected override void StartInternal()
		{
			_scroll = GameObjectUtils.GetObjectWithTag<ScrollScreenController>(TAG);
			// Subscribe before scrolling, so a move that completes during the call is not missed.
			if(!_immediate)
			{
				_scroll.SpringMoveComplete += OnScrollComplete;
			}
			var success = _scroll.ScrollToScreen(_screenName, _immediate);
			if(!success)
			{
				// An unknown screen name or a rejected scroll aborts the whole scenario.
				FatalError();
				return;
			}

			// No spring move happens in immediate mode, so the command must finish itself.
			if(_immediate) // Nothing to wait here. Main Menu already set immediately. End command and progress with further command enqueue.
			{
				Finish();
			}
		}

		/// <summary>
		/// Unsubscribes so the scroller holds no reference to a dropped command.
		/// </summary>
		protected override void ClearAll()
		{
			if(_scroll != null)
			{
				_scroll.SpringMoveComplete -= OnScrollComplete;
				_scroll = null;
			}
		}

		private void OnScrollComplete()
		{
			Finish();
		}
	}
}
