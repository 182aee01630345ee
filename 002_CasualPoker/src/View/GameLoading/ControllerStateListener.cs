/*
 * Base loader that turns the main controller's game state into progress; subclasses map each state
 * to a fraction. It completes once that fraction reaches 1, then unsubscribes and releases the
 * controller.
 */
using System;
using NorleTia.Loading;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.States;
using UnityEngine;

namespace CasualPoker.View.GameLoading
{
	public abstract class ControllerStateListener : ILoader
	{
		private MainController _controller;
		private float _progress;

		public ControllerStateListener(MainController mc)
		{
			_controller = mc;
		}

		public void Dispose()
		{
			if (_controller != null)
			{
				ClearController();
			}
		}

		public event Action<ILoader> OnLoaded;

		public void StartLoad()
		{
			_controller.OnGameStateChanged += StateChangedHandler;
			// Evaluates the current state at once, so a controller already in a final state
			// completes without waiting for an event.
			StateChangedHandler(_controller.gameState);
		}

		private void StateChangedHandler(EGameState state)
		{
			// Covers a handler call that arrives after ClearController within the same event
			// dispatch.
			if (_controller == null)
			{
				Debug.LogWarning("[ControllerStateListener] already Disposed in the same event call");
				return;
			}

			float progress = GetStateProgress(state);
			_progress = progress;
			if (isDone)
			{
				ClearController();
				OnLoaded.Fire(this);
			}
		}

		public bool isDone
		{
			get { return _progress >= 1; }
		}

		public float progress
		{
			get { return _progress; }
		}

		public virtual float progressWeightMultiplier
		{
			get { return 1; }
		}
		
		private void ClearController()
		{
			_controller.OnGameStateChanged -= StateChangedHandler;
			_controller = null;
		}

		protected abstract float GetStateProgress(EGameState state);
	}
}
