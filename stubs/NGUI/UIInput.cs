// Stand-in for NGUI's UIInput: a text field's value with change and submit callbacks; shows its value (or the default text) on its label.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	/// <summary>The input whose callbacks are running.</summary>
	public static UIInput current;

	public UILabel label;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	private string _value = "";
	private string _defaultText = "";

	/// <summary>Shown on the label while the value is empty.</summary>
	public string defaultText
	{
		get { return _defaultText; }
		set
		{
			_defaultText = value ?? "";
			UpdateLabel();
		}
	}

	/// <summary>The typed text; a change runs onChange.</summary>
	public string value
	{
		get { return _value; }
		set
		{
			string v = value ?? "";
			if (_value == v) return;
			_value = v;
			UpdateLabel();
			Run(onChange);
		}
	}

	private void Run(List<EventDelegate> list)
	{
		if (current != null) return;
		current = this;
		try
		{
			EventDelegate.Execute(list);
		}
		finally
		{
			current = null;
		}
	}

	private void UpdateLabel()
	{
		if (label != null) label.text = string.IsNullOrEmpty(_value) ? _defaultText : _value;
	}
}
