// Stand-in for NGUI's SpringPanel: springs a scrolled panel to a target position over the engine's unscaled time, moving its clip offset against it.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	private void Update()
	{
		Transform trans = transform;
		Vector3 before = trans.localPosition;
		Vector3 after = NGUIMath.SpringLerp(before, target, strength, Time.unscaledDeltaTime);
		bool finished = false;
		if ((after - target).sqrMagnitude < 0.01f)
		{
			after = target;
			enabled = false;
			finished = true;
		}
		trans.localPosition = after;

		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector3 offset = after - before;
			Vector2 co = panel.clipOffset;
			co.x -= offset.x;
			co.y -= offset.y;
			panel.clipOffset = co;
		}

		if (finished && onFinished != null) onFinished();
	}

	/// <summary>Starts (or retargets) the spring on go; onFinished is cleared.</summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = NGUITools.AddMissingComponent<SpringPanel>(go);
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
