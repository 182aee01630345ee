using UnityEngine;

public static class FloatHelper
{
	public static bool EqualColor(this Color c1, Color c2)
	{
		return EqualFloats(c1.r, c1.g, c1.b, c1.a, c2.r, c2.g, c2.b, c2.a);
	}

	public static bool EqualVector3(this Vector3 v1, Vector3 v2)
	{
		return EqualFloats(v1.x, v1.y, v1.z, v2.x, v2.y, v2.z);
	}

	/// <summary>
	/// Сравнивает аналогичные компоненты списка float (x1 == x2, y1 == y2, z1 == z2...).
	/// </summary>
	/// <param name="values">Два набора чисел в одном списке. Длина списка должна быть кратна двум.</param>
	static bool EqualFloats(params float[] values)
	{
		// The first half is compared with the second half element by element, e.g. r1..a1 against
		// r2..a2. With an odd length the last value is ignored.
		int halflen = values.Length / 2;
		for (int i = 0; i < halflen; ++i)
		{
			if (!Mathf.Approximately(values[i], values[i + halflen]))
				return false;
		}
		return true;
	}
}
