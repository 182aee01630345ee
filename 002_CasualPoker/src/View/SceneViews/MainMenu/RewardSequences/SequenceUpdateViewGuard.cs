/*
 * Holds back sequence view rebuilds after certain rewards. LockUntilWindowShowing sets the lock.
 * Whenever a window opens while locked, and the active window is a whole-screen PokerBaseWindow, a
 * 0.5 s timer starts. The timer clears the lock and raises UnlockedEvent. The constructor
 * subscribes to the window manager singleton, so Dispose is needed to unsubscribe.
 */
using System;
using NorleTia.WinSystem;
using CasualPoker.View.Windows;
using UnityEngine;

namespace CasualPoker.View.SceneViews.MainMenu.RewardSequences
{
	public class SequenceUpdateViewGuard : IDisposable
	{
		private const float AFTER_WINDOW_SHOW_DELAY = 0.5f;
		
		public event Action UnlockedEvent;
		
		public bool isLocked => _isLocked;
		
		private bool _isLocked;
		
		public SequenceUpdateViewGuard()
		{
			Singleton<WinManager>.instance.OnWindowOpened += OnWindowOpened;
		}

		/// <summary>
		/// If a whole-screen window is already active at lock time, the timer starts at once rather
		/// than waiting for the next open.
		/// </summary>
		public void LockUntilWindowShowing()
		{
			if (_isLocked)
			{
				return;
			}
			_isLocked = true;
			TryAddTimer();
		}
		public void ResetLock()
		{
			_isLocked = false;
			ClearTimer();
		}

		public void Dispose()
		{
			ClearTimer();
			Singleton<WinManager>.instance.OnWindowOpened -= OnWindowOpened;
		}
		
		private void OnWindowOpened(WindowType winType)
		{
			TryAddTimer();
		}
		
		private void ClearTimer()
		{
			Singleton<Timer>.instance.Remove(OnTimer);
		}
		
		private void OnTimer()
		{
			if (!_isLocked)
			{
				Debug.LogError("[SequenceUpdateViewGuard] already unlocked");
				return;
			}
			_isLocked = false;
			UnlockedEvent.Fire();
		}
		
		private void TryAddTimer()
		{
			if (!_isLocked)
			{
				return;
			}

			BaseWindow win = Singleton<WinManager>.instance.GetActiveWindow();
			PokerBaseWindow localWin = win as PokerBaseWindow;
			if (localWin != null
			    && localWin.isWholeScreenWindow)
			{
				// Removing first means each qualifying open restarts the delay instead of queuing
				// another callback.
				ClearTimer();
				Singleton<Timer>.instance.AddDelayCall(OnTimer, AFTER_WINDOW_SHOW_DELAY);
			}
		}
	}
}
