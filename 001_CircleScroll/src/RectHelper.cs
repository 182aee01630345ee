using UnityEngine;

public static class RectHelper
{
	public static bool Intersect(this Rect one, Rect other)
	{
		// Comparisons are strict, so rects that only share an edge or corner count as
		// intersecting.
		if (one.xMax < other.xMin)
			return false;
		if (one.yMax < other.yMin)
			return false;
		if (other.xMax < one.xMin)
			return false;
		if (other.yMax < one.yMin)
			return false;
		return true;
	}

	public static bool Contains(this Rect one, Rect other)
	{
		// Edges are inclusive, so a rect contains itself.
		if (one.xMax < other.xMax)
			return false;
		if (one.yMax < other.yMax)
			return false;
		if (one.xMin > other.xMin)
			return false;
		if (one.yMin > other.yMin)
			return false;
		return true;
	}

	public static float GetArea(this Rect r)
	{
		return r.width * r.height;
	}
		
	public static void ExpandRect(ref Rect rect, float value)
	{
		// value is the total growth per axis: 10 moves each side out by 5.
		float half = value * 0.5f;
		rect.xMin -= half;
		rect.xMax += half;
		rect.yMin -= half;
		rect.yMax += half;
	}

	public static void AddOffset(ref Rect rect, RectOffset offset)
	{
		// top lowers yMin, so yMin is taken as the top edge, as in GUI coordinates with y pointing
		// down.
		rect.xMin	-= offset.left;
		rect.xMax	+= offset.right;
		rect.yMin	-= offset.top;
		rect.yMax	+= offset.bottom;
	}

	/// <summary>
	/// Если границы rect выходят за пределы borderRect, обрезает входной <see cref="Rect"/>
	/// </summary>
	/// <param name="borderRect">Граничный <see cref="Rect"/>.</param>
	/// <param name="inOutRect">Входной <see cref="Rect"/> (он же и выходной)</param>
	public static void Clamp(Rect borderRect, ref Rect inOutRect)
	{
		// If the rects do not overlap, max can end up below min and the size goes negative.
		inOutRect.xMin = Mathf.Max(inOutRect.xMin, borderRect.xMin);
		inOutRect.yMin = Mathf.Max(inOutRect.yMin, borderRect.yMin);

		inOutRect.xMax = Mathf.Min(inOutRect.xMax, borderRect.xMax);
		inOutRect.yMax = Mathf.Min(inOutRect.yMax, borderRect.yMax);
	}

	public static Rect JoinRects(Rect r1, Rect r2)
	{
		// Bounding rect of both; any gap between them is included.
		return new Rect() 
		{
			xMin = Mathf.Min(r1.xMin, r2.xMin),
			yMin = Mathf.Min(r1.yMin, r2.yMin),

			xMax = Mathf.Max(r1.xMax, r2.xMax),
			yMax = Mathf.Max(r1.yMax, r2.yMax)
		};
	}

	public static void Flip(ref Rect r, bool flipX, bool flipY)
	{
		if (flipX)
		{
			// Mirrors around 0 and swaps edges so min stays below max: x 1..3 becomes -3..-1.
			float tMin = -r.xMin;
			r.xMin = -r.xMax;
			r.xMax = tMin;
		}

		if (flipY)
		{
			float tMin = -r.yMin;
			r.yMin = -r.yMax;
			r.yMax = tMin;
		}
	}

	public static void RoundValues(ref Rect rect)
	{
		// Edges are rounded rather than position and size, so the width can change: 0.4..1.6
		// becomes 0..2.
		rect.xMin = Mathf.Round(rect.xMin);
		rect.yMin = Mathf.Round(rect.yMin);

		rect.xMax = Mathf.Round(rect.xMax);
		rect.yMax = Mathf.Round(rect.yMax);
	}

	/// <summary>
	/// Умножает размер и позицию на вектор (sx, sy).
	/// </summary>
	/// <param name="rect">Rect.</param>
	/// <param name="sx">Умножение по x.</param>
	/// <param name="sy">Умножение по y.</param>
	public static void Scale(ref Rect rect, float sx, float sy)
	{
		// Scales about the origin, so the position moves as well as the size.
		rect.x *= sx;
		rect.y *= sy;
		rect.width *= sx;
		rect.height *= sy;
	}

	/// <summary>
	/// Возвращает ближайшую к указанной точке точку на границах/внутри прямоугольника.
	/// </summary>
	/// <param name="fromPoint">Точка</param>
	public static Vector2 GetClosestPointFrom(this Rect r, Vector2 fromPoint)
	{
		// A point inside the rect is returned unchanged.
		return new Vector2()
		{
			x = Mathf.Clamp(fromPoint.x, r.xMin, r.xMax),
			y = Mathf.Clamp(fromPoint.y, r.yMin, r.yMax)
		};
	}
}
