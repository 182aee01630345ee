/*
 * Asset with the minimum number of battles before the victory screen animates the league result.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Victory.LeagueRating
{
    [CreateAssetMenu(fileName = "VictoryLeagueAnimSettings", menuName = "Casual Poker/VictoryLeagueAnimSettings")]
    public class VictoryLeagueAnimSettings : ScriptableObject
    {
        public int battleCountShowThreshold;
    }
}
