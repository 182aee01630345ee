// Stand-in for NGUI's NGUITools: helpers for children, components and cameras of the UI.
using UnityEngine;

public static class NGUITools
{
	/// <summary>The component of type T on go, added first when go has none.</summary>
	public static T AddMissingComponent<T>(this GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		return comp;
	}

	/// <summary>A copy of prefab under parent, at the parent's origin with no rotation or scale, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.SetParent(parent.transform, false);
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>The first enabled camera whose culling mask draws the layer; null when none does.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int layerMask = 1 << layer;
		foreach (Camera cam in Object.FindObjectsOfType<Camera>())
		{
			if (cam.enabled && (cam.cullingMask & layerMask) != 0) return cam;
		}
		return null;
	}

	/// <summary>Widgets here keep no link to a panel (nothing is drawn), so a new parent needs no notice.</summary>
	public static void MarkParentAsChanged(GameObject go) { }
}
