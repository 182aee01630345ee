// Stand-in for Spine's ExposedList (Spine runtime): a list whose backing array is open to callers.
namespace Spine
{
	public class ExposedList<T>
	{
		/// <summary>The backing array; callers read its first Count entries. Here it is exactly Count long.</summary>
		public T[] Items = new T[0];
		public int Count { get { return Items.Length; } }
	}
}
