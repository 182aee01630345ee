// Stand-in for NGUI's UIGrid: lays out its active children in cells on Reposition; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	/// <summary>Children per line; 0 puts all of them on one line.</summary>
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>Kept; children are placed at once either way.</summary>
	public bool animateSmoothly;

	protected override void LayOut(List<Transform> children)
	{
		int x = 0;
		int y = 0;
		foreach (Transform t in children)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
