// Stand-in for NGUI's EventDelegate: a callback kept in a list (button clicks, input changes, tween ends) and run by Execute.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	private readonly Callback _callback;

	public EventDelegate(Callback call)
	{
		_callback = call;
	}

	private void Execute()
	{
		if (_callback != null) _callback();
	}

	/// <summary>
	/// Runs the delegates of the list in order. One removed by an earlier one while the list runs is
	/// skipped; one added meanwhile runs next time.
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
		{
			if (del != null && list.Contains(del)) del.Execute();
		}
	}

	/// <summary>Replaces the whole list with this one callback.</summary>
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		var del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	/// <summary>Appends the callback unless the list already holds it.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list)
		{
			if (d != null && d._callback == callback) return d;
		}
		var del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate d = list[i];
			if (d != null && d._callback == callback)
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}
}
