/*
 * An editor-created settings asset that adds a draw color to the players' color settings it
 * inherits.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle
{
    [CreateAssetMenu(fileName = "BattleColorsSettings", menuName = "Casual Poker/BattleColorsSettings")]
    [UsedImplicitly]
    public class BattleColorSettings : PlayersColorSettings
    {
        public Color drawColor;
    }
}
