// Stand-in for Spine's ExposedList (Spine runtime): a list whose backing array is open to callers.
namespace Spine
{
	public class ExposedList<T>
	{
		/// <summary>Exactly Count long, so callers may walk the whole array.</summary>
		public T[] Items = new T[0];
	}
}
