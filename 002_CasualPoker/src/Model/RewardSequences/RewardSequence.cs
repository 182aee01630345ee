/*
 * Keeps an array of reward items and lets callers claim one by id. Subclasses implement
 * RequestActual, can replace the protected _items and _nextRewardsExp, and raise ChangedEvent
 * through CallChangedEvent. A successful claim marks the item received, then raises
 * RewardReceivedEvent with its id.
 */
using System;

namespace CasualPoker.Model.RewardSequences
{
    public abstract class RewardSequence
    {
        protected RSItem[] _items;

        protected NextRewardsExp _nextRewardsExp;

        public RewardSequence()
        {
            // Starts as an empty array rather than null, so items and FindIndex work before any
            // data arrives.
            _items = new RSItem[0];
        }

        public RSItem[] items => _items;

        public event Action ChangedEvent;

        public event Action<int> RewardReceivedEvent; // id

        public NextRewardsExp nextRewardsExp => _nextRewardsExp;

        /// <summary>
        /// Logs an error and returns false, changing nothing, when the id is absent or the item is
        /// not ready. For example, claiming an already received item again fails with state
        /// received.
        /// </summary>
        public virtual bool ReceiveReward(int id)
        {
            var foundIndex = FindIndex(id);
            if(foundIndex < 0)
            {
                UnityEngine.Debug.LogError("[RewardSequence] ReceiveEvent() can't find item: " + id);
                return false;
            }
            var item = _items[foundIndex];
            if(item.state != RSItem.EState.ready)
            {
                UnityEngine.Debug.LogError("[RewardSequence] ReceiveEvent() wrong state: " + item.state);
                return false;
            }
            item.state = RSItem.EState.received;
            // The event fires after the state change, so handlers already see the item as
            // received.
            RewardReceivedEvent.Fire(id);
            return true;
        }

        public abstract void RequestActual();

        protected void CallChangedEvent()
        {
            ChangedEvent.Fire();
        }

        /// <summary>
        /// Linear scan returning the index of the first item with this id, or -1 when there is
        /// none.
        /// </summary>
        private int FindIndex(int id)
        {
            for(int i = 0; i < _items.Length; i++)
            {
                if(_items[i].id == id)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
