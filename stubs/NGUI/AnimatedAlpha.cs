// Stand-in for NGUI's AnimatedAlpha: copies its alpha onto the widget and panel of its object each frame.
using UnityEngine;

public class AnimatedAlpha : MonoBehaviour
{
	public float alpha = 1f;

	private void LateUpdate()
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = alpha;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.alpha = alpha;
	}
}
