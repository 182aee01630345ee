/*
 * Resource view for rewards that plays show, hide and reset triggers on an Animator. For card
 * resources it replaces the normal resource objects with a RewardAbilityCardView, which is created
 * on the first Show. Triggers requested while the object is inactive in the hierarchy are kept and
 * set on the next OnEnable. The card view's dust event is passed on as DustAnimationStart, and
 * editableLabel exposes the label of a money or experience reward.
 */
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model.Res;
using CasualPoker.View.Bonus.Capsules;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Common
{
    public class CapsuleResourceView : ResourceView
    {
	    private const string SHOW_TRIGGER = "inner";
	    private const string HIDE_TRIGGER = "outer";
	    private const string RESET_TRIGGER = "reset";

	    [SerializeField]
	    protected Animator animator;
	    
	    [SerializeField]
	    protected RewardAbilityCardView abilityCardPrefab;

	    
	    private bool _summaryMode;
	    /// <summary>
	    /// Holds only the latest trigger requested while inactive; an earlier one is overwritten.
	    /// </summary>
	    private string _delayedTrigger;
	    
	    private UserController _userController;


	    private RewardAbilityCardView _abilityCardView;
	    
	    
	    public event Action DustAnimationStart;

	    /// <summary>
	    /// Updated only for money and exp resources; other types leave the previous label in place.
	    /// </summary>
	    public UILabel editableLabel { get; private set; }
	    

        private void OnEnable()
	    {
		    if (_delayedTrigger != null)
		    {
			    animator.SetTrigger(_delayedTrigger);
			    _delayedTrigger = null;
		    }
	    }
        
	    public void Show(IGameDataController gameData, UserController userController, Resource r, bool summaryMode = false)
	    {
		    _userController = userController;
		    // Stored before the other Show overload runs, since it reads _summaryMode for cards.
		    _summaryMode = summaryMode;
		    Show(gameData, r);
	    }

	    public override void Show(IGameDataController gameData, Resource r)
	    {
		    // The card view is created, named and subscribed only once; Rebind lets the Animator
		    // bind to the new child.
		    if (_abilityCardView == null)
		    {
				_abilityCardView = transform.AddChildSimple(abilityCardPrefab);
				_abilityCardView.name = "RewardAbilityCardView";
				_abilityCardView.DustAnimationStart += OnDustAnimationStart;
				
				animator.Rebind();
		    }
		    
		    gameObject.SetActive(true);
		    // The card stays hidden unless the resource is a card.
		    _abilityCardView.gameObject.SetActive(false);

		    switch (r.res)
		    {
			    case EResource.money:
			    case EResource.exp:
				    editableLabel = _resComponent.label;
				    base.Show(gameData, r);
				    break;
			    
			    case EResource.capsule:
				    base.Show(gameData, r);
				    break;
			    
			    case EResource.card:
				    var cardRes = (CardResource)r;

				    // Card rewards hide the regular resource objects and show only the card view.
				    DisableAllObjects();
				    
				    _abilityCardView.Init();
				    
				    // Summary mode passes only the ability data; otherwise the hero and the dust
				    // count are passed too.
				    if (_summaryMode)
				    {
					    _abilityCardView.ShowInSummaryMode(gameData.GetAbilityData(cardRes));
				    }
				    else
				    {
					    _abilityCardView.Show(gameData.GetAbilityData(cardRes), 
					                          gameData.GetHeroById(cardRes.heroId),
					                          cardRes.dustCount);
				    }
				    
				    break;
			    
			    default:
				    base.Show(gameData, r);
				    break;
		    }
		    
		    LaunchAnimation(SHOW_TRIGGER);
	    }

	    public void Hide()
	    {
		    LaunchAnimation(HIDE_TRIGGER);
	    }

	    public void HideSingleView()
	    {
		    // Needs a prior Show, since the card view is created there.
		    _abilityCardView.HideSingleView();
		    Hide();
	    }

	    public void Reset()
	    {
		    LaunchAnimation(RESET_TRIGGER);
	    }

	    
	    private void OnDustAnimationStart()
	    {
		    DustAnimationStart.Fire();
	    }

	    private void LaunchAnimation(string trigger)
	    {
		    // Triggers are set right away only while active in the hierarchy; otherwise the
		    // trigger is stored and set in OnEnable.
		    if (gameObject.activeInHierarchy)
		    {
				animator.SetTrigger(trigger);
		    }
		    else
		    {
			    _delayedTrigger = trigger;
		    }
	    }
    }
}
