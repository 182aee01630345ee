using UnityEngine;

/// <summary>
/// Shows a texture in a UITexture of another aspect ratio without stretching: the middle part of
/// the texture that has the widget's aspect is shown, the rest is clipped.
/// </summary>
public static class TextureSizeClip
{
    public static void UpdateImage(UITexture image, Texture texture)
    {
        image.mainTexture = texture;

        if (texture == null || texture.width <= 0 || texture.height <= 0 || image.width <= 0 || image.height <= 0)
        {
            image.uvRect = new Rect(0f, 0f, 1f, 1f);
            return;
        }

        float textureAspect = (float)texture.width / texture.height;
        float widgetAspect = (float)image.width / image.height;

        if (textureAspect > widgetAspect)
        {
            // Wider than the widget: the sides are clipped.
            float w = widgetAspect / textureAspect;
            image.uvRect = new Rect((1f - w) * 0.5f, 0f, w, 1f);
        }
        else
        {
            // Taller than the widget: top and bottom are clipped.
            float h = textureAspect / widgetAspect;
            image.uvRect = new Rect(0f, (1f - h) * 0.5f, 1f, h);
        }
    }
}
