// Stand-in for NGUI's UITable: lays out its active children by their widget bounds on Reposition; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UITable : UIWidgetContainer
{
	public enum Direction { Down, Up }

	/// <summary>Children per row; 0 puts all of them in one row.</summary>
	public int columns;
	public Direction direction = Direction.Down;
	public Vector2 padding = Vector2.zero;

	/// <summary>
	/// Each child's widget bounds are placed in a cell as wide as the widest child of its column and as
	/// tall as the tallest child of its row, with padding on every side.
	/// </summary>
	protected override void LayOut(List<Transform> children)
	{
		int count = children.Count;
		if (count == 0) return;
		int cols = columns > 0 ? columns : count;
		int rows = (count + cols - 1) / cols;

		var bounds = new Bounds[count];
		var colWidth = new float[cols];
		var rowHeight = new float[rows];
		for (int i = 0; i < count; ++i)
		{
			bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(children[i]);
			Vector3 size = bounds[i].size;
			colWidth[i % cols] = Mathf.Max(colWidth[i % cols], size.x);
			rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], size.y);
		}

		float xOffset = 0f;
		float yOffset = 0f;
		for (int i = 0; i < count; ++i)
		{
			int col = i % cols;
			int row = i / cols;
			Bounds b = bounds[i];
			Vector3 pos = children[i].localPosition;
			pos.x = xOffset + padding.x + b.extents.x - b.center.x;
			pos.y = direction == Direction.Down
				? -(yOffset + padding.y) - b.extents.y - b.center.y
				: yOffset + padding.y + b.extents.y - b.center.y;
			children[i].localPosition = pos;

			xOffset += colWidth[col] + padding.x * 2f;
			if (col == cols - 1)
			{
				xOffset = 0f;
				yOffset += rowHeight[row] + padding.y * 2f;
			}
		}
	}
}
