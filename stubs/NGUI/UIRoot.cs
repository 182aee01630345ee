// Stand-in for NGUI's UIRoot: the top of a UI hierarchy; scales the UI to a fixed height.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	/// <summary>UI units per screen pixel.</summary>
	public float pixelSizeAdjustment
	{
		get { return Screen.height > 1 ? (float)manualHeight / Screen.height : 1f; }
	}
}
