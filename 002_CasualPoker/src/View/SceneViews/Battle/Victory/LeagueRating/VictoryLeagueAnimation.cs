/*
 * Bridges serialized progress fields to a VictoryLeagueController. Init builds the controller, and
 * SetData decides whether the league data is worth animating. While the component is enabled,
 * LateUpdate pushes the current points and place progress to the controller each frame. The
 * enabled flag follows isNeedToAnimate, so nothing runs when there is nothing to show.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Ratings;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Victory.LeagueRating
{
    public class VictoryLeagueAnimation : MonoBehaviour
    {
	    /// <summary>
	    /// Never written by this script; 0 maps to the start value and 1 to the final one in the
	    /// controller.
	    /// </summary>
	    [SerializeField]
	    protected float _pointsProgress;
		
	    [SerializeField]
	    protected float _placeProgress;

	    [SerializeField]
	    protected VictoryLeagueController _controllerPrefab;
	    [SerializeField]
	    protected VictoryLeagueAnimSettings _settings;
	    
	    private VictoryLeagueController _controller;
	    
	    private bool _isNeedToAnimate;

	    public bool isInitialized
	    {
		    get { return _controller != null; }
	    }

	    
	    public void Init(IGameDataController gameData)
	    {
		    _controller = transform.AddChildSimple(_controllerPrefab);
		    _controller.Init(gameData);
	    }
	    
	    public bool isNeedToAnimate
	    {
		    get { return _isNeedToAnimate; }
	    }
	    
	    public bool isPlaceHasChanged
	    {
		    // Short-circuits so the controller is not asked when SetData declined to animate.
		    get { return _isNeedToAnimate && _controller.isPlaceHasChanged; }
	    }
	    
	    public void SetData(FinishBattleData.LeagueData ld, int userId, int battleCount)
	    {
		    // Missing or empty league data turns the animation off instead of failing.
		    if (ld == null ||
			    ld.players == null || ld.players.Length == 0)
		    {
			    SetIsNeedToAnimate(false);
			    return;
		    }

		    // With a threshold of 5, a user with 3 battles gets no league animation.
		    if (_settings.battleCountShowThreshold > battleCount)
		    {
			    SetIsNeedToAnimate(false);
			    return;
		    }
		    
		    SetIsNeedToAnimate(true);
		    // Needs Init to have run, since _controller is used here.
		    _controller.SetLeagueData(ld, userId);
	    }
	    
	    private void LateUpdate()
	    {
		    // A LateUpdate before Init switches the component off.
		    if (_controller == null)
		    {
			    enabled = false;
			    return;
		    }
		    
		    _controller.SetPointsProgress(_pointsProgress);
		    _controller.SetPlaceProgress(_placeProgress);
	    }


	    private void SetIsNeedToAnimate(bool value)
	    {
		    _isNeedToAnimate = value;
		    enabled = value;
	    }
	}
}
