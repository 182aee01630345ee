/*
 * Copies a Spine skeleton's animation names once and answers lookups ignoring case, returning the
 * name spelled as in the skeleton so it can be passed back to Spine.
 */
using Spine;
using System;

namespace CasualPoker.View.SceneViews.Battle.Heroes
{
    public class AnimationNamesList
    {
        private readonly String[] _names;


        public AnimationNamesList(SkeletonData skeletonData)
        {
            Animation[] anims = skeletonData.Animations.Items;

            // Sized from Count rather than from Items, since Items is the list's backing array.
            _names = new String[skeletonData.Animations.Count];

            for (int i = 0; i < _names.Length; i++)
            {
                _names[i] = anims[i].Name;
            }
        }



        public bool HasAnimation(string animName)
        {
            return GetExactAnimName(animName) != null;
        }


        public string GetExactAnimName(string animName)
        {
            // A linear scan in which the first case-insensitive match wins.
            foreach (string animInTheHero in _names)
            {
                if (AreSameNames(animInTheHero, animName))
                {
                    return animInTheHero;
                }
            }

            return null;
        }


        public static bool AreSameNames(string animName1, string animName2)
        {
            return animName1.Equals(animName2, StringComparison.OrdinalIgnoreCase);
        }
    }
}
