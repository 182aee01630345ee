/*
 * Scale animations for an ability card's transform: selecting grows it to 1.2 times and
 * deselecting returns it to 1, each over 0.2 seconds. Each call kills the previous scale tween
 * first so two never run at once, and ResetAll kills every tween on the transform and resets it.
 */
using DG.Tweening;
using UnityEngine;


namespace CasualPoker.View.SceneViews.Heroes.Cards
{
    public class AbilityCardAnimations
    {
        private const float SELECTED_SCALE = 1.2f;
        private const float SCALE_ANIM_TIME = 0.2f;

        protected readonly Transform _trans;
        
        private Tweener _selectTweener;

        public AbilityCardAnimations(Transform trans)
        {
            _trans = trans;
        }

        public virtual void ResetAll()
        {
            _selectTweener = null;
            // DOKill stops every DOTween tween on the transform, including ones started by
            // subclasses.
            _trans.DOKill();
            TransformUtils.Reset(_trans);
        }
        
        public void Select()
        {
            KillTweener(ref _selectTweener);
            _selectTweener = _trans.DOScale(SELECTED_SCALE, SCALE_ANIM_TIME);
        }

        public void Deselect()
        {
            KillTweener(ref _selectTweener);
            _selectTweener = _trans.DOScale(1f, SCALE_ANIM_TIME);
        }

        /// <summary>
        /// Kills and nulls the tween so a later kill or reset does nothing to it.
        /// </summary>
        protected static void KillTweener(ref Tweener t)
        {
            if (t != null)
            {
                t.Kill();
                t = null;
            }
        }
    }
}
