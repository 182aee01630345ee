/*
 * Routes Escape key presses to a priority-ordered chain of back-button handlers. The constructor
 * registers a window handler at priority 2 and a quit-confirmation handler at priority 0, and
 * scenes can add their own handlers between them at priority 1. On each EventDispatcher update,
 * unless the activity lock is held, the chain is walked from the highest priority down and stops
 * at the first handler that reports Handled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CasualPoker.View.Windows;
using NorleTia.WinSystem;
namespace View.Permanent.BackButton
{
	public class BackButtonController
	{	
		/// <summary>
		/// Pairs a handler with its priority so the list can be sorted by priority.
		/// </summary>
		private struct HandlerPriority
		{
			public int priority;
			
			public IBackButtonHandler handler;
		}
		
		private const int WINDOWS_PRIORITY = 2;
		
		private const int SCENE_CUSTOM_PRIORITY = 1;
		
		private const int QUIT_PRIORITY = 0;

		private List<HandlerPriority> _handlers;

		private MultipleLock _activityLocker;
		
		public BackButtonController()
		{
			_handlers = new List<BackButtonController.HandlerPriority>();
			AddHandler(new WindowsBackButtonHandler(), WINDOWS_PRIORITY);
			AddHandler(new BackButtonQuitHandler(), QUIT_PRIORITY);
			// OnUpdate is driven by the EventDispatcher singleton, and the subscription is made
			// once here.
			SingletonBehaviour<EventDispatcher>.instance.OnUpdate += OnUpdate;
			_activityLocker = new MultipleLock();
		}
		
		public MultipleLock activityLocker
		{
			get { return _activityLocker; }
		}

		private void OnUpdate()
		{
			// While the lock reports isLocked, Escape presses are ignored entirely.
			if (_activityLocker.isLocked) return;
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				for (int i = 0; i < _handlers.Count; i++)
				{
					EBackButtonResult result = _handlers[i].handler.Handle();
					if (result == EBackButtonResult.Handled)
					{
						return;
					}
				}
			}
		}
		
		/// <summary>
		/// Custom scene handlers run after open windows get a chance, but before the quit prompt.
		/// </summary>
		public void AddCustomSceneHandler(IBackButtonHandler h)
		{
			AddHandler(h, SCENE_CUSTOM_PRIORITY);
		}
		
		/// <summary>
		/// Removes the first entry holding this exact handler reference, whatever its priority, and
		/// throws if none is found.
		/// </summary>
		public void RemoveCustomSceneHandler(IBackButtonHandler h)
		{
			for (int i = 0; i < _handlers.Count; i++)
			{
				if (_handlers[i].handler == h)
				{
					_handlers.RemoveAt(i);
					return;
				}
			}

			throw new Exception("[BackButtonController] can't find handler: " + h);
		}
		
		private void AddHandler(IBackButtonHandler h, int priority)
		{
			HandlerPriority hp = new HandlerPriority();
			hp.priority = priority;
			hp.handler = h;
			_handlers.Add(hp);
			// Re-sorts on every add so index 0 is always the highest priority. List.Sort is
			// unstable, so equal-priority scene handlers keep no guaranteed order.
			_handlers.Sort(SortHandlers);
		}

		private static int SortHandlers(HandlerPriority one, HandlerPriority two)
		{
			// The arguments are compared in reverse to sort in descending order, e.g. priorities
			// 0, 2, 1 become 2, 1, 0.
			return two.priority.CompareTo(one.priority);
		}
	}
}
