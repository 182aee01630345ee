/*
 * Vector extensions: per-component add and clamp, and 2D angle work in degrees.
 */
using UnityEngine;

public static class MathUtils
{
	public static Vector3 Add(this Vector3 vector, float addition)
	{
		return new Vector3(vector.x + addition, vector.y + addition, vector.z + addition);
	}

	public static Vector3 Add(this Vector3 vector, Vector2 addition)
	{
		return new Vector3(vector.x + addition.x, vector.y + addition.y, vector.z);
	}

	public static Vector3 FromFloat(float param)
	{
		return new Vector3(param, param, param);
	}

	public static Vector3 Clamp01(this Vector3 vector)
	{
		return new Vector3(Mathf.Clamp01(vector.x), Mathf.Clamp01(vector.y), Mathf.Clamp01(vector.z));
	}

	public static float AngleFromDirection(this Vector2 v)
	{
		// Gives degrees counterclockwise from +x, in the range -180..180; (0,1) gives 90 and
		// (-1,0) gives 180.
		return Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// Возвращает угол поворота направления v1 относительно направления v2.
	/// </summary>
	/// <param name="v1">V1.</param>
	/// <param name="v2">V2.</param>
	public static float AngleBetweenDirections(Vector2 v1, Vector2 v2)
	{
		// DeltaAngle gives the shortest signed turn from v1's angle to v2's: (1,0) to (0,1) gives
		// 90, and the reverse gives -90.
		return Mathf.DeltaAngle(AngleFromDirection(v1), AngleFromDirection(v2));
	}

	/// <summary>
	/// Возвращает вектор, полученный поворотом указанного.
	/// </summary>
	/// <param name="v">Вектор.</param>
	/// <param name="angle">Угол поворота.</param>
	public static Vector2 Rotate(this Vector2 v, float angle)
	{
		float a = angle * Mathf.Deg2Rad;
		float sina = Mathf.Sin(a);
		float cosa = Mathf.Cos(a);
		// Standard counterclockwise rotation; (1,0) rotated by 90 gives about (0,1), with tiny
		// float error from Cos.
		return new Vector2(v.x * cosa - v.y * sina, v.x * sina + v.y * cosa);
	}
}
