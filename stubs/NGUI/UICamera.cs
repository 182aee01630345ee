// Stand-in for NGUI's UICamera: the global UI event hooks and message sending; there is no touch input, so Click and Drag stand in for a tap and a swipe.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	/// <summary>One touch: what it is over and went down on, how far it moved last and in all.</summary>
	public class MouseOrTouch
	{
		public Vector2 delta;
		public Vector2 totalDelta;
		public GameObject current;
		public GameObject pressed;
	}

	public static VoidDelegate onClick;
	public static BoolDelegate onPress;
	public static VectorDelegate onDrag;
	public static VoidDelegate onDragEnd;

	/// <summary>The touch being handled; null outside of touch events.</summary>
	public static MouseOrTouch currentTouch;

	/// <summary>World position of the last touch.</summary>
	public static Vector3 lastWorldPosition = Vector3.zero;

	private static GameObject s_selected;

	/// <summary>The selected object; a change sends OnSelect(false) to the old one and OnSelect(true) to the new one.</summary>
	public static GameObject selectedObject
	{
		get { return s_selected; }
		set
		{
			if (s_selected == value) return;
			GameObject old = s_selected;
			s_selected = value;
			if (old != null) Notify(old, "OnSelect", false);
			if (value != null) Notify(value, "OnSelect", true);
		}
	}

	/// <summary>Sends the message funcName to the components of an active go.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy)
		{
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Stand-in only: what UICamera does for a touch pressed and released over go — press, select,
	/// release, then the global onClick hook and the OnClick message.
	/// </summary>
	public static void Click(GameObject go)
	{
		if (go == null) return;
		Press(go);
		Release(go);
		if (onClick != null) onClick(go);
		Notify(go, "OnClick", null);
		currentTouch = null;
	}

	/// <summary>
	/// Stand-in only: what UICamera does for a touch pressed on go, moved by delta and released
	/// (no click follows a drag).
	/// </summary>
	public static void Drag(GameObject go, Vector2 delta)
	{
		if (go == null) return;
		Press(go);
		Notify(go, "OnDragStart", null);
		currentTouch.delta = delta;
		currentTouch.totalDelta = delta;
		if (onDrag != null) onDrag(go, delta);
		Notify(go, "OnDrag", delta);
		if (onDragEnd != null) onDragEnd(go);
		Notify(go, "OnDragEnd", null);
		Release(go);
		currentTouch = null;
	}

	private static void Press(GameObject go)
	{
		lastWorldPosition = go.transform.position;
		currentTouch = new MouseOrTouch { current = go, pressed = go };
		if (onPress != null) onPress(go, true);
		Notify(go, "OnPress", true);
		selectedObject = go;
	}

	private static void Release(GameObject go)
	{
		if (onPress != null) onPress(go, false);
		Notify(go, "OnPress", false);
	}
}
