/*
 * Asset holding the two colours a player slot uses for its promotion and relegation indicators.
 */
using UnityEngine;

namespace CasualPoker.View.Leagues.LeagueRatings {

[CreateAssetMenu(
    fileName ="LRIndicatorColors",
    menuName ="Casual Poker/LRIndicatorColors"
)]
public class LRIndicatorColors : ScriptableObject {

	public Color upLeagueIndicatorColor;
	public Color downLeagueIndicatorColor;
}

}  // LeagueRatings
