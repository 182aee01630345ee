/*
 * Shows a bad-connection marker while the ping controller reports a Warning state, except when the
 * error window is the active window. It re-checks on every connection-state change and whenever
 * the window-background base calls UpdateVisibility with a new active window. It must be
 * initialized through Init(IPingController), because the parameterless Init throws.
 */
using UnityEngine;
using NorleTia.WinSystem;
using System;
using CasualPoker.View.Windows;
using CasualPoker.Logic.Controllers.Ping;

namespace CasualPoker.View.Permanent
{
	public class ConnectionIndicator : BaseWindowBackground
	{
		public GameObject badConnectionView;

		private IPingController _pingController;
		
		public void Init(IPingController pingController)
		{
			_pingController = pingController;
			_pingController.OnConnectionStateChanged += ConnectionStateChangedHandler;
			// base.Init is a non-virtual call to the base class, so it does not reach the throwing
			// override below.
			base.Init();
		}

		public override void Init()
		{
			throw new NotSupportedException("[ConnectionIndicator] use Init(IPingController) method");
		}

		/// <summary>
		/// Reapplies the current connection state, e.g. after a restart. It does nothing before
		/// Init.
		/// </summary>
		public void Restart()
		{
			if (_pingController != null)
			{
				ConnectionStateChangedHandler(_pingController.connectionState);
			}
		}

		protected override void UpdateVisibility(BaseWindow activeWindow)
		{
			// The active-window argument is not used; the check reads the current window itself.
			UpdateVisibility();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			if (_pingController != null)
			{
				_pingController.OnConnectionStateChanged -= ConnectionStateChangedHandler;
				_pingController = null;
			}
		}

		private void ConnectionStateChangedHandler(EConnectionState newState)
		{
			UpdateVisibility();
		}
		
		private void UpdateVisibility() 
		{
			// Before Init there is no state to show, so visibility is left unchanged.
			if (_pingController == null) return;
			
			bool isErrorWindow = PokerWindowType.IsCurrentActiveWindow(EWindowType.ErrorWindow);
			badConnectionView.SetActive(!isErrorWindow && _pingController.connectionState == EConnectionState.Warning);
		}
	}
}
