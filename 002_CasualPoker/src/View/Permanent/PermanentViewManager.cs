/*
 * Singleton root of the permanent UI, holding the windows, connection indicator, blackout and
 * blur, loading view, fade, hints, icon atlases, tutorial controller and audio. Init must run
 * once, with the ping controller, before anything else. It initializes each part, then builds the
 * load controller from the fade and load view and creates the back-button controller. Restart
 * resets the windows, the connection indicator, loading and hints. Other code reaches the shared
 * parts through the read-only properties.
 */
using CasualPoker.View.Windows;
using UnityEngine;
using NorleTia.Loading;
using NorleTia.WinSystem;
using CasualPoker.View.Loading;
using CasualPoker.View.Permanent.Hint;
using CasualPoker.View.UIIcons;
using CasualPoker.View.GameLoading;
using View.Permanent.BackButton;
using CasualPoker.Logic.Tutor;
using System.Collections.Generic;
using CasualPoker.Logic.Controllers.Ping;
using CasualPoker.Audio;

namespace CasualPoker.View.Permanent
{
	public class PermanentViewManager : ResourceSingletonBehaviour<PermanentViewManager>, IRestartListener
	{		
		[SerializeField]
		protected PokerWindowManager _windowManager = null;

		[SerializeField]
		protected ConnectionIndicator _connectionIndicator = null;
		
		[SerializeField]
		protected WindowBlackout _windowBlackout = null;
		
		[SerializeField]
		protected WindowBackBlur _windowBackBlur = null;

		[SerializeField]
		protected LoadView _loadView = null;

		[SerializeField]
		protected FadeAnimation _fadeAnimation = null;

		[SerializeField]
		protected HintManager _hintManager = null;

		[SerializeField]
		protected OverBlackoutPanel _overBlackoutPanel = null;
		
		[SerializeField]
		protected UIIconAtlases _iconAtlases = null;

		[SerializeField]
		protected TutorController _tutorController = null;
		
		[SerializeField]
		protected AudioContainer _audioContainer = null;

		[SerializeField]
		protected Transform[] _tutorHighlightedObjects = null;

		private LoadController _loadController;

		private BackButtonController _backButtonController;

		public Transform[] tutorHighlightedObjects
		{
			get { return _tutorHighlightedObjects; }
		}

		public TutorController tutorController
		{
			get { return _tutorController; }
		}

		public PokerWindowManager pokerWinManager
		{
			get { return _windowManager; }
		}

		public Transform overWindowBlackoutParent
		{
			// Parent that OverBlackoutView uses to lift objects above the window blackout.
			get { return _overBlackoutPanel.overParent; }
		}

		public HintManager hintManager
		{
			get { return _hintManager; }
		}

		public AudioContainer audioContainer
		{
			get { return _audioContainer; }
		}
		
		public BackButtonController backButtonController
		{
			get { return _backButtonController; }
		}
		
		public void Restart()
		{
			_windowManager.Restart();
			_connectionIndicator.Restart();
			// Needs Init to have run, since the load controller is created there.
			_loadController.Reset();
			_hintManager.ResetAll();
		}
		
		public void Init(IPingController pingController)
		{	
			_connectionIndicator.Init(pingController);
			_windowBlackout.Init();
			_windowBackBlur.Init();
			_overBlackoutPanel.Init();
			
			_loadView.Init();
			_fadeAnimation.Init();

			_hintManager.Init();

			// Built only after the fade animation and load view are initialized, because it is
			// made from them.
			_loadController = new LoadController(_fadeAnimation, _loadView);
			// Created last. Its constructor subscribes to EventDispatcher updates and starts
			// handling Escape.
			_backButtonController = new BackButtonController();
		}

		public void StartLoading(ILoader loader)
		{
			_loadController.StartLoading(loader);
		}
		
		/// <summary>
		/// Yields lazily, so the atlases are read only when the result is enumerated, and again on
		/// each enumeration.
		/// </summary>
		public IEnumerable<IUIIconBinder> GetIconBinders()
		{
			foreach (IUIIconBinder b in _iconAtlases.GetBinders())
			{
				yield return b;
			}
		}
	}
}
