// Stand-in for NGUI's UIRect: base of widgets and panels; keeps alpha and caches its GameObject and Transform. Nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	public GameObject cachedGameObject { get { return gameObject; } }
	public Transform cachedTransform { get { return transform; } }

	/// <summary>Anchors come from scene data, which the stand-in has none of, so there is nothing to update.</summary>
	public void ResetAndUpdateAnchors() { }
}
