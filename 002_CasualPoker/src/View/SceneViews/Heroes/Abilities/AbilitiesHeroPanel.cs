/*
 * Fills the hero panel's icon, name and passive description from the hero in a HeroCardData;
 * calling ShowHero again overwrites them.
 */
using CasualPoker.Model.Ability;
using Utils.Ngui;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Heroes.Abilities
{
	public class AbilitiesHeroPanel : MonoBehaviour
	{
		[SerializeField]
		protected UILabel _heroName;

		[SerializeField]
		protected UILabel _heroDescription;

		[SerializeField]
		protected UISprite _heroIcon;

		public void ShowHero(HeroCardData hcd)
		{
			NGUIUtils.SetSprite(_heroIcon, ViewConstants.GetHeroSelectionIcon(hcd.hero.id));
			_heroName.text = hcd.hero.title;
			_heroDescription.text = hcd.hero.passiveDesc;
		}
	}
}
