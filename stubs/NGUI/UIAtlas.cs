// Stand-in for NGUI's UIAtlas: the list of sprites an atlas holds; no texture is kept.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		foreach (var sp in spriteList)
		{
			if (sp.name == name) return sp;
		}
		return null;
	}
}
