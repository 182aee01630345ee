using UnityEngine;

/// <summary>
/// Sprite drawn with one of the project's shader variants (normal, grey, ...); the type chosen
/// is kept on the sprite for its material.
/// </summary>
public class ExtShaderUISprite : UISprite
{
    /// <summary>
    /// The shader variants; callers name some of them in more than one way, so the other names
    /// are aliases of the same value.
    /// </summary>
    public enum EShaderType
    {
        Normal = 0,
        Gray = 1,
        GreyScale = 2,
        INORMAL_CART = 3,

        Default = Normal,
        NORMAL = Normal,
        Simple = Normal,
        GRAY = Gray,
        BlackAndWhite = GreyScale
    }

    [SerializeField]
    protected EShaderType _shaderType = EShaderType.Normal;

    public EShaderType shaderType
    {
        get { return _shaderType; }
        set { _shaderType = value; }
    }
}
