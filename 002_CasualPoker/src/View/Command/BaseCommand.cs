using System;

namespace CasualPoker.View.Command
{
	public abstract class BaseCommand
	{
		private Action<BaseCommand> _onFinish;
        
		private bool _isExecuting;
		public bool isExecuting { get { return _isExecuting; } }

		/// <summary>
		/// Executes all actions for current command
		/// </summary>
		protected abstract void InternalExecute();
		
		/// <summary>
		/// The callback is stored before InternalExecute, since a command may finish synchronously
		/// inside it.
		/// </summary>
		public void Execute(Action<BaseCommand> callback)
		{
			_isExecuting = true;
			_onFinish = callback;
			
			InternalExecute();
		}
		
		/// <summary>
		/// Forcibly terminates the command
		/// </summary>
		public void Terminate()
		{
			// The callback is dropped first so a terminated command never reports completion to
			// the queue.
			_onFinish = null;
			_isExecuting = false;
			
			TerminationHandler();
			Clear();
		}
		
		public override string ToString()
		{
			return GetType().Name;
		}
		
		/// <summary>
		/// Called when command has been finished
		/// </summary>
		protected void OnFinish()
		{
			// The callback runs before Clear, and is cleared so a second OnFinish does not call it
			// again.
			if (_onFinish != null)
			{
				_onFinish(this);
				_onFinish = null;
			}
			
			_isExecuting = false;
			Clear();
		}
		
		/// <summary>
		/// Clears all boking's are associated with command
		/// </summary>
		protected virtual void Clear()
		{
		}
		
		protected virtual void TerminationHandler()
		{
		}
	}
}
