/*
 * Fills a capsule reward panel with the capsule's title, icon, one card sprite per content item, a
 * content-range line and an optional guarantee or probability line. SetData adds cards to the grid
 * without removing old ones, so Clear has to be called before showing another capsule. Otherwise
 * the cards from both capsules pile up.
 */
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model;
using CasualPoker.Model.Capsules;
using UnityEngine;
using Utils;
using Utils.Ngui;

namespace CasualPoker.View.Capsules.Wnd {
	public class NewCapsuleRewardView : MonoBehaviour {
		private const string CONTENT_KEY = "ET_CAPSULE_CONTENT_RANGE";
		private const string GUARANTEE_KEY = "ET_CAPSULE_CONTENT_GUARANTEE";
		private const string PROBABILITY_KEY = "ET_CAPSULES_CONTENT_PROBABILITY";
		private const string CONTENT_KEY_PLURAL = "ET_CAPSULE_CONTENT_RANGE_PLURAL";

		[SerializeField]
		protected UILabel _titleLabel;
		[SerializeField]
		protected UISprite _cardPrefab;
		[SerializeField]
		protected UIGrid _cardsGrid;
		[SerializeField]
		protected UILabel _contentLabel;
		[SerializeField]
		protected UISprite _capsuleIcon;
		[SerializeField]
		protected GameObject _guaranteeContainer;
		[SerializeField]
		protected UILabel _guaranteeLabel;
		[SerializeField]
		protected GameObject _probabilityContainer;
		[SerializeField]
		protected UILabel _probabilityLabel;

		public void SetData(CapsuleType capsule) {
			_titleLabel.text = capsule.title;
			InitCards(capsule.content.count);

			var capsuleIconName = ViewConstants.GetCapsuleViewName(capsule);
			NGUIUtils.SetSprite(_capsuleIcon, capsuleIconName);
			SetProbabilityView(capsule.guarantee);

			// The content text gets three arguments in this order: the pluralised count word, the
			// coloured low rarity and the coloured high rarity.
			_contentLabel.text = string.Format(
				Locale.GetText(CONTENT_KEY), LocaleExtension.GetText(Locale.currentLocale, CONTENT_KEY_PLURAL, capsule.content.count, "value"),
				ViewConstants.GetColoredTextForCapsuleReward(capsule.content.rarityLow),
				ViewConstants.GetColoredTextForCapsuleReward(capsule.content.rarityHigh)
			);
		}

		public void Clear() {
			GameObjectUtils.ClearChildren(_cardsGrid.transform);
		}

		/// <summary>
		/// With more than one capsule in the guarantee, for example capsulesCount 3, the
		/// probability line is shown with 3 and the coloured rarity. With a count of 1 or less, the
		/// guarantee line is shown instead. With no guarantee, both lines are hidden.
		/// </summary>
		private void SetProbabilityView(CapsuleType.Guarantee guarantee) {
			if (guarantee != null) {
				if (guarantee.capsulesCount > 1) {
					_guaranteeContainer.gameObject.SetActive(false);
					_probabilityContainer.gameObject.SetActive(true);

					_probabilityLabel.text = string.Format(
						Locale.GetText(PROBABILITY_KEY), guarantee.capsulesCount,
						ViewConstants.GetColoredTextForCapsuleReward(guarantee.rarity)
					);
				} else {
					_guaranteeContainer.gameObject.SetActive(true);
					_probabilityContainer.gameObject.SetActive(false);
					_guaranteeLabel.text = string.Format(Locale.GetText(GUARANTEE_KEY), ViewConstants.GetColoredTextForCapsuleReward(guarantee.rarity));
				}
			} else {
				_guaranteeContainer.SetActive(false);
				_probabilityContainer.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Each clone is named by its index and drawn at half scale. The grid is repositioned once
		/// after all cards are added rather than per card.
		/// </summary>
		private void InitCards(int count) {
			for (int i = 0; i < count; i++) {
				var card = _cardsGrid.transform.AddChildSimple(_cardPrefab);
				card.gameObject.name = i.ToString();
				card.gameObject.SetActive(true);
				card.transform.SetScaleXY(0.5f);
			}

			_cardsGrid.Reposition();
		}
	}
}
