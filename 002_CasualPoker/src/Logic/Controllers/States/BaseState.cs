/*
 * Base for one-shot states. Run starts a state, Finish ends it once with a result, and Terminate
 * detaches it silently. A null completion callback doubles as the completed flag.
 */
using System;

namespace CasualPoker.Logic.Controllers.States
{
    public abstract class BaseState 
    {
        Action<bool> _onComplete;

        public abstract void Run();
        protected abstract void Clear();
        
        public BaseState(Action<bool> onComplete)
        {
            _onComplete = onComplete;
        }

        public bool isCompleted => _onComplete == null;
        
        /// <summary>
        /// Clears handlers without calling the callback, so isCompleted stays false.
        /// </summary>
        public void Terminate()
        {
            Clear();
        }

        protected void Finish(bool successful)
        {
            // The field is nulled and handlers are cleared before the callback runs. So
            // isCompleted is already true and the callback may start the next state. Only the
            // first Finish has a callback to invoke.
            var o = _onComplete;
            _onComplete = null;
            Clear();
            o.Invoke(successful);
        }
    }
}
