/*
 * Tracks the callbacks of one open or close animation. Subclasses start the visual effect and call
 * OnAnimationComplete when it ends. A progress flag is true only while a non-null callback is
 * waiting, so Show(null) reports no show in progress.
 */
using System;
using NorleTia.WinSystem;

namespace CasualPoker.View.Windows
{
	public class BaseOpenCloseAnimation : IOpenCloseAnimation
	{
		private Action _onShowCallback;
		private Action _onCloseCallback;

		public virtual bool isShowInProgress { get { return _onShowCallback != null; } }
		public virtual bool isCloseInProgress { get { return _onCloseCallback != null; } }

		public virtual void ResetToCloseState()
		{
			ClearAllCallback();
		}

		public virtual void Show(Action callback)
		{
			SetShowCallback(callback);
		}

		public virtual void Close(Action callback)
		{
			SetCloseCallback(callback);
		}

		public void OnAnimationComplete()
		{
			// Show's callback is checked first. Close clears it, so after Show followed by Close
			// only the close callback runs.
			if (_onShowCallback != null)
				InvokeCallback(_onShowCallback);
			else if (_onCloseCallback != null)
				InvokeCallback(_onCloseCallback);
		}

		protected void SetShowCallback(Action callback)
		{
			_onShowCallback = callback;
		}

		protected void SetCloseCallback(Action callback)
		{
			_onShowCallback = null;
			_onCloseCallback = callback;
		}

		private void ClearAllCallback()
		{
			_onShowCallback = null;
			_onCloseCallback = null;
		}

		private void InvokeCallback(Action callback)
		{
			// Clears both first so the callback can start another Show or Close without its new
			// callback being wiped afterwards.
			ClearAllCallback();

			callback();
		}
	}
}
