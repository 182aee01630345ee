// Stand-in for NGUI's UITweener: moves a factor from 0 to 1 (or back) over the engine's time and runs onFinished at the end.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	/// <summary>The tweener whose onFinished delegates are running.</summary>
	public static UITweener current;

	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private bool _started;
	private float _delayLeft;
	private float _factor;
	/// <summary>+1 plays forward, -1 in reverse.</summary>
	private float _direction = 1f;

	/// <summary>Where the tween is, from 0 (start) to 1 (end).</summary>
	public float tweenFactor
	{
		get { return _factor; }
		set { _factor = Mathf.Clamp01(value); }
	}

	protected virtual void Start()
	{
		DoUpdate();
	}

	private void Update()
	{
		DoUpdate();
	}

	private void DoUpdate()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!_started)
		{
			_started = true;
			_delayLeft = delay;
			delta = 0f;
		}
		if (_delayLeft > 0f)
		{
			_delayLeft -= delta;
			if (_delayLeft > 0f) return;
			delta = -_delayLeft;
			_delayLeft = 0f;
		}

		_factor += duration > 0f ? _direction * delta / duration : _direction;

		if (style == Style.Loop)
		{
			if (_factor > 1f) _factor -= Mathf.Floor(_factor);
			else if (_factor < 0f) _factor -= Mathf.Floor(_factor);
		}
		else if (style == Style.PingPong)
		{
			if (_factor > 1f)
			{
				_factor = 1f - (_factor - Mathf.Floor(_factor));
				_direction = -_direction;
			}
			else if (_factor < 0f)
			{
				_factor = -_factor;
				_factor -= Mathf.Floor(_factor);
				_direction = -_direction;
			}
		}

		if (style == Style.Once && (duration <= 0f || _factor >= 1f && _direction > 0f || _factor <= 0f && _direction < 0f))
		{
			_factor = Mathf.Clamp01(_factor);
			Sample(_factor, true);
			enabled = false;
			if (current != this)
			{
				UITweener before = current;
				current = this;
				try
				{
					EventDelegate.Execute(onFinished);
				}
				finally
				{
					current = before;
				}
			}
		}
		else
		{
			Sample(_factor, false);
		}
	}

	/// <summary>Applies the tween at factor (clamped to 0..1).</summary>
	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	/// <summary>Plays on from the current factor, enabling the tweener; the first step runs at once.</summary>
	public void Play(bool forward)
	{
		_direction = forward ? 1f : -1f;
		if (!enabled)
		{
			enabled = true;
			_started = false;
		}
		DoUpdate();
	}

	/// <summary>Back to the start of the current direction (0 forward, 1 in reverse), applied at once.</summary>
	public void ResetToBeginning()
	{
		_started = false;
		_factor = _direction < 0f ? 1f : 0f;
		Sample(_factor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}
