/*
 * Base for clan tab views that hold at most one wait window. A second ShowWaitWindow is logged and
 * ignored. ClearState, which also runs on destroy, closes the window.
 */
using System;
using CasualPoker.View.Windows;
using UnityEngine;

namespace CasualPoker.View.Clans.Tabs
{
	public class ClanTabView : MonoBehaviour
	{
		private Action _waitCallback;
		
		protected bool hasWaitWindow {  get { return _waitCallback != null; } }
		
		public virtual void ClearState()
		{
			ClearWaitCallback();
		}
		
		protected virtual void OnDestroy()
		{
			ClearState();
		}
		
		protected void ShowWaitWindow()
		{
			if (_waitCallback != null)
			{
				Debug.LogError("[ClanOptionView] already has wait callback");
				return;
			}
			
			_waitCallback = WaitWindow.Show();
		}
		
		protected void ClearWaitCallback()
		{
			if (_waitCallback != null)
			{
				_waitCallback.Invoke();
				_waitCallback = null;
			}
		}
	}
}
