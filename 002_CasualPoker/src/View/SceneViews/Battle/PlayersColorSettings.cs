/*
 * Asset holding the two colors that mark the user and the opponent.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle
{
    [CreateAssetMenu(fileName = "PlayersColorSettings", menuName = "Casual Poker/PlayersColorSettings")]
    public class PlayersColorSettings : ScriptableObject{
       public Color userColor;
       public Color opponentColor;
    }
}
