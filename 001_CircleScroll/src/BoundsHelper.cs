/*
 * Geometry helpers for Unity Bounds: scaling about the center, projecting to a 2D Rect, and
 * building bounds from two corner points.
 */
using UnityEngine;

public static class BoundsHelper
{
	public static void Scale(ref Bounds b, float value)
	{
		// Expand grows the size by the given amount, so size*(value-1) leaves size*value with the
		// center fixed; size 2 and value 1.5 give a delta of 1 and a size of 3.
		Vector3 sizeDelta = b.size * (value - 1f);
		b.Expand(sizeDelta);
	}

	public static void Scale(ref Bounds b, Vector3 scale)
	{
		Vector3 sizeDelta = b.size;
		sizeDelta.x *= scale.x - 1f;
		sizeDelta.y *= scale.y - 1f;
		sizeDelta.z *= scale.z - 1f;
		b.Expand(sizeDelta);
	}

	public static Rect ToRect2D(this Bounds b)
	{
		return new Rect(b.min.x, b.min.y, b.size.x, b.size.y);
	}

	public static void ResetMinMax(this ref Bounds b)
	{
		b.SetMinMax(new Vector3(float.MaxValue, float.MaxValue), new Vector3(float.MinValue, float.MinValue));
	}

	/// <summary>
	/// Создает баунды вокруг двух точек. Точки это пересечения ограничивающих прямых.
	/// </summary>
	/// <param name="p1">Vector3.</param>
	/// <param name="p2">Vector3.</param>
	public static Bounds Create(Vector3 p1, Vector3 p2)
	{
		Vector3 size = p2 - p1;
		Vector3 center = p1 + size * 0.5f;

		// The absolute size makes point order irrelevant: p1=(2,0,0) and p2=(0,4,0) give center
		// (1,2,0) and size (2,4,0).
		Vector3 absSize = new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z));
		return new Bounds(center, absSize);
	}
}
