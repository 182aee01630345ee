// Stand-in for NGUI's UIProgressBar: a value from 0 to 1 with change callbacks; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	/// <summary>The bar whose onChange delegates are running.</summary>
	public static UIProgressBar current;

	public Transform thumb;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	private float _value = 1f;

	/// <summary>Clamped to 0..1; a change runs onChange.</summary>
	public float value
	{
		get { return _value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (_value == v) return;
			_value = v;
			if (current != null) return;
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
			}
			finally
			{
				current = null;
			}
		}
	}
}
