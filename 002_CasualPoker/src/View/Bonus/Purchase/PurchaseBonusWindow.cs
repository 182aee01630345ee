/*
 * Window listing the resources from a bonus event, one row per bonus. If the info already holds
 * the event when the window opens, the rows are built at once. Otherwise the window subscribes to
 * OnEventSet and stays in its loading state until the event arrives. Closing or clearing the
 * window unsubscribes and drops the info.
 */
using NorleTia.WinSystem;
using CasualPoker.Model.Events;
using CasualPoker.View.SceneViews.Common;
using Utils.Ngui;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.Loading;
using UnityEngine;

namespace CasualPoker.View.Bonus.Purchase
{
    public class PurchaseBonusWindow : PokerWindowWithLoading
    {
        [SerializeField] protected UITable _resourcesTable;
        [SerializeField] protected ResourceView _resViewPrefab;

        protected override EWindowType pokerWindowType => EWindowType.PurchaseBonus;

        private PurchaseBonusInfo _info;

        protected override void onShow(BaseWindowInfo info)
        {
            base.onShow(info);

            // Assumes the info is a PurchaseBonusInfo.
            _info = info as PurchaseBonusInfo;
            if (_info.eventData != null)
            {
                SetEvent(_info.eventData);
            }
            else
            {
                _info.OnEventSet += OnEventSet;
            }
        }

        protected override void OnClose()
        {
            base.OnClose();

            // Notifies the info before ResetAll clears the reference to it.
            _info.CallWindowShowComplete();
            ResetAll();
        }

        protected override void OnClearState()
        {
            base.OnClearState();

            _resourcesTable.transform.ClearChildren();
            ResetAll();
        }

        private void OnEventSet()
        {
            SetEvent(_info.eventData);
        }

        /// <summary>
        /// Row i shows bonuses[i], so the number of rows equals the length of the bonus array.
        /// LoadingComplete runs only after every row is filled.
        /// </summary>
        private void SetEvent(BonusEvent bonusEvent)
        {
            var views = _resourcesTable.AddChildren(_resViewPrefab, bonusEvent.bonuses.Length);

            for (int i = 0; i < views.Count; i++)
            {
                views[i].Show(_info.gameData, bonusEvent.bonuses[i]);
            }

            LoadingComplete();
        }

        /// <summary>
        /// The null check makes a second call harmless, as happens when both close and clear run.
        /// </summary>
        private void ResetAll()
        {
            if (_info != null)
            {
                _info.OnEventSet -= OnEventSet;
                _info = null;
            }
        }
    }
}
