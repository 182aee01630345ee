/*
 * Maps league ids to the best place reached, holding the caller's dictionary by reference;
 * UpdateData swaps in a different one.
 */
using System.Collections.Generic;

namespace CasualPoker.Model.Leagues
{
  public class LeagueBestPlace
  {
    private Dictionary<int, int> _bestPlaces;

    public LeagueBestPlace(Dictionary<int, int> bestPlaces)
    {
      _bestPlaces = bestPlaces;
    }

    public void UpdateData(Dictionary<int, int> bestPlaces)
    {
      _bestPlaces = bestPlaces;
    }

    /// <summary>
    /// An id with no entry gives 0, the default that TryGetValue leaves in best.
    /// </summary>
    public int GetBestPlaceForLeague(int id)
    {
      int best;
      _bestPlaces.TryGetValue(id, out best);
      return best;
    }
  }
}
