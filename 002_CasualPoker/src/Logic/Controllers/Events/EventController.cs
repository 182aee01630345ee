/*
 * Keeps client-side copies of the user's events from the server and passes them to listeners.
 * Events are split per event type into basic events, which stay until removed or reset, and info
 * events, which are cleared once an info listener has seen them. The constructor registers
 * HandleUserEvents with the dispatcher, and RequestEvents asks the server for events. Each
 * response updates the stores, notifies the listeners of every type it contains, then raises
 * OnEventsReceived.
 */
using CasualPoker.Model.Events;
using System;
using System.Collections.Generic;

using CasualPoker.Dto.Response.Events;
using CasualPoker.Dto.Request;
using CasualPoker.Model;
using CasualPoker.Dto.Response;

namespace CasualPoker.Logic.Controllers.Events {
    public class EventController : IEventController {
        private readonly ICommandDispatcher _dispatcher;
        /// <summary>
        /// At most one info listener per event type; RegisterInfoListener rejects a second one.
        /// </summary>
        private readonly Dictionary<EEventType, IEventListener> _infoListeners;
        /// <summary>
        /// Any number of basic listeners per type; HandleUserEvents calls them from the last
        /// registered to the first.
        /// </summary>
        private readonly Dictionary<EEventType, List<IEventListener>> _basicListeners;
        /// <summary>
        /// Info events by type, then by eventId; they wait here until an info listener takes them,
        /// and are then cleared.
        /// </summary>
        private readonly Dictionary<EEventType, Dictionary<int, BaseEvent>> _infoEvents;
        /// <summary>
        /// Basic events by type, then by eventId; a later event with the same id replaces the
        /// earlier one.
        /// </summary>
        private readonly Dictionary<EEventType, Dictionary<int, BaseEvent>> _basicEvents;

        public event Action OnEventsReceived;

        public EventController(ICommandDispatcher dispatcher)
        {
			_dispatcher = dispatcher;
			_infoListeners = new Dictionary<EEventType, IEventListener>();
			_basicListeners = new Dictionary<EEventType, List<IEventListener>>();
			_infoEvents = new Dictionary<EEventType, Dictionary<int, BaseEvent>>();
			_basicEvents = new Dictionary<EEventType, Dictionary<int, BaseEvent>>();

			// With no dispatcher nothing is registered, and RequestEvents sends nothing.
			if (_dispatcher != null) {
			    _dispatcher.commandRegistrator.RegisterCommandHandler(CommandType.EClientCommand.UserEvents, HandleUserEvents);
			}
        }


		#region interface IEventController

		public void RequestEvents() {
            if (_dispatcher != null) {
                _dispatcher.SendCommand(new BaseRequestDto(CommandType.EServerCommand.GetUserEvents));
            }
        }


		public void RegisterBasicListener(IEventListener listener) {
		    AddListener(_basicListeners, listener);
		    // The new listener first gets the events already stored for its type. GetTypeEvents
		    // also creates the empty store, which HandleUserEvents later reads by indexer.
		    listener.OnRegistered(GetTypeEvents(_basicEvents, listener.eventType));
		}


		public void RegisterInfoListener(IEventListener listener) {
			if (_infoListeners.ContainsKey(listener.eventType)) {
                // A second info listener for the same type throws, so the first must be
                // unregistered before it can be replaced.
                throw new NotImplementedException($"Listener of event type '{listener.eventType}' already registered");
			}
			_infoListeners.Add(listener.eventType, listener);
			listener.OnRegistered(GetTypeEvents(_infoEvents, listener.eventType));
			// Pending info events are delivered once at registration and then dropped; the store
			// exists because GetTypeEvents created it on the line before.
			_infoEvents[listener.eventType].Clear();
		}


