/*
 * Shows one reward icon using three sprites: ability rarity, capsule and currency. Each public
 * Show method first deactivates all three and then activates the one that fits, so at most one is
 * visible after a call, and none for an unknown resource kind. Subclasses can replace the capsule
 * display and extend the object list.
 */
using System.Collections.Generic;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model;
using CasualPoker.Model.Ability;
using CasualPoker.Model.Capsules;
using CasualPoker.Model.Res;
using Utils.Ngui;
using UnityEngine;


namespace CasualPoker.View.SceneViews.MainMenu.RewardSequences
{
	public class SequenceItemIcon : MonoBehaviour
	{
		public void ShowSequenceCapsule( NextExpItem.EType type ) {
			DisableAllObjects();
			ShowCapsuleIcon( ViewConstants.GetRewardSequenceCapsuleIcon( type ) );
		}

		public void ShowEpic() {
			DisableAllObjects();
			ShowAbilityRarity( ERarity.Epic );
		}

		public void ShowLegendary() {
			DisableAllObjects();
			ShowAbilityRarity( ERarity.Legendary );
		}

		public void ShowRes( Resource res, IGameDataController gameData ) {
			DisableAllObjects();

			switch( res.res ) {
				case EResource.money:
					var mr = res as MoneyResource;
					_resIcon.cachedGameObject.SetActive( true );
					var spriteName = "soft_valuta_HD";
					// Dust rewards use the other currency sprite; every other money type shows the
					// soft one.
					if( mr.money.type == MoneyData.EType.dust ) {
						spriteName = "hard_valuta_HD";
					}
					_resIcon.SetSprite( spriteName );
					break;
				case EResource.capsule:
					var cr = res as CapsuleResource;
					var capsuleType = gameData.GetCapsuleById( cr.capsuleTypeId );
					ShowCapsule( capsuleType );
					break;
				case EResource.cardType:
					var cardR = res as CardTypeResource;
					ShowAbilityRarity( cardR.rarity );
					break;
				case EResource.cardAny:
					ShowAbilityRarity( ERarity.Undefined );
					break;
				// Unknown resource kinds only log an error, leaving all three sprites hidden.
				default:
					Debug.LogErrorFormat( "[SequenceItemIcon] can't show resource: {0}",
						res.res );
					break;
			}
		}

		protected virtual void ShowCapsule( CapsuleType ct ) {
			ShowCapsuleIcon( ViewConstants.GetCapsuleViewName( ct ) );
		}

		/// <summary>
		/// The list is built once on first use, so an override must return every object a Show
		/// method can activate, or a previous icon stays visible.
		/// </summary>
		protected virtual List< GameObject > CreateAllObjects() {
			return new List< GameObject> {
				_abilityIcon.cachedGameObject,
				_capsuleIcon.cachedGameObject,
				_resIcon.cachedGameObject
			};
		}

		void ShowCapsuleIcon( string spriteName ) {
			_capsuleIcon.cachedGameObject.SetActive( true );
			_capsuleIcon.SetSprite( spriteName );
		}

		void DisableAllObjects() {
			if( _allObjects == null ) {
				_allObjects = CreateAllObjects();
			}

			foreach( var ao in _allObjects ) {
				ao.SetActive( false );
			}
		}

		/// <summary>
		/// The sprite name comes from the rarity; Undefined is used for any-card rewards.
		/// </summary>
		void ShowAbilityRarity( ERarity rarity ) {
			_abilityIcon.cachedGameObject.SetActive( true );
			_abilityIcon.SetSprite( ViewConstants.GetAbilityBackSpriteName( rarity ) );
			_abilityIcon.color = Color.white;
		}




		[SerializeField]
		protected UISprite _abilityIcon;

		[SerializeField]
		protected UISprite _capsuleIcon;

		[SerializeField]
		protected UISprite _resIcon;




		List<GameObject> _allObjects;
	}
}
