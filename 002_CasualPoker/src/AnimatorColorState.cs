/*
 * Maps three result methods (victory, defeat, draw) to animator triggers whose names are set in
 * the Inspector, firing them on an Animator found on another object during Awake.
 */
using UnityEngine;

public class AnimatorColorState : MonoBehaviour
{
    [SerializeField] protected GameObject ObjectWithAnimator;
    
    private Animator ObjectAnimator;

    [SerializeField] protected string Color0;
    [SerializeField] protected string Color1;
    [SerializeField] protected string Color2;

    private void Awake()
    {
        ObjectAnimator = ObjectWithAnimator.GetComponent<Animator>();
    }


    #region AnimatorReaction

    /// <summary>
    /// Never called in this class; reached by name from outside, which the attribute marks.
    /// </summary>
    [JetBrains.Annotations.UsedImplicitly]
    private void ColorVictory()
    {
        ObjectAnimator.SetTrigger(Color0);
    }

    [JetBrains.Annotations.UsedImplicitly]
    private void ColorDefeat()
    {
        ObjectAnimator.SetTrigger(Color1);
    }

    [JetBrains.Annotations.UsedImplicitly]
    private void ColorDraw()
    {
        ObjectAnimator.SetTrigger(Color2);
    }

    #endregion
}
