/*
 * Shows one stack: a numeric label plus a CoinsContainer of chips. currentValue holds the last
 * amount shown and drops to 0 when hidden. Setting a value of 0 or less resets the view and
 * deactivates its game object.
 */
using CasualPoker.Audio;
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Money
{
	public class BetView : MonoBehaviour
	{
		public UILabel bet;

		public CoinsContainer betChips;

		private bool _labelVisible;

		public int currentValue { get; private set; }

		public void HideValueWithChipsAnimation()
		{
			HideValue();
			betChips.HideValue();
		}

		public void HideValue()
		{
			currentValue = 0;
			HideLabelOnly();
		}

		public void HideLabelOnly()
		{
			if (_labelVisible)
			{
				// Runs only while the label is visible. The text is cleared and the flag is
				// dropped when the 0.5 s tween completes.
				DOTween.To(SetAlpha, bet.color.a, 1f, 0.5f).OnComplete(delegate
				{
					bet.text = string.Empty;
					_labelVisible = false;
				});
			}
		}

		public void ResetView()
		{
			// Both branches end with currentValue at 0. The chips are reset and the object is
			// deactivated.
			if (currentValue > 0)
			{
				HideValue();
			}
			else
			{
				bet.text = string.Empty;
				currentValue = 0;
			}
			betChips.Reset();
			_labelVisible = false;
			base.gameObject.SetActive(false);
		}

		public void SetBetValue(int value, bool isAnimationEnabled = true, bool showLabel = true)
		{
			if (value <= 0)
			{
				ResetView();
				return;
			}
			// N0 formats with group separators and no decimals, using the current culture.
			bet.text = value.ToString("N0");
			if (!base.gameObject.activeSelf)
			{
				base.gameObject.SetActive(true);
			}
			betChips.SetValue(value, isAnimationEnabled);
			currentValue = value;
			_labelVisible = showLabel;
			// With showLabel false the text is still written but the alpha is 0. The
			// stack-increase sound plays on every positive value.
			SetAlpha((!_labelVisible) ? 0f : 1f);
			CPAudioController.PlayEvent(EEventTag.BattleStackIncrease);
		}

		private void SetAlpha(float a)
		{
			bet.color = new Color(bet.color.r, bet.color.g, bet.color.b, a);
		}
	}
}
