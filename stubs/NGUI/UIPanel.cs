// Stand-in for NGUI's UIPanel: keeps alpha, sorting order and its clip region and offset; nothing is drawn or clipped.
using UnityEngine;

public class UIPanel : UIRect
{
	public delegate void OnClippingMoved(UIPanel panel);

	/// <summary>Called whenever the clip offset changes.</summary>
	public OnClippingMoved onClipMove;

	private float _alpha = 1f;
	private Vector2 _clipOffset;

	public override float alpha
	{
		get { return _alpha; }
		set { _alpha = Mathf.Clamp01(value); }
	}

	public bool useSortingOrder { get; set; }
	public int sortingOrder { get; set; }

	/// <summary>Centre (x, y) and size (z, w) of the clip region before the offset.</summary>
	public Vector4 baseClipRegion { get; set; } = new Vector4(0f, 0f, 300f, 200f);

	public Vector2 clipOffset
	{
		get { return _clipOffset; }
		set
		{
			if (_clipOffset.x == value.x && _clipOffset.y == value.y) return;
			_clipOffset = value;
			if (onClipMove != null) onClipMove(this);
		}
	}

	/// <summary>The clip region with the offset applied, in the panel's local space.</summary>
	public Vector4 finalClipRegion
	{
		get
		{
			Vector4 cr = baseClipRegion;
			return new Vector4(cr.x + _clipOffset.x, cr.y + _clipOffset.y, cr.z, cr.w);
		}
	}
}
