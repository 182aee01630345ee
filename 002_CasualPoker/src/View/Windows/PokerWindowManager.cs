/*
 * Keeps window GameObjects parented by visibility. Whenever WinManager reports a window opened or
 * closed, the active window goes under mainWinParent and every other showing window moves under a
 * "not active" parent found by tag. Windows that stopped showing move back to the main parent. Two
 * lists record which windows were moved, and they swap roles on every pass so the previous pass's
 * set can be compared and returned. The component also destroys the GameObject of any window the
 * manager unregisters, and raises OnErrorWindowOpened when an error window opens. It returns all
 * moved windows before a scene unload or a restart.
 */
using System;
using System.Collections.Generic;
using NorleTia;
using NorleTia.WinSystem;
using CasualPoker.View.GameLoading;
using UnityEngine;

namespace CasualPoker.View.Windows
{
	//------------------------------------------------------------------------
	public class PokerWindowManager : MonoBehaviour
	{
		public WindowRegistrator permanentWindowsRegistrator;
		public GameObject mainWinParent;
		/// <summary>
		/// Used only when no object carries notActiveWindowParentTag, with a warning logged each
		/// time.
		/// </summary>
		public GameObject fallbackNotActiveParent;
		public string notActiveWindowParentTag;

		Transform _mainWinParentTrans;

		/// <summary>
		/// Windows the latest pass placed under the not-active parent. Between passes the other
		/// list is always empty.
		/// </summary>
		List<PokerBaseWindow> _inNotActiveParentWindows;
		/// <summary>
		/// Scratch list: during a pass it holds the previous pass's set, is trimmed to windows no
		/// longer showing, and is cleared at the end.
		/// </summary>
		List<PokerBaseWindow> _oldInNotActiveParentWindows;
		
		public event Action OnErrorWindowOpened;
		
		public void Restart()
		{
			// Moved windows are returned to the main parent before the manager restarts, so none
			// is left under the not-active parent.
			FlushAllNotInMain();
			WinManager.instance.Restart();
		}
		
		//------------------------------------------------------------------------
		void Awake()
		{
			_inNotActiveParentWindows = new List<PokerBaseWindow>();
			_oldInNotActiveParentWindows = new List<PokerBaseWindow>();

			_mainWinParentTrans = mainWinParent.transform;
			
			// The same three handlers and the scene-unload handler are removed in OnDestroy.
			WinManager.instance.OnWindowUnregistered += WindowUnregisteredHandler;
			WinManager.instance.OnWindowOpened += WindowOpenedHandler;
			WinManager.instance.OnWindowClosed += WindowClosedHandler;
			permanentWindowsRegistrator.gameObject.SetActive( true );
			GameLoader.OnBeforeSceneUnload += OnBeforeSceneUnload;
		}

		//------------------------------------------------------------------------
		void OnDestroy()
		{
			GameLoader.OnBeforeSceneUnload -= OnBeforeSceneUnload;
			WinManager.instance.OnWindowUnregistered -= WindowUnregisteredHandler;
			WinManager.instance.OnWindowOpened -= WindowOpenedHandler;
			WinManager.instance.OnWindowClosed -= WindowClosedHandler;
		}

		//------------------------------------------------------------------------
		void FlushAllNotInMain()
		{
			// Swapping puts every moved window into the old list, and ReturnOldWindowsToMain
			// reparents and clears it, so afterwards both lists are empty.
			SwapNotActiveLists();
			ReturnOldWindowsToMain();
		}

		//------------------------------------------------------------------------
		void OnBeforeSceneUnload()
		{
			FlushAllNotInMain();
		}

		//------------------------------------------------------------------------
		void WindowUnregisteredHandler(WindowType winType, BaseWindowToRegister window)
		{
			DestroyWindow(window.GetWindowInstance());
		}

