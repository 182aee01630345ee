/*
 * Keeps at most one callback per client command type. A second registration for a type already
 * present is refused with an error log and false instead of combining delegates. Unregistration
 * removes an entry only when the supplied delegate equals the stored one.
 */
using System;
using System.Collections.Generic;
using static CasualPoker.Model.CommandType;
using UnityEngine;

namespace CasualPoker.Dispatcher
{
    public class CommandCallbackHolder<TCallbackObj>
    {
        private readonly Dictionary<EClientCommand, Action<TCallbackObj>> _commandCallbacks;
        
        public CommandCallbackHolder()
        {
            _commandCallbacks = new Dictionary<EClientCommand, Action<TCallbackObj>>();
        }

        public void ClearAll()
        {
            _commandCallbacks.Clear();
        }

        public Action<TCallbackObj> GetCallback(EClientCommand type)
        {
            Action<TCallbackObj> action;
            // TryGetValue leaves the action null when the type has no entry, so callers must check
            // before invoking.
            _commandCallbacks.TryGetValue(type, out action);
            return action;
        }

        public bool RegisterCommandHandler(EClientCommand type, Action<TCallbackObj> handler)
        {
            if (_commandCallbacks.ContainsKey(type))
            {
                Debug.LogError("Command dispatcher already contains handler for this type of command: " + type);
                return false;
            }
            _commandCallbacks.Add(type, handler);
            return true;
        }

        public bool UnregisterCommandHandler(EClientCommand type, Action<TCallbackObj> handler)
        {
            bool result = false;
            Action<TCallbackObj> action;
            if (_commandCallbacks.TryGetValue(type, out action))
            {
                // Delegate equality compares target and method, so pass the same handler used when
                // registering; otherwise the entry stays and false is returned.
                if (action.Equals(handler))
                {
                    _commandCallbacks.Remove(type);
                    result = true;
                }
                else
                {
                    Debug.LogError("[CommandCallbackHolder] command has the other callback: " + type);
                }
            }
            else
            {
                Debug.LogError("[CommandCallbackHolder] can't find callback for type: " + type);
            }
            return result;
        }
    }
}
