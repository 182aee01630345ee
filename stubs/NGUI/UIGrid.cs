// Stand-in for NGUI's UIGrid: lays out its active children in cells on Reposition; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	/// <summary>Children per line; 0 puts all of them on one line.</summary>
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>Kept; children are placed at once either way.</summary>
	public bool animateSmoothly;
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
		int x = 0;
		int y = 0;
		foreach (Transform t in GetChildList())
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
