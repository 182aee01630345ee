/*
 * Base behaviour that registers event listeners with the user's event controller and unregisters
 * all of them on destroy. Start fetches the controller and creates the list before it calls
 * InitAll, so RegisterListener can be used only from InitAll onward.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Events;
using System.Collections.Generic;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Base
{
	public abstract class EventListenersBehaviour : MonoBehaviour
	{
		private IEventController _eventController;

		private List<IEventListener> _registeredListeners;

		protected abstract void InitAll(MainController mc);

		protected void Start()
		{
			var mc = Singleton<MainViewController>.instance.mainLogicController;
			_eventController = mc.userController.eventController;
			_registeredListeners = new List<IEventListener>();

			InitAll(mc);
		}

		protected void OnDestroy()
		{
			ClearAll();
			// The list is null if Start never ran, and in that case nothing was registered.
			if(_registeredListeners != null)
			{
				foreach(var el in _registeredListeners)
				{
					_eventController.UnregisterListener(el);
				}
			}
		}

		protected void RegisterListener(IEventListener el)
		{
			_eventController.RegisterBasicListener(el);
			_registeredListeners.Add(el);
		}

		protected virtual void ClearAll()
		{
		}
	}
}
