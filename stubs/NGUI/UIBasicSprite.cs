// Stand-in for NGUI's UIBasicSprite: base of sprites and textures; keeps flip and fill amount.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	public enum Flip { Nothing, Horizontally, Vertically, Both }

	private float _fillAmount = 1f;

	public Flip flip { get; set; }

	public float fillAmount
	{
		get { return _fillAmount; }
		set { _fillAmount = Mathf.Clamp01(value); }
	}
}
