// Stand-in for NGUI's UICenterOnChild: springs the scroll view so a child sits in the middle of the panel and reports it.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public OnCenterCallback onCenter;

	private GameObject _centeredObject;

	private void Start()
	{
		Recenter();
	}

	/// <summary>Centres on the active child nearest to the middle of the panel.</summary>
	public void Recenter()
	{
		UIPanel panel = GetComponentInParent<UIPanel>();
		if (panel == null) return;
		Transform panelTrans = panel.cachedTransform;
		Vector4 clip = panel.finalClipRegion;
		Vector3 center = panelTrans.TransformPoint(new Vector3(clip.x, clip.y, 0f));

		Transform closest = null;
		float min = float.MaxValue;
		Transform trans = transform;
		for (int i = 0; i < trans.childCount; ++i)
		{
			Transform t = trans.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float sqr = (t.position - center).sqrMagnitude;
			if (sqr < min)
			{
				min = sqr;
				closest = t;
			}
		}
		if (closest != null) CenterOn(closest);
	}

	/// <summary>Springs the panel's scroll view so target comes to the panel's centre, then calls onCenter.</summary>
	public void CenterOn(Transform target)
	{
		UIPanel panel = GetComponentInParent<UIPanel>();
		if (panel == null || target == null) return;
		Transform panelTrans = panel.cachedTransform;
		UIScrollView scrollView = panel.GetComponent<UIScrollView>();
		Vector4 clip = panel.finalClipRegion;

		Vector3 localOffset = panelTrans.InverseTransformPoint(target.position) - new Vector3(clip.x, clip.y, 0f);
		if (scrollView != null)
		{
			if (!scrollView.canMoveHorizontally) localOffset.x = 0f;
			if (!scrollView.canMoveVertically) localOffset.y = 0f;
		}
		localOffset.z = 0f;

		SpringPanel.Begin(panel.cachedGameObject, panelTrans.localPosition - localOffset, springStrength);
		_centeredObject = target.gameObject;
		if (onCenter != null) onCenter(_centeredObject);
	}
}