		//------------------------------------------------------------------------
		void DestroyWindow(BaseWindow w)
		{
			var pw = w as PokerBaseWindow;

			if(pw == null || pw.cachedGO == null) {
				Debug.LogWarning( "[PokerWindowManager] window is already destroyed: " + pw.windowType.nameId );
				return;
			}
			
			// Destroying the window's cached GameObject removes its whole hierarchy.
			UnityEngine.Object.Destroy( pw.cachedGO );
		}

		//------------------------------------------------------------------------
		void WindowOpenedHandler(WindowType winType)
		{
			// Convert casts the type's priority back to the enum, because PokerWindowType stores
			// the enum value as priority.
			EWindowType et = PokerWindowType.Convert( winType );
			if(et == EWindowType.ErrorWindow) {
				OnErrorWindowOpened.Fire();
			}

			UpdateWindowsParents();
		}

		//------------------------------------------------------------------------
		void WindowClosedHandler(WindowType winType)
		{
			UpdateWindowsParents();
		}

		//------------------------------------------------------------------------
		void UpdateWindowsParents()
		{
			// Read once before the loop. Among showing windows, only this one may stay in the main
			// parent.
			BaseWindow activeWindow = WinManager.instance.GetActiveWindow();

			SwapNotActiveLists();

			// Removing each still-showing window from the old list leaves only windows that
			// closed. Example: A active and B showing puts B in the list. B then closes, so the
			// next pass sees only A, and B is left in the old list and returned to main.
			foreach(var w in WinManager.instance.allShowingWindows) {
				_oldInNotActiveParentWindows.Remove( w as PokerBaseWindow );
				CheckParent(w, w == activeWindow);
			}

			ReturnOldWindowsToMain();
		}

		//------------------------------------------------------------------------
		void ReturnOldWindowsToMain()
		{
			foreach(var w in _oldInNotActiveParentWindows) {
				CheckParent(w, true);
			}

			_oldInNotActiveParentWindows.Clear();
		}

		//------------------------------------------------------------------------
		void CheckParent(BaseWindow w, bool shouldBeInMainParent)
		{
			var window = w as PokerBaseWindow;
			// The current location is compared first, so SetParent runs only when the window is in
			// the wrong place. The window is still recorded below even if it did not move.
			var isInMain = IsInMainParent( window );
			if(isInMain != shouldBeInMainParent) {
				// The tagged parent is looked up on every move, so it follows whatever object
				// carries the tag at that moment.
				var parent = shouldBeInMainParent ? mainWinParent : GetNotActiveWindowParent();
				SetParent(window, parent);
			}
			if(!shouldBeInMainParent) {
				_inNotActiveParentWindows.Add(window);
			}
		}

		//------------------------------------------------------------------------
		void SetParent(PokerBaseWindow window, GameObject parent)
		{
			GameObjectUtils.AddTo(window.cachedTrans, parent, false);
			// Tells NGUI the parent changed so widgets under the window re-find their panel.
			NGUITools.MarkParentAsChanged( window.cachedGO );
		}

		//------------------------------------------------------------------------
		bool IsInMainParent(PokerBaseWindow window)
		{
			// IsChildOf is true for any depth of descendant, so a window nested deeper under the
			// main parent still counts as in main.
			return window.cachedTrans.IsChildOf( _mainWinParentTrans );
		}

		//------------------------------------------------------------------------
		GameObject GetNotActiveWindowParent()
		{
			var fws = GameObject.FindGameObjectWithTag( notActiveWindowParentTag );
			if(fws == null) {
				fws = fallbackNotActiveParent;
				Debug.LogWarningFormat("[PokerWindowManager] can't find not active window parent by tag: {0}", notActiveWindowParentTag);

			}
			return fws;
		}

		//------------------------------------------------------------------------
		void SwapNotActiveLists()
		{
			// Swapping references reuses both lists, so no list is allocated per pass.
			var temp = _oldInNotActiveParentWindows;
			_oldInNotActiveParentWindows = _inNotActiveParentWindows;
			_inNotActiveParentWindows    = temp;
		}
		
	}
	
}
