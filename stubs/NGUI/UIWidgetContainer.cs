// Stand-in for NGUI's base of UIGrid and UITable: lays out the active children on Reposition; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
	public bool hideInactive = true;

	private bool _reposition;

	/// <summary>Set to lay the children out on the next Update.</summary>
	public bool repositionNow { set { if (value) _reposition = true; } }

	private void Start()
	{
		Reposition();
	}

	private void Update()
	{
		if (_reposition) Reposition();
	}

	/// <summary>The children that take part in the layout, in sibling order.</summary>
	public List<Transform> GetChildList()
	{
		var list = new List<Transform>();
		Transform myTrans = transform;
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		return list;
	}

	public void Reposition()
	{
		_reposition = false;
		LayOut(GetChildList());
	}

	protected abstract void LayOut(List<Transform> children);
}
