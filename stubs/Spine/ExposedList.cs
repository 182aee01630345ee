// Stand-in for Spine's ExposedList (Spine runtime): a list whose backing array is open to callers.
using System;

namespace Spine
{
	public class ExposedList<T>
	{
		/// <summary>Exactly Count long, so callers may walk the whole array.</summary>
		public T[] Items = new T[0];

		public int Count { get { return Items.Length; } }

		public void Add(T item)
		{
			T[] items = new T[Items.Length + 1];
			Array.Copy(Items, items, Items.Length);
			items[Items.Length] = item;
			Items = items;
		}
	}
}
