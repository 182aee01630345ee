/*
 * Renders a single Card. SetCard fills the suit and rank sprites and their color only for an
 * opened card, and SetCardAndUpdate also switches between the face and back objects. Hearts and
 * Diamonds are tinted red and all other suits black.
 */
using CasualPoker.Model.Battle;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.SceneViews.Battle.Cards
{
	public class CardView : MonoBehaviour
	{
		private static readonly Color BLACK = Color.black;
		private static readonly Color RED = Color.red;
    
		public Card card { get; private set; }
    
		[SerializeField]
		protected GameObject _face;
		[SerializeField]
		protected GameObject _back;
		[SerializeField]
		protected UISprite[] _suitsSprites;
		[SerializeField]
		protected UISprite _rankSprite;
		[SerializeField]
		protected GameObject _highCardBack;

		/// <summary>
		/// For a closed card only the stored card changes; the sprites keep whatever an earlier
		/// opened card set.
		/// </summary>
		public void SetCard(Card cardToShow) {
			card = cardToShow;

			if (card.isOpened) {
				var color = GetSuitColor();
				var cardName = EnumUtils.GetDescription(card.suit);
				foreach (var suitsSprite in _suitsSprites) {
					suitsSprite.color = color;
					NGUIUtils.SetSprite(suitsSprite, cardName);
				}

				_rankSprite.color = color;
				var rankName = EnumUtils.GetDescription(card.value);
				NGUIUtils.SetSprite(_rankSprite, rankName);
                
				// Compares enum numbers, so Jack and any value numbered above it shows
				// _highCardBack.
				var changeBack = (int) card.value >= (int) Card.EValue.Jack;
				_highCardBack.SetActive(changeBack);
			}
		}

		public void SetCardAndUpdate(Card c) {
			SetCard(c);
			if (c.isOpened) {
				ShowValue();
			} else {
				ShowBack();
			}
		}

		public void ShowValue() {
			_face.SetActive(true);
			_back.SetActive(false);
		}

		public void ShowBack() {
			_face.SetActive(false);
			_back.SetActive(true);
		}

		private Color GetSuitColor() {
			var isRed = card.suit == Card.ESuit.Hearts || card.suit == Card.ESuit.Diamonds;
			return isRed ? RED : BLACK;
		}
	}
}
