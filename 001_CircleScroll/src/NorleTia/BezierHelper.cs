using UnityEngine;

namespace NorleTia
{
	public static class BezierHelper
	{
		/// <summary>
		/// Возвращает ожидаемую точку Безье по параметру.
		/// Кривая может быть двух и трех точечной (должна быть размерности 3 или 4)
		/// </summary>
		/// <param name="curve">Кривая Безье.</param>
		/// <param name="t">Контрольная точка [0-1].</param>
		public static Vector3 GetPoint(Vector3[] curve, float t)
		{
			// Three points give a quadratic curve, four a cubic; any other length throws.
			if(curve.Length == 3)
			{
				return GetPoint(curve[0], curve[1], curve[2], t);
			}
			else if(curve.Length == 4)
			{
				return GetPoint(curve[0], curve[1], curve[2], curve[3], t);
			}
			throw new System.Exception("[BezierHelper] wrong curve points number: " + curve.Length);
		}

		/// <summary>
		/// Возвращает первую производную по t. Кривая может быть двух и трех точечной 
		/// (должна быть размерности 3 или 4)
		/// </summary>
		/// <param name="curve">Кривая Безье.</param>
		/// <param name="t">Контрольная точка [0-1].</param>
		public static Vector3 GetFirstDerivative(Vector3[] curve, float t)
		{
			if(curve.Length == 3)
			{
				return GetFirstDerivative(curve[0], curve[1], curve[2], t);
			}
			else if(curve.Length == 4)
			{
				return GetFirstDerivative(curve[0], curve[1], curve[2], curve[3], t);
			}
			throw new System.Exception("[BezierHelper] wrong curve points number: " + curve.Length);
		}

		public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, float t)
		{
			// t outside [0, 1] returns an end point rather than extrapolating.
			t = Mathf.Clamp01(t);
			float oneMinusT = 1f - t;
			// Example: t = 0.5 gives 0.25·p0 + 0.5·p1 + 0.25·p2.
			return oneMinusT * oneMinusT * p0 + 2f * oneMinusT * t * p1 + t * t * p2;
		}

		public static Vector3 GetFirstDerivative(Vector3 p0, Vector3 p1, Vector3 p2, float t)
		{
			return 2f * (1f - t) * (p1 - p0) + 2f * t * (p2 - p1);
		}

		public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
		{
			t = Mathf.Clamp01(t);
			float oneMinusT = 1f - t;
			return oneMinusT * oneMinusT * oneMinusT * p0 + 3f * oneMinusT * oneMinusT * t * p1 + 3f * oneMinusT * t * t * p2 + t * t * t * p3;
		}

		public static Vector3 GetFirstDerivative(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
		{
			t = Mathf.Clamp01(t);
			float oneMinusT = 1f - t;
			// At t = 0 this is 3·(p1 − p0), so the curve leaves p0 heading towards p1; at t = 1 it
			// is 3·(p3 − p2).
			return
				3f * oneMinusT * oneMinusT * (p1 - p0) +
				6f * oneMinusT * t * (p2 - p1) +
				3f * t * t * (p3 - p2);
		}
	}
}
