using UnityEngine;
namespace math
{
/// <summary>
/// Интервал.
/// </summary>
public struct Diapason
	{
	/// <summary>
	/// Левая граница интервала.
	/// </summary>
	public float a;

	/// <summary>
	/// Правая граница интервала.
	/// </summary>
	public float b;

	/// <summary>
	/// Инициализирует интервал по двум точкам.
	/// </summary>
	/// <param name="aValue">Левая граница.</param>
	/// <param name="bValue">Правая граница.</param>
	public Diapason(float aValue, float bValue)
		{
		// a and b may come in either order; min, max, length and Clamp do not depend on it.
		a = aValue;
		b = bValue;
		}

	/// <summary>
	/// Меньшая из границ интервала.
	/// </summary>
	/// <value>Меньшая граница.</value>
	public float min
		{
		get { return a < b ? a : b; }
		}

	/// <summary>
	/// Большая из границ интервала.
	/// </summary>
	/// <value>Большая граница.</value>
	public float max
		{
		get { return a > b ? a : b; }
		}

	/// <summary>
	/// Длина интервала.
	/// </summary>
	/// <value>Длина.</value>
	public float length
		{
		get { return Mathf.Abs(a - b); }
		}

	/// <summary>
	/// Центр интервала.
	/// </summary>
	/// <value>Центр.</value>
	public float center
		{
		get { return (a + b) * 0.5f; }
		}

	/// <summary>
	/// Меняет знаки границ интервала на обратные.
	/// </summary>
	public void InverseSign()
		{
		// Negating swaps which bound is smaller: [1, 3] becomes [-1, -3], with min -3.
		a = -a;
		b = -b;
		}

	/// <summary>
	/// Проверяет, принадлежит ли указанная точка интервалу.
	/// </summary>
	/// <param name="value">Точка.</param>
	public bool Contains(float value)
		{
		// Both ends are included; a zero-length interval contains only its one point.
		return value >= min && value <= max;
		}

	/// <summary>
	/// Проверяет, принадлежит ли указанная точка интервалу, исключая его края, то есть min &lt; value &lt; max.
	/// </summary>
	/// <param name="value">Точка.</param>
	public bool ContainsStrict(float value)
		{
		return value > min && value < max;
		}

	/// <summary>
	/// Ограничивает точку интервалом.
	/// </summary>
	/// <returns>Принадлежащая интервалу точка.</returns>
	/// <param name="value">Точка</param>
	public float Clamp(float value)
		{
		return Mathf.Clamp(value, min, max);
		}

	/// <summary>
	/// Если точка не принадлежит интервалу, ограничивает её интервалом. Работает с буфером.
	/// </summary>
	/// <returns><c>true</c> Если буфер был изменён.</returns>
	/// <param name="value">Буфер</param>
	public bool TryClamp(ref float value)
		{
		// Also returns true when value already equals a bound, even though it is left unchanged.
		if (value <= min)
			{
			value = min;
			return true;
			}

		if (value >= max)
			{
			value = max;
			return true;
			}

		return false;
		}

	public override string ToString()
		{
		return string.Format("[Diapason: a={0}, b={1}]", a, b);
		}
	}
}
