/*
 * Gives this object's Animator a random playback speed once at Start.
 */
using UnityEngine;

public class AnimatorRandomSpeed : MonoBehaviour
{
    private Animator _objectAnimator;
    [SerializeField] private float SpeedMinimum = 1f;
    [SerializeField] private float SpeedMaximum = 1f;

    private void Start()
    {
        RandomSpeed();
    }

    private void RandomSpeed()
    {
        if (_objectAnimator == null)
            _objectAnimator = GetComponent<Animator>();
        
        if (_objectAnimator != null)
            _objectAnimator.speed = Random.Range(SpeedMinimum, SpeedMaximum);
    }
}
