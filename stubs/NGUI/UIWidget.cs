// Stand-in for NGUI's UIWidget: keeps colour, alpha, depth, size and pivot, and works out its corners from them; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	private Color _color = Color.white;

	public Color color { get { return _color; } set { _color = value; } }

	public override float alpha
	{
		get { return _color.a; }
		set { _color.a = value; }
	}

	public int depth { get; set; }
	public int width { get; set; } = 100;
	public int height { get; set; } = 100;

	/// <summary>The point of the rect that sits at the widget's position.</summary>
	public Pivot pivot { get; set; } = Pivot.Center;

	/// <summary>Nothing is drawn, so no widget is ever batched into a draw call: always null.</summary>
	public UIDrawCall drawCall { get { return null; } }

	/// <summary>Where the pivot lies in the rect: x 0 = left, 1 = right; y 0 = bottom, 1 = top.</summary>
	public Vector2 pivotOffset
	{
		get
		{
			int p = (int)pivot;
			return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
		}
	}

	/// <summary>Corners in local space: bottom-left, top-left, top-right, bottom-right.</summary>
	public Vector3[] localCorners
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * width;
			float y0 = -po.y * height;
			float x1 = x0 + width;
			float y1 = y0 + height;
			return new[]
			{
				new Vector3(x0, y0, 0f),
				new Vector3(x0, y1, 0f),
				new Vector3(x1, y1, 0f),
				new Vector3(x1, y0, 0f)
			};
		}
	}

	/// <summary>Corners in world space, in the order of localCorners.</summary>
	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] corners = localCorners;
			Transform t = cachedTransform;
			for (int i = 0; i < 4; ++i) corners[i] = t.TransformPoint(corners[i]);
			return corners;
		}
	}
}
