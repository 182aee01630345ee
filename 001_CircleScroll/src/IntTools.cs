/// <summary>
/// Rounds ints to powers of two by bit smearing: RoundUp turns 5 into 8, and RoundDown turns 5 into
/// 4.
/// </summary>
public class IntTools
{
	static public int RoundUpPowerOf2( int v)
	{
		v--;
		v |= v >> 1;
		v |= v >> 2;
		v |= v >> 4;
		v |= v >> 8;
		v |= v >> 16;
		v++;
		return v;	
	}
	public static bool IsPowerOf2(int v) 
	{
		return v != 0 && (v & (~v + 1)) == v;
	}
	public static int RoundDownPowerOf2(int v) 
	{
		if (IsPowerOf2(v))
			return v;
		return RoundUpPowerOf2(v) >> 1;
	}
}