		public void UnregisterListener(IEventListener listener) {
			// Because of the short-circuit, the info map is only touched when the listener was not
			// in a basic list, and it removes whichever info listener holds that type.
			// OnUnregistered is called whether or not anything was removed.
			var removedEvent = RemoveListener(_basicListeners, listener) || _infoListeners.Remove(listener.eventType);
			listener.OnUnregistered();
		}


		#endregion


		private void HandleUserEvents(ResponseDto response) {
			var userEventsResponse = response as EventsResponseDto;

			foreach (var pair in userEventsResponse.events) {
				// A full list replaces everything: both stores for the type are emptied before its
				// events are applied. Otherwise the events are applied as changes.
				if (userEventsResponse.listType == EListType.all) {
					ResetEvents(pair.Key);
				}
				foreach (var evt in pair.Value) {
					// Info events go to the info store; a RemoveEvent deletes by id from either
					// store; every other event is stored or replaced by id.
					if (evt is InfoEvent) {
						SetInfoEvent(evt as InfoEvent);
						continue;
					}

					if (typeof(RemoveEvent).IsInstanceOfType(evt)) {
						RemoveEvent(evt.eventId, evt.type);
					} else {
						SetEvent(evt);
					}
				}
				// Basic listeners take priority: when a type has any, its info listener is not
				// called and its info events stay pending.
				if (_basicListeners.TryGetValue(pair.Key, out var listenerList) && listenerList.Count > 0) {
				    // Iterating from the end means a listener that removes itself during
				    // OnEventsUpdated does not shift the entries still to be visited.
				    for (int i = listenerList.Count - 1; i >= 0; i--) {
				        listenerList[i].OnEventsUpdated(_basicEvents[pair.Key]);
				    }
				} else if (_infoListeners.TryGetValue(pair.Key, out var listener)) {
					listener.OnEventsUpdated(_infoEvents[pair.Key]);
					// Info events are one-shot, so they are cleared right after delivery.
					_infoEvents[pair.Key].Clear();
				}
			}

			// Raised once per response, after every type in it has been processed.
			ActionExtension.Fire(OnEventsReceived);
		}

		/// <summary>
		/// Returns the store for the type, creating and adding an empty one on first use, so
		/// callers never get null.
		/// </summary>
		private Dictionary<int, BaseEvent> GetTypeEvents(Dictionary<EEventType, Dictionary<int, BaseEvent>> dictionary, EEventType type) {
			if (!dictionary.TryGetValue(type, out var events)) {
				events = new Dictionary<int, BaseEvent>();
				dictionary.Add(type, events);
			}
			return events;
		}

		private void ResetEvents(EEventType type) {
			GetTypeEvents(_basicEvents, type).Clear();
			GetTypeEvents(_infoEvents, type).Clear();
		}

		private void SetInfoEvent(InfoEvent ie) {
			var tEvents = GetTypeEvents(_infoEvents, ie.type);
			tEvents[ie.eventId] = ie;
		}

		private void SetEvent(BaseEvent be) {
			var tEvents = GetTypeEvents(_basicEvents, be.type);
			tEvents[be.eventId] = be;
		}

		private void RemoveEvent(int id, EEventType type) {
			// Looks up the type through GetTypeEvents, which creates an empty store if it is missing. The
			// info store is only checked if the id was not in the basic store.
			bool removed = GetTypeEvents(_basicEvents, type).Remove(id) || GetTypeEvents(_infoEvents, type).Remove(id);
		}

		private static void AddListener(Dictionary<EEventType,List<IEventListener>> listeners, IEventListener listener) {
		    EEventType type = listener.eventType;
		    if (!listeners.TryGetValue(type, out List<IEventListener> list)) {
		        listeners.Add(type, list = new List<IEventListener>());
		    }
		    list.Add(listener);
		}

		private static bool RemoveListener(Dictionary<EEventType, List<IEventListener>> listeners, IEventListener listener) {
		    if (listeners.TryGetValue(listener.eventType, out List<IEventListener> list)) {
		        return list.Remove(listener);
		    }
		    return false;
		}
	}
}
