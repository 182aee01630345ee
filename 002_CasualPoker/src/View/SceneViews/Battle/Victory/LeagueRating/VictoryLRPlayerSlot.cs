/*
 * Player slot for the victory league panel. It can update points or place on their own while they
 * animate, and it shows the places just above and below the current one.
 */
using CasualPoker.View.Leagues.LeagueRatings;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Victory.LeagueRating
{
    public class VictoryLRPlayerSlot : LRPlayerSlot
    {
	    [SerializeField]
	    protected UILabel _upPlace;
	    
	    [SerializeField]
	    protected UILabel _downPlace;


	    /// <summary>
	    /// Only the points label changes; N0 adds group separators for the current culture.
	    /// </summary>
	    public void UpdateOnlyPoints(long points)
	    {
		    _pointsValue.text = points.ToString("N0");
	    }
	    
	    public void UpdateOnlyPlace(int place)
	    {
		    UpdatePlace(place);
	    }

	    protected override void UpdatePlace(int place)
	    {
		    base.UpdatePlace(place);

		    // Neighbours show only within 1 to 100: place 1 hides the upper label and shows 2
		    // below, while place 100 shows 99 above and hides 101.
		    SetLabelPlace(_upPlace, place - 1);
		    SetLabelPlace(_downPlace, place + 1);
	    }
	    

	    private static void SetLabelPlace(UILabel l, int place)
	    {
		    var show = place > 0 && place <= 100;

		    // Hidden labels keep their old text, since text is written only when shown.
		    l.enabled = show;

		    if (show)
		    {
			    l.text = place.ToString("N0");
		    }
	    }
    }
}
