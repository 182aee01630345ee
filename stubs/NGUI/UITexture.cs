// Stand-in for NGUI's UITexture: keeps the texture and the part of it that it shows; nothing is drawn.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Texture mainTexture { get; set; }

	/// <summary>The part of the texture shown, in 0..1 texture coordinates.</summary>
	public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
}
