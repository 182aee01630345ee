// Stand-in for NGUI's UICamera: the global UI event hooks and message sending; there is no touch input.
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
}
