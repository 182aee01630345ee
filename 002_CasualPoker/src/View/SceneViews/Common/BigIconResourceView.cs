/*
 * Resource view that adds a large icon beside the base view for money and capsule resources. For
 * money it reuses the base view's sprite name, and for capsules it uses the capsule view name.
 */
using CasualPoker.Model.Capsules;
using CasualPoker.Model.Res;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.SceneViews.Common
{
    public class BigIconResourceView : ResourceView
    {
	    [SerializeField] protected UISprite _bigMoneyIcon;
	    [SerializeField] protected UISprite _bigCapsuleIcon;


	    protected override void ShowMoney(MoneyResource mr)
        {
	        base.ShowMoney(mr);
	        
	        // Read after the base call, so the big icon copies whichever sprite the base view just
	        // set.
	        ShowSprite(_bigMoneyIcon, _resComponent.sprite.spriteName);
        }

        protected override void ShowCapsule(CapsuleType ct)
        {
	        base.ShowCapsule(ct);
	        
	        ShowSprite(_bigCapsuleIcon, ViewConstants.GetCapsuleViewName(ct));
        }

        protected override void InitObjects()
        {
	        // Registers both big icons with the base view's object list through AddObject.
	        base.InitObjects();
	        
	        AddObject(_bigMoneyIcon.cachedGameObject);
	        AddObject(_bigCapsuleIcon.cachedGameObject);
        }

	    private void ShowSprite(UISprite s, string spriteName)
	    {
		    s.SetSprite(spriteName);
		    s.cachedGameObject.SetActive(true);
	    }
    }
}
