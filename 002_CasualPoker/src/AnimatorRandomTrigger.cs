/*
 * Fires one trigger, picked at random from a configured list, on an Animator located in Awake on
 * another object.
 */
using UnityEngine;

public class AnimatorRandomTrigger : MonoBehaviour
{
    [SerializeField] protected GameObject ObjectWithAnimator;
    
    private Animator ObjectAnimator;

    [SerializeField] protected string[] TriggersArray;

    private void Awake()
    {
        ObjectAnimator = ObjectWithAnimator.GetComponent<Animator>();
    }


    #region AnimatorReaction

    [JetBrains.Annotations.UsedImplicitly]
    private void RandomTrigger()
    {
        // Integer Range excludes its maximum, so three names give index 0, 1 or 2.
        string TriggerString = TriggersArray[Random.Range(0,TriggersArray.Length)];
        ObjectAnimator.SetTrigger(TriggerString);
    }
	#endregion
}
