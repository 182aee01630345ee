// Stand-in for NGUI's UIScrollView: moves its transform and its panel's clip offset against each other; touches come from UICamera's stand-in calls.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public OnDragNotification onDragStarted;

	private UIPanel _panel;
	private bool _pressed;
	private bool _dragStarted;

	/// <summary>True from the first move of a pressed touch until its release.</summary>
	public bool isDragging { get { return _pressed && _dragStarted; } }

	public UIPanel panel
	{
		get
		{
			if (_panel == null) _panel = GetComponent<UIPanel>();
			return _panel;
		}
	}

	public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
	public bool canMoveVertically { get { return movement != Movement.Horizontal; } }

	/// <summary>Bounds of the content widgets in the scroll view's local space, worked out on each call.</summary>
	public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform); } }

	/// <summary>A touch went down (true) or up (false) on the content; on release the content is brought back within bounds.</summary>
	public void Press(bool pressed)
	{
		if (pressed)
		{
			DisableSpring();
			_pressed = true;
			_dragStarted = false;
		}
		else
		{
			_pressed = false;
			_dragStarted = false;
			RestrictWithinBounds(false);
		}
	}

	/// <summary>Moves the content by the current touch's delta, along the directions it scrolls in.</summary>
	public void Drag()
	{
		UICamera.MouseOrTouch touch = UICamera.currentTouch;
		if (!_pressed || touch == null) return;
		if (!_dragStarted)
		{
			_dragStarted = true;
			if (onDragStarted != null) onDragStarted();
		}
		var offset = new Vector3(canMoveHorizontally ? touch.delta.x : 0f, canMoveVertically ? touch.delta.y : 0f, 0f);
		MoveRelative(offset);
	}

	/// <summary>Stops a running SpringPanel on the scroll view.</summary>
	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	/// <summary>Bounds are never cached, so there is nothing to drop.</summary>
	public void InvalidateBounds() { }

	/// <summary>Moves the content so that its top-left corner meets the clip region's.</summary>
	public void ResetPosition()
	{
		SetDragAmount(0f, 0f, false);
	}

	/// <summary>
	/// Scrolls to a fraction of the scrollable range: x 0 = left edge, 1 = right; y 0 = top, 1 = bottom.
	/// With updateScrollbars only the clip offset is set, as NGUI does when a scroll bar drives the view.
	/// </summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		Bounds b = bounds;
		if (p == null || b.min.x == b.max.x || b.min.y == b.max.y) return;

		Vector4 clip = p.finalClipRegion;
		float hx = clip.z * 0.5f;
		float hy = clip.w * 0.5f;
		float left = b.min.x + hx;
		float right = b.max.x - hx;
		float bottom = b.min.y + hy;
		float top = b.max.y - hy;
		if (left > right) left = right = (left + right) * 0.5f;
		if (bottom > top) bottom = top = (bottom + top) * 0.5f;

		float ox = Mathf.Lerp(left, right, x);
		float oy = Mathf.Lerp(top, bottom, y);

		if (!updateScrollbars)
		{
			Vector3 pos = transform.localPosition;
			if (canMoveHorizontally) pos.x += clip.x - ox;
			if (canMoveVertically) pos.y += clip.y - oy;
			transform.localPosition = pos;
		}
		if (canMoveHorizontally) clip.x = ox;
		if (canMoveVertically) clip.y = oy;
		Vector4 cr = p.baseClipRegion;
		p.clipOffset = new Vector2(clip.x - cr.x, clip.y - cr.y);
	}

	/// <summary>Moves the content by relative, and the clip offset the other way so the clip region stays put.</summary>
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null)
		{
			Vector2 co = p.clipOffset;
			co.x -= relative.x;
			co.y -= relative.y;
			p.clipOffset = co;
		}
	}

	/// <summary>
	/// Moves the content back inside the clip region when it has left it; instant moves at once,
	/// otherwise a SpringPanel takes it there. True when a move was needed.
	/// </summary>
	public bool RestrictWithinBounds(bool instant)
	{
		UIPanel p = panel;
		if (p == null) return false;
		Bounds b = bounds;
		Vector4 clip = p.finalClipRegion;
		Vector2 offset = ConstrainOffset(
			new Vector2(b.min.x, b.min.y), new Vector2(b.max.x, b.max.y),
			new Vector2(clip.x - clip.z * 0.5f, clip.y - clip.w * 0.5f),
			new Vector2(clip.x + clip.z * 0.5f, clip.y + clip.w * 0.5f));
		if (!canMoveHorizontally) offset.x = 0f;
		if (!canMoveVertically) offset.y = 0f;
		if (offset.sqrMagnitude <= 0.1f) return false;

		var constraint = new Vector3(offset.x, offset.y, 0f);
		if (instant)
		{
			MoveRelative(constraint);
		}
		else
		{
			SpringPanel.Begin(gameObject, transform.localPosition + constraint, 13f);
		}
		return true;
	}

	/// <summary>
	/// The shift that brings the content rect into the area; content larger than the area may move
	/// until its edges meet the area's edges.
	/// </summary>
	private static Vector2 ConstrainOffset(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
	{
		var offset = Vector2.zero;
		for (int i = 0; i < 2; ++i)
		{
			float contentSize = maxRect[i] - minRect[i];
			float areaSize = maxArea[i] - minArea[i];
			float lo = minArea[i];
			float hi = maxArea[i];
			if (contentSize > areaSize)
			{
				float diff = contentSize - areaSize;
				lo -= diff;
				hi += diff;
			}
			float shift = 0f;
			if (minRect[i] < lo) shift += lo - minRect[i];
			if (maxRect[i] > hi) shift -= maxRect[i] - hi;
			offset[i] = shift;
		}
		return offset;
	}
}
