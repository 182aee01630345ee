// Stand-in for NGUI's UIButton: on an OnClick message (as UICamera sends it) runs its onClick delegates while enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	/// <summary>The button whose onClick delegates are running.</summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	private bool _isEnabled = true;

	/// <summary>Whether the button takes clicks; a disabled component takes none either.</summary>
	public bool isEnabled
	{
		get { return enabled && _isEnabled; }
		set { _isEnabled = value; }
	}

	private void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try
		{
			EventDelegate.Execute(onClick);
		}
		finally
		{
			current = null;
		}
	}
}
