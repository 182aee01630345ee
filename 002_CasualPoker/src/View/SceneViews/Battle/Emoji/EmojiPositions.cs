/*
 * Scene anchors where EmojiController places the spawned button, emoji views and selection list,
 * plus the hero loader it hands to the opponent view.
 */
using CasualPoker.View.SceneViews.Battle.Heroes;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Emoji
{
    public class EmojiPositions : MonoBehaviour
    {
        public Transform buttonParent;

        public Transform userEmojiParent;

        public Transform opponentEmojiParent;

        public Transform emojiListParent;

        public HeroLoader heroLoader;
    }
}
