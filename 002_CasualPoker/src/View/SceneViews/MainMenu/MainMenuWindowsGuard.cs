/*
 * Blocks the auto-shown window types whenever the selected bottom panel button is anything other
 * than Pvp, and unblocks them on Pvp. The state is checked on construction and on each selection
 * change. Block or unblock calls are made only when the locked state flips. Dispose detaches the
 * handlers and lifts an active block.
 */
using System;
using CasualPoker.View.GameScroll;
using NorleTia.WinSystem;

namespace CasualPoker.View.SceneViews.MainMenu
{
	public class MainMenuWindowsGuard : IDisposable
	{
		private const string NONBLOCKING_SCREEN = "Pvp";

		private readonly BottomPanelButtonController _buttonController;

		private readonly WindowType[] _blockingTypes;

		private bool _areWindowsLocked;

		public MainMenuWindowsGuard(BottomPanelButtonController bc)
		{
			_buttonController = bc;
			_buttonController.OnSelectedButtonChanged += OnSelectedButtonChanged;
			Singleton<WinManager>.instance.OnRestart += WinManagerOnRestart;
			// Window names from the auto-shown list are mapped to window types once, keeping the
			// same order.
			_blockingTypes = new WindowType[CasualPoker.View.Windows.PokerWinUtils.AUTO_SHOWED_WINDOWS.Length];
			for (int i = 0; i < _blockingTypes.Length; i++)
			{
				_blockingTypes[i] = CasualPoker.View.Windows.PokerWindowType.Get(CasualPoker.View.Windows.PokerWinUtils.AUTO_SHOWED_WINDOWS[i]);
			}
			CheckBlocking();
		}

		public void Dispose()
		{
			Singleton<WinManager>.instance.OnRestart -= WinManagerOnRestart;
			_buttonController.OnSelectedButtonChanged -= OnSelectedButtonChanged;
			if (_areWindowsLocked)
			{
				UnblockWindows();
			}
		}

		private void WinManagerOnRestart()
		{
			// Only the flag is reset, so the next selection away from Pvp blocks again instead of
			// being skipped as unchanged.
			_areWindowsLocked = false;
		}

		private void OnSelectedButtonChanged(string screen)
		{
			CheckBlocking();
		}

		private void CheckBlocking()
		{
			// True means lock: selecting Bank, for example, locks, and selecting Pvp unlocks.
			bool flag = _buttonController.selectedButton != NONBLOCKING_SCREEN;
			if (flag != _areWindowsLocked)
			{
				_areWindowsLocked = flag;
				if (flag)
				{
					BlockWindows();
				}
				else
				{
					UnblockWindows();
				}
			}
		}

		private void BlockWindows()
		{
			WinManager winManager = Singleton<WinManager>.instance;
			for (int i = 0; i < _blockingTypes.Length; i++)
			{
				winManager.BlockWindowShowing(_blockingTypes[i]);
			}
		}

		private void UnblockWindows()
		{
			WinManager winManager = Singleton<WinManager>.instance;
			for (int i = 0; i < _blockingTypes.Length; i++)
			{
				winManager.UnblockWindowShowing(_blockingTypes[i]);
			}
		}
	}
}
