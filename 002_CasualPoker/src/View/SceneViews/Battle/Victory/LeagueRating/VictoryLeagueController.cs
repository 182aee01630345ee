/*
 * Drives the league panel on the victory screen. It moves the user's points and league place from
 * their start values to the final ones in the battle result, as two independent progress values,
 * and keeps the reward slot matched to the place shown. Init creates the context, the reward slot
 * and the player slot once. SetLeagueData then loads one battle result and draws its start state,
 * after which SetPointsProgress and SetPlaceProgress may be called every frame.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Ratings;
using CasualPoker.View.Leagues.LeagueRatings;
using UnityEngine;
using LRRewardSlot = CasualPoker.View.Leagues.LeagueRatings.LRRewardSlot;

namespace CasualPoker.View.SceneViews.Battle.Victory.LeagueRating
{
    public class VictoryLeagueController : MonoBehaviour
    {
	    [SerializeField]
	    protected LRRewardSlot _rewardPrefab;
	    [SerializeField]
	    protected VictoryLRPlayerSlot _playerPrefab;
	    
	    [SerializeField]
	    protected Transform _rewardParent;
	    [SerializeField]
	    protected Transform _slotParent;
	    
	    private LRRewardSlot _rewardSlot;
	    private VictoryLRPlayerSlot _playerSlot;
	    
	    private VictoryLRContext _context;
	    
	    private LRContentData _rewardData;
	    private LRContentData _playerData;
	    
	    /// <summary>
	    /// Last progress applied, used to skip redundant slot updates.
	    /// </summary>
	    private float _lastPlaceProgress;
	    private float _lastPointsProgress;
	    
	    private int _startPlace;
	    private int _placeDelta;
	    
	    private long _startPoints;
	    private long _moneyDelta;
	    
	    private LeaguePlayerData[] _players;
	    
	    
	    public bool isPlaceHasChanged
	    {
		    get { return _placeDelta != 0; }
	    }

	   
	    public void Init(IGameDataController gameData)
	    {
		    _context = new VictoryLRContext(gameData);

		    _rewardSlot = _rewardParent.AddChildSimple(_rewardPrefab);
		    _rewardSlot.Init(_context);
		    
		    _playerSlot = _slotParent.AddChildSimple(_playerPrefab);
		    _playerSlot.Init(_context);

		    _rewardData = new LRContentData();
		    _playerData = new LRContentData();
	    }
	    
	    public void SetLeagueData(FinishBattleData.LeagueData ld, int userId)
	    {
		    // Sentinel values that real progress never equals, so the first progress call after
		    // new data always redraws.
		    _lastPlaceProgress = float.MinValue;
		    _lastPointsProgress = float.MaxValue;

		    _context.SetUserId(userId);
		    _context.league = _context.gameData.GetLeague(ld.leagueId);
		    _context.userCountInLeague = ld.players.Length;
		    
		    _players = ld.players;
		    // The user's entry is looked up by the id just set on the context, and the slot works
		    // on the Clone() result.
		    _playerData.playerData = FindUser().Clone();
		    
		    _moneyDelta = ld.moneyDelta;
		    // Final points minus the gain, e.g. 1500 with a delta of 200 starts at 1300.
		    _startPoints = _playerData.playerData.value - ld.moneyDelta;
		    
		    _startPlace = ld.startPlace;
		    // Negative when the user moved up: start place 12 and final place 8 give -4.
		    _placeDelta = _playerData.playerData.place - _startPlace;
		    
		    RefreshView(_startPoints, _startPlace);
	    }

	    public void SetPlaceProgress(float progress)
	    {
		    if (Mathf.Approximately(progress, _lastPlaceProgress))
		    {
			    return;
		    }

		    _lastPlaceProgress = progress;
		    // With start 12, delta -4 and progress 0.5, the place shown is 10; progress 1 reaches
		    // the final place.
		    var place = _startPlace + Mathf.RoundToInt(_placeDelta * progress);
		    // The reward follows the place currently displayed, not the final one.
		    UpdateReward(place);
		    _playerSlot.UpdateOnlyPlace(place);
	    }

	    public void SetPointsProgress(float progress)
	    {
		    if (Mathf.Approximately(progress, _lastPointsProgress))
		    {
			    return;
		    }

		    _lastPointsProgress = progress;
		    // Progress 0 shows the start points and 1 the final points.
		    var points = _startPoints + Mathf.RoundToInt(_moneyDelta * progress);
		    _playerSlot.UpdateOnlyPoints(points);
	    }
	    
	    private void RefreshView(long points, int place)
	    {
		    // Writes the start values into the user entry held by _playerData, then pushes the
		    // whole slot.
		    _playerData.playerData.value = points;
		    _playerData.playerData.place = place;
		    _playerSlot.SetData(_playerData);

		    UpdateReward(place);
	    }

	    private void UpdateReward(int place)
	    {
		    _rewardData.reward = _context.league.FindRewardForPlace(place);
		    _rewardSlot.SetData(_rewardData);
	    }
	    
	    /// <summary>
	    /// Returns null when no player has the context's user id.
	    /// </summary>
	    private LeaguePlayerData FindUser()
	    {
		    foreach (var p in _players)
		    {
			    if (p.id == _context.userId)
			    {
				    return p;
			    }
		    }

		    return null;
	    }
    }
}
