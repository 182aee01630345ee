using System;

namespace CasualPoker.Logic.Base
{
    /// <summary>
    /// One step of a scenario (tutorial steps, view scenarios). A command runs once: Start begins
    /// it, and it ends by Finish (OnComplete), FatalError (OnFatalError) or Terminate (no event).
    /// The event fires before ClearAll, so the scenario has already moved on when a command cleans
    /// up. Calls that arrive after the command has ended are ignored.
    /// </summary>
    public abstract class ScenarioCommand
    {
        private enum EState
        {
            NotStarted,
            Running,
            Ended
        }

        private EState _state = EState.NotStarted;

        public event Action<ScenarioCommand> OnComplete;
        public event Action<ScenarioCommand> OnFatalError;

        /// <summary>
        /// A command that needs to be skipped completes at once without running.
        /// </summary>
        public void Start()
        {
            if (_state != EState.NotStarted)
            {
                return;
            }

            if (IsNeedToSkip())
            {
                _state = EState.Ended;
                Fire(OnComplete);
                return;
            }

            _state = EState.Running;
            StartInternal();
        }

        /// <summary>
        /// Stops a running command without reporting; a command that never started will not start.
        /// </summary>
        public void Terminate()
        {
            EState was = _state;
            _state = EState.Ended;
            if (was == EState.Running)
            {
                ClearAll();
            }
        }

        protected void Finish()
        {
            End(OnComplete);
        }

        protected void FatalError()
        {
            End(OnFatalError);
        }

        protected virtual bool IsNeedToSkip()
        {
            return false;
        }

        protected abstract void StartInternal();

        /// <summary>
        /// Drops whatever StartInternal set up (handlers, timers, tweens).
        /// </summary>
        protected abstract void ClearAll();

        private void End(Action<ScenarioCommand> evt)
        {
            if (_state != EState.Running)
            {
                return;
            }

            _state = EState.Ended;
            Fire(evt);
            ClearAll();
        }

        private void Fire(Action<ScenarioCommand> evt)
        {
            if (evt != null)
            {
                evt(this);
            }
        }
    }
}
