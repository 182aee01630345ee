/*
 * Shows one bonus resource next to the player's own balance of that resource and animates the
 * balance from its old to its new value. TryInit creates the resource view once and must come
 * before SetData. SetData fills the view, reads the current balance from the user controller and
 * stores the counter range. StartCounter then plays that range over transitionTime. Card rewards
 * hide the balance panel.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model;
using CasualPoker.Model.Res;
using CasualPoker.View.SceneViews.Common;
using UnityEngine;

namespace CasualPoker.View.Bonus.Capsules
{
    public class SingleBonusView : MonoBehaviour
    {
        [SerializeField] protected CapsuleResourceView bonusResourceViewPrefab;
        [SerializeField] protected Transform bonusResourceViewPlaceholder;
        [SerializeField] protected CapsuleMyResourceView myResourceView;
        [SerializeField] protected float transitionTime = 0.5f;
        [SerializeField] protected UILabel resourceTypeLabel;
        [SerializeField] protected UILabel myResourceLabel;
        [SerializeField] protected UILabel counter;
        [SerializeField] protected GameObject _allCounterView;

        /// <summary>
        /// Counter end value; SetValueResource sets it to the start value plus the reward.
        /// </summary>
        private long _myResourceTo;
        private long _myResourceFrom;

        private UserController _userController;
        private EResource _currentResourceType;

        IGameDataController _dataController;
        private CapsuleResourceView _resourceViewInstance;

        /// <summary>
        /// Creates the resource view and subscribes the callback only on the first call, so
        /// repeated calls neither duplicate the child nor subscribe the callback twice.
        /// </summary>
        public void TryInit(System.Action onDustAnimationStart)
        {
            if (_resourceViewInstance == null)
            {
                _resourceViewInstance = bonusResourceViewPlaceholder.AddChildSimple(bonusResourceViewPrefab, true, false);
                _resourceViewInstance.DustAnimationStart += onDustAnimationStart;
            }
        }

        public void SetCounterVisibility(bool value)
        {
            _allCounterView.SetActive(value);
        }

        /// <summary>
        /// Needs TryInit to have run, because it shows the resource through _resourceViewInstance.
        /// </summary>
        public void SetData(IGameDataController gameDataController, Resource resource, UserController userController,
            string counterValue)
        {
            counter.text = counterValue;
            _userController = userController;
            _dataController = gameDataController;
            _resourceViewInstance.Show(_dataController, userController, resource, false);
            SetMyResourceData(resource);
        }

        public void HideSingleView()
        {
            _resourceViewInstance.HideSingleView();
        }

        /// <summary>
        /// Uses the range stored by the last SetData. For a card reward, SetData does not change
        /// the range, so any earlier values stay.
        /// </summary>
        public void StartCounter()
        {
            myResourceView.StartCounter(_myResourceFrom, _myResourceTo, transitionTime);
        }

        public void Reset()
        {
            if (_resourceViewInstance != null)
            {
                _resourceViewInstance.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Reads the player's current amount of the rewarded resource and hands it and the reward
        /// amount to SetValueResource.
        /// </summary>
        void SetMyResourceData(Resource resource)
        {
            switch (resource.res)
            {
                case EResource.money:
                {
                    var moneyResource = resource as MoneyResource;
                    // The balance is read for the same money type as the reward, so the panel
                    // shows that currency.
                    var currentResource = _userController.moneyController.money.GetValue(moneyResource.money.type);

                    var myResource = new MoneyResource(new MoneyData(currentResource, moneyResource.money.type));
                    // Only the soft type gets the gold keys; every other money type falls to the
                    // dust keys.
                    var locKey = moneyResource.money.type == MoneyData.EType.soft ? "ET_MONEY_SOFT" : "ET_MONEY_DUST";
                    var yourLocKey = moneyResource.money.type == MoneyData.EType.soft ? "ET_YOUR_GOLD" : "ET_YOUR_DUST";

                    SetValueResource(currentResource, moneyResource.money.value, myResource,
                        locKey, yourLocKey);
                    break;
                }
                case EResource.exp:
                {
                    var newResource = resource as ExpResource;
                    var myResource = new ExpResource(_userController.user.exp);
                    
                    SetValueResource(myResource.amount, newResource.amount, myResource, "ET_EXPERIENCE",
                        "ET_YOUR_EXP");
                    break;
                }
                case EResource.card:
                {
                    myResourceView.gameObject.SetActive(false);
                    break;
                }
            }
        }

        /// <summary>
        /// Sets the counter range and labels. Example: a balance of 1200 and a reward of 300 give
        /// the label "+300", and the counter later runs from 1200 to 1500. The N0 format adds group
        /// separators to large amounts.
        /// </summary>
        private void SetValueResource(long fromValue, long addValue, Resource res, string locKey, string yourLocKey)
        {
            myResourceView.gameObject.SetActive(true);
            _resourceViewInstance.editableLabel.text = $"+{addValue:N0}";
            _myResourceFrom = fromValue;
            _myResourceTo = fromValue + addValue;
            myResourceView.Set(res);
            resourceTypeLabel.text = Locale.GetText(locKey);
            myResourceLabel.text = Locale.GetText(yourLocKey);
        }
    }
}
