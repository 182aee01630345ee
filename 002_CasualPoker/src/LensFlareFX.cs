/*
 * Fires a starting color trigger on this object's Animator in Awake, then on each physics step
 * turns every lens flare to face the same way as the target.
 */
using UnityEngine;

public class LensFlareFX : MonoBehaviour
{
    [SerializeField] protected Transform[] LensFlares;

    [SerializeField] protected Transform TargetTransform;
    
    private Animator LensFlareAnimator;
    
    [SerializeField] protected string DefaultColor = "ColorVictory";

    [JetBrains.Annotations.UsedImplicitly]
    private void FixedUpdate()
    {
        foreach (Transform TFlare in LensFlares)
        {
            // Copies the forward direction only; positions stay as they are.
            TFlare.forward = TargetTransform.transform.forward;
        }
    }



    #region AnimatorReaction

    [JetBrains.Annotations.UsedImplicitly]
    private void Awake()
    {
        LensFlareAnimator = GetComponent<Animator>();
        LensFlareAnimator.SetTrigger(DefaultColor);
    }
    #endregion
}
