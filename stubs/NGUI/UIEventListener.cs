// Stand-in for NGUI's UIEventListener: turns the messages UICamera sends to an object into delegate calls.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public VoidDelegate onDragStart;
	public VectorDelegate onDrag;
	public VoidDelegate onDragEnd;

	private void OnClick() { if (onClick != null) onClick(gameObject); }
	private void OnDragStart() { if (onDragStart != null) onDragStart(gameObject); }
	private void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
	private void OnDragEnd() { if (onDragEnd != null) onDragEnd(gameObject); }

	/// <summary>The listener of go, added on the first call.</summary>
	public static UIEventListener Get(GameObject go)
	{
		return NGUITools.AddMissingComponent<UIEventListener>(go);
	}
}
