/*
 * Abstract window base that only holds the serialized title, rarity, apply-type and description
 * widgets shared by ability card windows.
 */
using CasualPoker.View.Windows;
using UnityEngine;


namespace CasualPoker.View.SceneViews.Heroes.Abilities
{
    public abstract class BaseAbilityCardWindow : PokerBaseWindow
    {
        [Header("Main")] 
        [SerializeField] protected UILabel title;
        [SerializeField] protected UILabel rarity;
        [SerializeField] protected UILabel applyType;
        [SerializeField] protected UILabel descriptionHint;
        [SerializeField] protected UITable descriptionTable;
        [SerializeField] protected UILabel currentDescription;
    }
}
