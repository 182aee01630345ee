/*
 * Shows an ability's use price as a mana amount or as a chips amount, and greys out its elements
 * when the card is locked. Only the block that matches the price type is active, and only that
 * block's label receives the value.
 */
using CasualPoker.Model.Ability;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Heroes.Cards
{
	public class AbilityPriceView : MonoBehaviour
	{
		[SerializeField]
		protected UILabel _manaValue;
		[SerializeField]
		protected GameObject _manaPriceView;
		[SerializeField]
		protected UILabel _chipsValue;
		[SerializeField]
		protected GameObject _chipsPriceView;

		[SerializeField]
		protected ExtShaderUISprite[] _lockSprites;

		[SerializeField]
		protected UIWidget _chipsIcon;
		[SerializeField]
		protected UIWidget _chipsBg;

		[SerializeField]
		protected Color _chipsBgLockColor;
		[SerializeField]
		protected Color _chipsIconNormColor;
		[SerializeField]
		protected Color _chipsIconLockColor;

		public void SetData(AbilityUsePrice price)
		{
			// Any type other than mana is shown as chips.
			bool isMana = price.type == AbilityUsePrice.EType.mana;
			_manaPriceView.SetActive(isMana);
			_chipsPriceView.SetActive(!isMana);

			UILabel valueLabel = isMana ? _manaValue : _chipsValue;
			valueLabel.text = price.value.ToString();
		}

		/// <summary>
		/// Every sprite in the lock list switches shader. Both value labels turn grey even though
		/// only one is visible, so switching the price type later keeps the lock look.
		/// </summary>
		public void UpdateLockedView(bool isLocked)
		{
			ExtShaderUISprite.EShaderType shadeType = isLocked ? ExtShaderUISprite.EShaderType.GreyScale : ExtShaderUISprite.EShaderType.INORMAL_CART;
			foreach (ExtShaderUISprite sure in _lockSprites)
			{
				sure.shaderType = shadeType;
			}
			
			Color color = isLocked ? Color.grey : Color.white;
			_manaValue.color = color;
			_chipsValue.color = color;
			// The chips icon has its own normal colour, so unlocking restores _chipsIconNormColor
			// rather than white.
			_chipsBg.color = isLocked ? _chipsBgLockColor : Color.white;
			_chipsIcon.color = isLocked ? _chipsIconLockColor : _chipsIconNormColor;
		}

		/// <summary>
		/// Only the chips value and icon fade here; the mana elements keep their alpha.
		/// </summary>
		public void SetLockElementsAlpha(float value)
		{
			_chipsValue.alpha = value;
			_chipsIcon.alpha = value;
		}
	}
}
