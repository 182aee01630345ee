// Stand-in for NGUI's UILabel: keeps its text, font size and effect; no text is laid out or drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }

	private string _text = "";

	public string text
	{
		get { return _text; }
		set { _text = value ?? ""; }
	}

	public int fontSize { get; set; } = 16;
	public Effect effectStyle { get; set; }
	public int overflowWidth { get; set; }

	/// <summary>The text is never laid out into glyphs, so no link lies under any point: always null.</summary>
	public string GetUrlAtPosition(Vector3 worldPos)
	{
		return null;
	}
}
