/*
 * Click step targeting the selected hero's button on the PvP screen. The button's clickCollider is
 * disabled while the step is shown and re-enabled in ClearAll.
 */
using CasualPoker.View.Pvp;
using UnityEngine;

namespace CasualPoker.Logic.Tutor.Scenario.Commands
{
	public class TCurrentHeroEditDeckClick : TCustomClick
	{
		public TCurrentHeroEditDeckClick(TutorContext context, TinyJSON.ProxyObject data) : base(context, data) {}

		protected override void ClearAll()
		{
			// The base cleanup runs first; then the button that is selected now gets its collider
			// back.
			base.ClearAll();
			var currentHero = GetCurrentHeroButton();
			currentHero.clickCollider.enabled = true;
		}

		protected override Transform GetClickTransform()
		{
			var currentHero = GetCurrentHeroButton();
			currentHero.clickCollider.enabled = false;
			return currentHero.transform;
		}

		private static PvpHeroButton GetCurrentHeroButton()
		{
			var pvpScreen = TCommandsUtils.GetPvpScreen();
			return pvpScreen.heroChoosePanel.GetSelectedHero();
		}
	}
}
