/*
 * Extends the card animations with a drag-mode wobble that rotates the transform back and forth
 * around Z between -1.2 and +1.2 degrees, one sweep every 0.12 seconds, looping until disabled or
 * reset.
 */
using DG.Tweening;
using UnityEngine;


namespace CasualPoker.View.SceneViews.Heroes.Cards
{
    public class AbilityCardDragAnimations : AbilityCardAnimations
    {
        private const float DRAG_MODE_ROT_ANGLE = 1.2f;
        private const float DRAG_MODE_CYCLE_TIME = 0.12f;

        private Tweener _dragModeTweener;
        
        public AbilityCardDragAnimations(Transform trans) : base(trans)
        {
        }

        public override void ResetAll()
        {
            // The wobble tween is killed and its field cleared before the base reset.
            KillTweener(ref _dragModeTweener);
            base.ResetAll();
        }

        public void EnableDragMode()
        {
            KillTweener(ref _dragModeTweener);
            _trans.localEulerAngles = new Vector3(0, 0, -DRAG_MODE_ROT_ANGLE);
            // A random delay of up to one cycle puts cards out of step; for a random value of 0.5
            // the wobble starts after 0.06 seconds. A loop count of -1 with Yoyo repeats forever,
            // going there and back.
            _dragModeTweener = _trans.DORotate(new Vector3(0, 0, DRAG_MODE_ROT_ANGLE), DRAG_MODE_CYCLE_TIME, RotateMode.Fast).SetDelay(Random.value * DRAG_MODE_CYCLE_TIME).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        }

        public void DisableDragMode()
        {
            KillTweener(ref _dragModeTweener);
            // Rotation snaps back to zero at once instead of easing back.
            _trans.localEulerAngles = Vector3.zero;
        }
    }
}
