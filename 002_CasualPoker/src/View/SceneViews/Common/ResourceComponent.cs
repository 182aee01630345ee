/*
 * Shows one price or reward in a label with an optional icon: in-game money, experience, a
 * capsule, or a store price. Every public Show method first hides all child parts through HideAll,
 * then turns on only what it needs. The money and experience path ends in OnViewUpdated, and so
 * does the store-price path, so subclasses can lay out again; the capsule path does not. On the
 * first money or experience display, the label's current color is cached as the normal color and
 * the icon's current scale as the base scale. The label then switches to the red not-enough color
 * when isEnoughResource is false.
 */
using NorleTia.Bank;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Model;
using CasualPoker.Model.Bank;
using CasualPoker.Model.Capsules;
using Utils.Ngui;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Common
{
	public class ResourceComponent : MonoBehaviour
	{
		public enum Type
		{
			Undefined = 0x0,
			DustMoney = 0x1,
			SoftMoney = 0x2,
			Exp = 0x3
		}

		public const string DUST_MONEY_SPRITE_NAME = "hard_valuta_HD";
		public const string SOFT_MONEY_SPRITE_NAME = "soft_valuta_HD";
		private const string EXP_SPRITE_NAME = "cups";
		public static readonly Color NOT_ENOUGH_COLOR = new Color32(201, 0, 0, 255);

		public UISprite capsuleIcon;
		public UISprite sprite;
		public UILabel label;
		private Color? _normColor;
		private Color _notEnoughColor = NOT_ENOUGH_COLOR;
		private Vector3? _normIconScale;
		
		/// <summary>
		/// Repaints the label only if it currently shows the old normal color, so a not-enough
		/// state survives. Before any normal color is cached, the label is left alone and the new
		/// color applies on the next SetData.
		/// </summary>
		public void SetNormColor(Color c)
		{
			bool isSameColor = _normColor != null && label.color == _normColor.Value;
			_normColor = c;

			if (isSameColor)
			{
				label.color = c;
			}
		}

		public void SetNotEnoughColor(Color c)
		{
			bool isSameColor = label.color == _notEnoughColor;
			_notEnoughColor = c;

			if (isSameColor)
			{
				label.color = c;
			}
		}

		public void ShowCapsule(CapsuleType ct)
		{
			ShowCapsuleOnlyIcon(ct);

			label.gameObject.SetActive(true);
			label.text = ct.title;
		}

		public void ShowCapsuleOnlyIcon(CapsuleType ct)
		{
			HideAll();

			capsuleIcon.spriteName = ViewConstants.GetCapsuleViewName(ct);
			capsuleIcon.gameObject.SetActive(true);
		}

		public void ShowRealPrice(string cardId, IMoneyController mc)
		{
			SkuInfo sku;

			if (mc.purchases.TryGetSku(cardId, out sku))
			{
				SetData(sku);
			}
			else
			{
				Debug.LogWarning("[ResourceComponent] can't find sku for id: " + cardId);

				HideAll();
			}
		}

		public void ShowMoney(MoneyData data, IMoneyController mc)
		{
			ShowMoney(data, mc.money.IsMoneyEnough(data));
		}

		/// <summary>
		/// If the purchases controller knows a SKU for the card's name, the real-currency price is
		/// shown instead of the in-game price.
		/// </summary>
		public void ShowMoney(BankCard card, IMoneyController mc)
		{
			MoneyData data = card.price;

			SkuInfo sku;

			if (mc.purchases.TryGetSku(card.name, out sku))
			{
				SetData(sku);
			}
			else
			{
				ShowMoney(data, mc.money.IsMoneyEnough(data));
			}
		}

		public void ShowMoney(MoneyData data, bool isEnoughResource = true)
		{
			Type type = Type.Undefined;

			switch (data.type)
			{
				case MoneyData.EType.dust:
					type = Type.DustMoney;
					break;
				case MoneyData.EType.soft:
					type = Type.SoftMoney;
					break;

			}
			// Money types other than dust and soft stay Undefined, which has no sprite name, so
			// only the number is shown.
			SetData(type, data.value, isEnoughResource);
		}

		public void ShowExp(long expValue)
		{
			SetData(Type.Exp, expValue.ToString("N0"), true);
		}

		public void SetData(Type type, int value, bool isEnoughResource)
		{
			// N0 adds group separators and no decimals; for example, 1234567 becomes "1,234,567"
			// under an English culture.
			string valueStr = value.ToString("N0");
			SetData(type, valueStr, isEnoughResource);
		}

		private void SetData(Type type, string value, bool isEnoughResource)
		{
			HideAll();

			label.cachedGameObject.SetActive(true);
			label.text = value;

			if (_normColor == null)
			{
				_normColor = label.color;
			}

			label.color = isEnoughResource ? _normColor.Value : _notEnoughColor;

			// The base scale is cached once, so each call multiplies from it rather than from the
			// last result: a base of 1 gives 0.3 for money every time, never 0.09.
			if (_normIconScale == null)
			{
				_normIconScale = sprite.cachedTransform.localScale;
			}

			string spriteName = GetSpriteNameByType(type);
			bool hasIcon = !string.IsNullOrEmpty(spriteName);
			sprite.cachedGameObject.SetActive(hasIcon);

			if (hasIcon)
			{
				Vector3 scale = _normIconScale.Value;
				scale = scale * GetIconScaleByType(type);
				sprite.cachedTransform.localScale = scale;
				sprite.color = Color.white;
				NGUIUtils.SetSprite(sprite, spriteName);
			}

			OnViewUpdated();
		}

		private void SetData(SkuInfo sku)
		{
			HideAll();

			label.cachedGameObject.SetActive(true);
			label.text = GetPriceText(sku);

			// Store prices are never marked as not enough, and the normal color is restored only
			// if one was cached earlier.
			if (_normColor != null)
			{
				label.color = _normColor.Value;
			}

			OnViewUpdated();
		}

		protected virtual void OnViewUpdated()
		{
		}

		private void HideAll()
		{
			// The capsule icon may be unassigned; the sprite and the label are used without a
			// check.
			if (capsuleIcon != null)
			{
				capsuleIcon.cachedGameObject.SetActive(false);
			}
			sprite.cachedGameObject.SetActive(false);
			label.cachedGameObject.SetActive(false);
		}

		private static float GetIconScaleByType(Type type)
		{
			switch (type)
			{
				case Type.DustMoney:
				case Type.SoftMoney:
					return .3f;
				case Type.Exp:
					return .73f;
				default:
					return 1;
			}
		}

		private static string GetSpriteNameByType(Type type)
		{
			switch (type)
			{
				case Type.DustMoney:
					return DUST_MONEY_SPRITE_NAME;
				case Type.SoftMoney:
					return SOFT_MONEY_SPRITE_NAME;
				case Type.Exp:
					return EXP_SPRITE_NAME;
				default:
					return null;
			}
		}

		private static string GetPriceText(SkuInfo sku)
		{
			return string.Format(
					"{0} {1}",
					sku.price,
					sku.currencyCode
					);
		}
	}
}
