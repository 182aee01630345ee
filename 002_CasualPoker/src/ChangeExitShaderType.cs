/*
 * Switches another object's ExtShaderUISprite between Simple and Gray shader types through two
 * private handlers invoked by name.
 */
using UnityEngine;

public class ChangeExitShaderType : MonoBehaviour
{
    [SerializeField] protected GameObject ObjectWithShader;
    
    private ExtShaderUISprite ObjectShader;

    private void Awake()
    {
        // Found in Awake so the handlers can use it without looking it up on each call.
        ObjectShader = ObjectWithShader.GetComponent<ExtShaderUISprite>();
    }


    #region AnimatorReaction

    [JetBrains.Annotations.UsedImplicitly]
    private void ShaderSimple()
    {
        ObjectShader.shaderType = ExtShaderUISprite.EShaderType.Simple;
    }

    [JetBrains.Annotations.UsedImplicitly]
    private void ShaderGrey()
    {
        ObjectShader.shaderType = ExtShaderUISprite.EShaderType.Gray;
    }
    #endregion
}
