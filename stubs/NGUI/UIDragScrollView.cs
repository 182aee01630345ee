// Stand-in for NGUI's UIDragScrollView: passes the presses and drags its object gets on to the scroll view above it.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	private void Start()
	{
		if (scrollView == null) scrollView = GetComponentInParent<UIScrollView>();
	}

	private void OnPress(bool pressed)
	{
		if (enabled && scrollView != null) scrollView.Press(pressed);
	}

	private void OnDrag(Vector2 delta)
	{
		if (enabled && scrollView != null) scrollView.Drag();
	}
}
