/*
 * Colour asset that maps each rarity to a colour set in the editor, with the colours below as
 * initial values.
 */
using CasualPoker.Model.Ability;
using UnityEngine;


namespace CasualPoker.View.SceneViews.Heroes.Abilities
{
    [CreateAssetMenu(fileName = "RarityColors", menuName = "Casual Poker/RarityColors")]
    public class RarityColors : ScriptableObject
    {
        /// <summary>
        /// With no initializer this is all-zero, hence transparent, unless the asset sets it, and
        /// RaritySprites hides sprites with zero alpha.
        /// </summary>
        [SerializeField] protected Color uncommon;
        [SerializeField] protected Color normal = new Color32(126, 126, 126, 255);
        [SerializeField] protected Color rare = new Color32(0, 143, 211, 255);
        [SerializeField] protected Color epic = new Color32(223, 0, 143, 255);
        [SerializeField] protected Color legendary = new Color32(255, 216, 0, 255);
        public Color Get(ERarity rarity)
        {
            switch (rarity)
            {
                case ERarity.Normal:
                    return normal;
                case ERarity.Uncommon:
                    return uncommon;
                case ERarity.Rare:
                    return rare;
                case ERarity.Epic:
                    return epic;
                case ERarity.Legendary:
                    return legendary;
                // A rarity without a case gets opaque black.
                default:
                    return new Color32(0, 0, 0, 255);
            }
        }
    }
}
