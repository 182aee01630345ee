// Stand-in for NGUI's NGUIMath: widget bounds and spring easing, computed from the widgets' kept sizes, pivots and transforms.
using UnityEngine;

public static class NGUIMath
{
	/// <summary>
	/// Bounds of the active, enabled widgets under trans (itself included), in trans's local space.
	/// Zero bounds when there is no widget.
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		return CalculateBounds(trans, trans);
	}

	/// <summary>The same bounds in world space.</summary>
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		return CalculateBounds(trans, null);
	}

	private static Bounds CalculateBounds(Transform trans, Transform relativeTo)
	{
		bool found = false;
		Vector3 min = Vector3.zero;
		Vector3 max = Vector3.zero;
		foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled) continue;
			foreach (Vector3 corner in w.worldCorners)
			{
				Vector3 p = relativeTo != null ? relativeTo.InverseTransformPoint(corner) : corner;
				if (!found)
				{
					min = p;
					max = p;
					found = true;
				}
				else
				{
					min = Vector3.Min(min, p);
					max = Vector3.Max(max, p);
				}
			}
		}
		var b = new Bounds(min, Vector3.zero);
		b.Encapsulate(max);
		return b;
	}

	/// <summary>How far (0..1) a spring of the given strength closes the gap in deltaTime seconds.</summary>
	public static float SpringLerp(float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		float step = Mathf.Clamp01(0.001f * strength);
		return 1f - (float)System.Math.Pow(1f - step, ms);
	}

	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		return Vector3.Lerp(from, to, SpringLerp(strength, deltaTime));
	}
}
