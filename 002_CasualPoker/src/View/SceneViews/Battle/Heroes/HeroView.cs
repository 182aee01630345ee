/*
 * Plays a hero's Spine animations. Start indexes the skeleton's animation names, subscribes to
 * completion and starts the first idle; after that, each finished animation queues the next idle.
 * TryRunAnimation matches names ignoring case, plays on track 0 without looping, and returns false
 * for unknown names or when called before Start.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Heroes
{
    public class HeroView : MonoBehaviour
    {
        public SkeletonAnimation skeletonAnimation;



        private AnimationNamesList _animationNames;
        private HeroIdleAnimation _idleAnimation;



        private void Start()
        {

            _animationNames = new AnimationNamesList(skeletonAnimation.state.Data.SkeletonData);
            _idleAnimation = new HeroIdleAnimation(_animationNames);

            skeletonAnimation.state.Complete += OnAnimationComplete;

            TryRunAnimation(_idleAnimation.GetStartAnimationName());
        }


        private void OnDestroy()
        {
            if (skeletonAnimation != null)
            {
                skeletonAnimation.state.Complete -= OnAnimationComplete;
            }
        }


        public bool TryRunAnimation(string animName)
        {
            string exactName = null;

            if (_animationNames != null)
            {
                exactName = _animationNames.GetExactAnimName(animName);
            }

            if (exactName != null)
            {
                // With no loop, each animation ends and raises Complete, which keeps the idle
                // cycle going; an emoji animation is followed by Idle0.
                skeletonAnimation.state.SetAnimation(0, exactName, false);
                return true;
            }
            else
            {
                return false;
            }
        }



        private void OnAnimationComplete(TrackEntry te)
        { //start random animation

            string nextAnimation = _idleAnimation.GetNextAnimationName(te.Animation.Name);

            bool _ = TryRunAnimation(nextAnimation);
        }
    }
}
