// Stand-in for NGUI's UISprite: keeps its atlas and sprite name; nothing is drawn.
public class UISprite : UIBasicSprite
{
	public UIAtlas atlas { get; set; }
	public string spriteName { get; set; }

	/// <summary>Takes the size of the sprite's entry in the atlas, when the atlas has one.</summary>
	public void MakePixelPerfect()
	{
		UISpriteData sp = atlas != null ? atlas.GetSprite(spriteName) : null;
		if (sp == null) return;
		width = sp.width;
		height = sp.height;
	}
}
