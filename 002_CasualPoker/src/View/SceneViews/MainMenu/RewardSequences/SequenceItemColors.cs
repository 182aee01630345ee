/*
 * Picks the tint for a sequence reward. Card-type rewards take the color for their rarity, and
 * every other resource kind takes the single default color.
 */
using CasualPoker.Model.Res;
using CasualPoker.View.SceneViews.Heroes.Abilities;
using UnityEngine;


namespace CasualPoker.View.SceneViews.MainMenu.RewardSequences
{
	[CreateAssetMenu( fileName = "SequenceItemColors", menuName = "Casual Poker/SequenceItemColors" )]
	public class SequenceItemColors : ScriptableObject
	{
		[SerializeField]
		protected RarityColors abilityColors;

		[SerializeField]
		protected Color defaultColor;




		public Color GetTintColor( Resource res ) {
			if( res.res == EResource.cardType ) {
				var cardR = res as CardTypeResource;
				return abilityColors.Get( cardR.rarity );
			}

			return defaultColor;
		}
	}
}
