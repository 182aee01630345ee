// Stand-in for NGUI's UISpriteData: one sprite entry of an atlas (name and size).
public class UISpriteData
{
	public string name = "Sprite";
	public int width;
	public int height;
}
