/*
 * Scrolls the abilities storage to the new ability to use, then finishes. If the window or the
 * ability is missing, TCommandsUtils throws.
 */
using NorleTia.WinSystem;
using CasualPoker.View;
using CasualPoker.View.SceneViews.Heroes.Abilities;
using CasualPoker.View.Windows;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	public class TScrollToAbility : TCommand
	{
		public TScrollToAbility(TutorContext context, TinyJSON.ProxyObject data) : base(context, data) {}

		protected override void StartInternal()
		{
			TCommandsUtils.ScrollToAbility(_context.mainController);
			Finish();
		}

		protected override void ClearAll() {}
	}
}
