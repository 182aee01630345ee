/*
 * Picks idle animations named Idle0, Idle1 and so on. The constructor counts the consecutive names
 * that exist, starting at Idle0. When Idle0 finishes, a random idle is chosen, which may be Idle0
 * again; when any other animation finishes, play returns to Idle0.
 */
using System;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Heroes
{
    public class HeroIdleAnimation
    {
        private const String ANIM_NAME = "Idle[NUM]";



        private readonly AnimationNamesList _animationNames;
        private readonly int _idleAnimationsCount;



        public HeroIdleAnimation(AnimationNamesList animationNames)
        {
            _animationNames = animationNames;

            _idleAnimationsCount = GetIdleAnimationsCount();
        }



        public string GetStartAnimationName()
        {
            return GetAnimName(0);
        }


        public string GetNextAnimationName(string finishedAnimation)
        {
            string startAnimName = GetAnimName(0);

            if (AnimationNamesList.AreSameNames(startAnimName, finishedAnimation))
            {
                // The upper bound is exclusive: with Idle0 to Idle2 present the count is 3 and ids
                // 0 to 2 can be drawn; with a count of zero, Unity returns 0.
                int randomId = UnityEngine.Random.Range(0, _idleAnimationsCount);

                return GetAnimName(randomId);
            }

            return startAnimName;
        }



        /// <summary>
        /// Counting stops at the first gap: Idle0, Idle1 and Idle3 give a count of 2, so Idle3 is
        /// never picked.
        /// </summary>
        private int GetIdleAnimationsCount()
        {
            int count = 0;

            for (; ;)
            {
                string animName = GetAnimName(count);

                if (_animationNames.HasAnimation(animName))
                {
                    count++;
                }
                else
                {
                    return count;
                }
            }
        }


        private static string GetAnimName(int index)
        {
            return ANIM_NAME.Replace("[NUM]", index.ToString());
        }
    }
}
