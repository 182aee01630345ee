/*
 * Back-button handler that raises HandleEvent and always reports Handled, so a scene can react to
 * Escape through an event.
 */
using System;

namespace View.Permanent.BackButton
{
	public class SimpleBackButtonHandler : IBackButtonHandler
	{
		public event Action HandleEvent;
		
		public EBackButtonResult Handle()
		{
			HandleEvent.Fire();
			return EBackButtonResult.Handled;
		}
	}
}
