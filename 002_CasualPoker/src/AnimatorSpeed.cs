/*
 * Sets the assigned Animator to a fixed playback speed once, at Start.
 */
using UnityEngine;

public class AnimatorSpeed : MonoBehaviour
{
    [SerializeField] protected Animator ObjectWithAnimator;
    [SerializeField] protected float SpeedOfAnimator = 1.0f;

    private void Start()
    {
        ObjectWithAnimator.speed = SpeedOfAnimator;
    }
}
