/*
 * Animates one pooled hint label with a DOTween sequence: it scales and fades in, flies upward,
 * then fades out, and for fly-resource hints the fade is folded into the flight. Init must run
 * once before Animate, to store the shared tuning parameters and cache the transform. Animate
 * applies the per-hint parameters, computes the hint's id and builds the sequence. On natural
 * completion the label hides and raises OnComplete, while Terminate kills the sequence and hides
 * the label without raising anything.
 */
using UnityEngine;
using DG.Tweening;
using System;
using Utils.Ngui;

namespace CasualPoker.View.Permanent.Hint
{
	public class HintLabel : MonoBehaviour
	{
		[SerializeField]
		protected UIWidget _alphaWidget;
		
		[SerializeField]
		protected UILabel _label;

		[SerializeField]
		protected UISprite _icon;
		
		private Sequence _sequence;
		
		private HintParams _hintParams;
		
		private Transform _trans;
		
		private GameObject _gameObj;

		private HintAnimParams _animParams;

		private HintId _id;

		public event Action<HintLabel> OnComplete;

		/// <summary>
		/// True between Animate and either completion or Terminate.
		/// </summary>
		public bool inProgress
		{
			get { return _sequence != null; }
		}

		public HintId id
		{
			get { return _id; }
		}

		public void Init(HintParams hp)
		{
			_hintParams = hp;
			_trans = transform;
			_gameObj = gameObject;
			_gameObj.SetActive(false);
		}

		public void Animate(HintAnimParams animParams)
		{
			_animParams = animParams;
			// Replaces a zero speed or icon scale with 1 before either is used below.
			_animParams.CheckValueInitialization();

			_trans.localPosition = _animParams.position;
			
			_label.color = _animParams.color;
			_alphaWidget.alpha = _hintParams.startAlpha;
			
			_trans.SetScaleXY(_hintParams.startScale);

			_icon.gameObject.SetActive(_animParams.hasIcon);
			if (_animParams.hasIcon)
			{
				float iconScale = _animParams.iconScale;
				_icon.transform.localScale = new Vector3(iconScale, iconScale, iconScale);
				
				NGUIUtils.SetSprite(_icon, _animParams.iconName);
			}

			_gameObj.SetActive(true);
			_label.text = _animParams.text;

			// The id is generated here, once this label is known, so object-keyed hints can refer
			// to it.
			_id = _animParams.GenerateId(this);
			
			if (_animParams.noEffect)
			{
				_label.effectStyle = UILabel.Effect.None;
			}
			else
			{
				_label.effectStyle = UILabel.Effect.Outline;	
			}
			
			_sequence = DOTween.Sequence();
			// The steps play back to back, each with the shared ease: show over showingTime, fly
			// over animTime, then hide over hidingTime.
			AppendTweener(DOTween.To(SetShowingProgress, 0, 1, _hintParams.showingTime));
			AppendTweener(DOTween.To(SetAnimProgress, 0, 1, _hintParams.animTime));
			
			if (!_animParams.isFlyResource)
			{
				AppendTweener(DOTween.To(SetHidingProgress, 0, 1, _hintParams.hidingTime));
			}

			_sequence.OnComplete(OnAnimComplete);
		}

		public void Terminate()
		{
			if (!inProgress) return;

			// Killing without completing skips OnAnimComplete, so OnComplete is not raised for a
			// terminated hint.
			_sequence.Kill();
			ClearAndHide();
		}

		private void AppendTweener(Tweener t)
		{
			t.SetEase(_hintParams.ease);
			_sequence.Append(t);
		}
		
		private void SetShowingProgress(float value)
		{
			// As value goes from 0 to 1, the label grows from startScale to 1 and fades from
			// startAlpha to full opacity.
			_trans.SetScaleXY(Mathf.Lerp(_hintParams.startScale, 1, value));
			_alphaWidget.alpha = Mathf.Lerp(_hintParams.startAlpha, 1, value);
		}

		private void SetAnimProgress(float value)
		{
			float start = _animParams.position.y;
			// Travel is scaled by speedMultiply, e.g. y 0 with flyDistance 100 and multiplier 3.5
			// gives a target y of 350.
			float finish = start + _hintParams.flyDistance * _animParams.speedMultiply;
			
			_trans.SetPosY(Mathf.Lerp(start, finish, value));

			if (_animParams.isFlyResource)
			{
				if (value > _hintParams.flyAnimStartChangeAlphaValue)
				{
					// Remaps the tail of the flight to a 0 to 1 fade, e.g. threshold 0.6 and value
					// 0.8 give (0.8 - 0.6) / 0.4 = 0.5, halfway to startAlpha.
					float mappedToChangeZone = value - _hintParams.flyAnimStartChangeAlphaValue;
					float maxNewRange = 1 - _hintParams.flyAnimStartChangeAlphaValue;
					float newHidingValue = mappedToChangeZone / maxNewRange;
					
					SetHidingProgress(newHidingValue);
				}
			}
		}
		
		private void SetHidingProgress(float value)
		{
			// Reverse of the showing fade, going from 1 back down to startAlpha.
			_alphaWidget.alpha = Mathf.Lerp(1, _hintParams.startAlpha, value);
		}

		private void OnAnimComplete()
		{
			// Hides first, so a listener that returns this label to the pool finds it already
			// idle.
			ClearAndHide();

			OnComplete.Fire(this);
		}

		private void ClearAndHide()
		{
			_sequence = null;
			_gameObj.SetActive(false);
		}
	}
}
