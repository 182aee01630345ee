using System;

namespace NorleTia.Social
{
    /// <summary>
    /// One request to a social network. Execute starts it through Run; the subclass ends it once
    /// with CallComplete, now or later. Cancel ends it without a completion; a completion
    /// that arrives after the end (e.g. from a delayed call) is ignored. OnClear runs once at the
    /// end in every case.
    /// </summary>
    public abstract class SNBaseCommand
    {
        private EState _state;
        private Action<SNBaseCommand> _onFinished;

        public bool isFailed
        {
            get { return _state == EState.Failed; }
        }

        /// <summary>
        /// onFinished runs after the command completed or failed (not after Cancel).
        /// </summary>
        public void Execute(Action<SNBaseCommand> onFinished)
        {
            _onFinished = onFinished;
            _state = EState.Running;
            Run();
        }

        public void Cancel()
        {
            if (_state != EState.Running)
            {
                return;
            }

            _state = EState.Cancelled;
            OnClear();
        }

        public abstract void Run();

        protected void CallComplete()
        {
            if (_state != EState.Running)
            {
                return;
            }

            _state = EState.Completed;
            OnComplete();
            Finish();
        }

        /// <summary>
        /// The place to hand the result to whoever asked for it.
        /// </summary>
        protected virtual void OnComplete()
        {
        }

        /// <summary>
        /// Undoes what Run set up.
        /// </summary>
        protected virtual void OnClear()
        {
        }

        private void Finish()
        {
            OnClear();
            _onFinished.Fire(this);
        }

        private enum EState
        {
            NotStarted,
            Running,
            Completed,
            Failed,
            Cancelled
        }
    }
}
