/*
 * Draws a single ability card: an icon, a background chosen by when the ability applies, a price,
 * rarity sprites and an optional levitation animation. SetData is the entry point: it creates the
 * price child on its first call, stores the ability data, and then refreshes price, background,
 * icon and lock state in that order. The lock and view methods reuse the stored data, so SetData
 * must run before them. SetLockElementsAlpha also needs the price view that SetData creates.
 */
using CasualPoker.Model.Ability;
using CasualPoker.View.SceneViews.Heroes.Abilities;
using CasualPoker.View.UIIcons;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Heroes.Cards
{
	public class AbilityCardView : MonoBehaviour
	{
		/// <summary>
		/// Animator parameter names; they must match the parameters in the card's animator
		/// controller.
		/// </summary>
		private const string LEVITATION_PARAM = "isLevitation";
		private const string LEVITATION_TRIGGER = "run";
		
		public RaritySprites raritySprites;
		
		#region Base view
		[Header("Base settings")]
		[Space(5)]
		[SerializeField]
		protected ExtShaderUISprite _abilityIcon;
		[SerializeField]
		protected GameObject _beforeDealBg;
		[SerializeField]
		protected GameObject _afterDealBg;
		[SerializeField]
		protected Color lockedHeroCardIconColor;
		
		[SerializeField]
		protected Transform _priceParent;
		[SerializeField]
		protected AbilityPriceView _priceViewPrefab;

		[SerializeField]
		protected ExtShaderUISprite[] _beforeDealBgSprites;
		[SerializeField]
		protected ExtShaderUISprite[] _afterDealBgSprite;
		#endregion
		
		#region Levitation Animation
		[SerializeField]
		protected Animator _levitationAnimator;
		#endregion

		public AbilityData data
		{
			get;
			private set;
		}

		private AbilityPriceView _priceView;

		private AbilityUsePrice _usePrice;

		public void SetData(AbilityData d, bool isLocked, AbilityUsePrice usePrice)
		{
			// The price view is created once and reused on later SetData calls, so rebinding a
			// card does not stack duplicate price objects.
			if (_priceView == null)
			{
				_priceView = GameObjectUtils.AddChildSimple<AbilityPriceView>(_priceParent, _priceViewPrefab, true, true);
			}

			// Stored first because SetUsePrice, UpdateBack and UpdateLockView all read data.
			data = d;
			_usePrice = usePrice;

			SetUsePrice();
			UpdateBack(data.applyType == AbilityData.EApplyType.BeforeDeal);
			
			UIIconAtlasAbility iconAtlas = _abilityIcon.gameObject.GetComponent<UIIconAtlasAbility>();
			iconAtlas.data = data;

			UpdateLockView(isLocked);
		}

		public void SetLockElementsAlpha(float value)
		{
			_abilityIcon.alpha = value;
			_priceView.SetLockElementsAlpha(value);
			raritySprites.SetAlpha(value);
		}

		#region Animation
		public void StartLevitation()
		{
			// The animator is enabled before the bool and trigger are set, so they act on a
			// running animator.
			_levitationAnimator.enabled = true;
			_levitationAnimator.SetBool(LEVITATION_PARAM, true);
			_levitationAnimator.SetTrigger(LEVITATION_TRIGGER);
		}

		public void StopLevitation()
		{
			// The trigger is reset as well, so a trigger that was set but not consumed does not
			// fire when levitation is started again.
			_levitationAnimator.enabled = false;
			_levitationAnimator.SetBool(LEVITATION_PARAM, false);
			_levitationAnimator.ResetTrigger(LEVITATION_TRIGGER);
		}
		#endregion

		public void SetRarityData(ERarity rarity)
		{
			raritySprites.Set(rarity);
		}
		
		/// <summary>
		/// Besides the lock state, the lock and view setters below re-apply the background, since
		/// that background depends on the stored data.
		/// </summary>
		public void SetLockedView()
		{
			UpdateLockView(true);
			UpdateBack(data.applyType == AbilityData.EApplyType.BeforeDeal);
		}

		public void SetLockedView(bool locked)
		{
			UpdateLockView(locked);
			UpdateBack(data.applyType == AbilityData.EApplyType.BeforeDeal);
		}

		public void SetSimplifiedView()
		{
			UpdateLockView(false);
			UpdateBack(data.applyType == AbilityData.EApplyType.BeforeDeal);
		}

		protected virtual void UpdateLockView(bool isLocked)
		{
			// Locked cards use the grey-scale shader on the icon and backgrounds; unlocked cards
			// use the normal card shader and a white icon tint.
			_abilityIcon.shaderType = isLocked ? ExtShaderUISprite.EShaderType.GreyScale : ExtShaderUISprite.EShaderType.INORMAL_CART;
			foreach (ExtShaderUISprite bg in data.applyType == AbilityData.EApplyType.BeforeDeal ? _beforeDealBgSprites : _afterDealBgSprite)
			{
				bg.shaderType = isLocked ? ExtShaderUISprite.EShaderType.GreyScale : ExtShaderUISprite.EShaderType.INORMAL_CART;
			}
			_abilityIcon.color = isLocked ? lockedHeroCardIconColor : Color.white;
			_priceView.UpdateLockedView(isLocked);
		}

		private void SetUsePrice()
		{
			// A null-type price means no price was supplied. Callers such as MenuAbilityCardView
			// pass AbilityUsePrice.NULL, and the ability's own usePrice is shown instead.
			if (_usePrice.IsNull())
				_usePrice = data.usePrice;
			_priceView.SetData(_usePrice);
		}

		private void UpdateBack(bool isBeforeDeal)
		{
			_beforeDealBg.SetActive(isBeforeDeal);
			_afterDealBg.SetActive(!isBeforeDeal);
		}
	}
}
