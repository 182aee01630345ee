/*
 * Drives the clan event list. It holds the events to show, mirrors them into the base manager's
 * content data at the same indexes, and measures each item's height once for the variable-height
 * layout. Join requests are hidden from members whose role lacks the accept permission. Single
 * additions play a show animation, and single removals wait for the item's hide animation,
 * finishing through the HideComplete event. Init must run before any other call, since these paths
 * use the lists, params and pool it creates.
 */
using JetBrains.Annotations;
using CasualPoker.Logic.Controllers.Clans;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model.Clans;
using CasualPoker.Model.Clans.Events;
using Utils.Ngui;
using Scroll.Content;
using UnityEngine;
using System.Collections.Generic;
using NorleTia;

namespace CasualPoker.View.Clans.ClanScroll
{
    public class ClanScrollContentManager : VariousHeightContentManager
    {
        [SerializeField] protected CSItemPool _elementPool;
        /// <summary>
        /// Filtered events, kept at the same indexes as contentData; UpdateOne, RemoveData and
        /// GetSlotHeight rely on that.
        /// </summary>
        private List<ClanEvent> _data;
        
        private CSItemParams _itemParams;
        private ClanSettings _settings;
        /// <summary>
        /// Measured heights per event, filled in by GetSlotHeight.
        /// </summary>
        private Dictionary<ClanEvent, int> _viewHeights;

        public CSItemEvents scrollEvents { get; private set; }

        public void Init(int userId, int clanId, IClanProfiles cp, ClanSettings cs)
        {
            // при создании контейнер ещё не заполнен
            _data = new List<ClanEvent>();
            _viewHeights = new Dictionary<ClanEvent, int>();
            
            TryInit();

            scrollEvents = new CSItemEvents();
            
            _itemParams = new CSItemParams(scrollEvents, userId, clanId, cp);
            _settings = cs;

            _elementPool.Init(_itemParams);
            
            // Finished hide animations end here, where the hidden event's data is removed.
            scrollEvents.HideComplete += OnItemHideComplete;
        }

        public void SetClanId(int clanId)
        {
            // Role lookups use the new clan from the next call on; the list already shown is not
            // refiltered.
            _itemParams.SetClanId(clanId);
        }
        
        #region AddOne / Remove

        public void RemoveOne(long eventId)
        {
            int index = GetIndexById(eventId);
            if (index < 0)
            {
                Log.Error("[ClanScrollContentManager] RemoveOne() can't find data with id: " + eventId);
                return;
            }
            
            ClanScrollContentSlot slot = GetSlot(index) as ClanScrollContentSlot;                                    

            // When the hide animation starts, removal waits for OnItemHideComplete; for an
            // off-screen slot, or when the animation fails to start, the data is removed at once.
            bool isNeedToRunAnimation = false;
            
            if (slot.isEnabled)
            {
                isNeedToRunAnimation = slot.RunHideAnimation();
            }

            if (!isNeedToRunAnimation)
            {
                Debug.LogWarning("[ClanScrollContentManager] RemoveOne() animation is not running");
                
                RemoveData(eventId);
            }
        }

        public void AddOne(ClanEvent e)
        {
            // Filtered like UpdateAll, with the role looked up for this event.
            if (IsNeedToIgnore(e, _itemParams.GetUserRole()))
            {
                Debug.Log("[ClanScrollContentManager] ignore by permission: " + e.id);
                return;
            }
            
            _data.Add(e);

            ClanScrollContentData contentData = new ClanScrollContentData();
            contentData.data = e;

            // без перерасчёта (сделаем его после подготовки анимации)
            AddData(contentData, false);
            
            // The new event is last, so its slot index is Count - 1.
            ClanScrollContentSlot slot = GetSlot(_data.Count - 1) as ClanScrollContentSlot;                                    
            
            // ScrollToEnd reports whether it already refreshed the layout; if it didn't, a manual
            // update places the new slot before its show animation.
            bool isAlreadyUpdated = _scrollView.ScrollToEnd();
            if (!isAlreadyUpdated)
            {
                Debug.LogWarning("[ClanScrollContentManager] AddOne() manual update");

                ManualUpdate();
            }
            
            if (slot.isEnabled)
            {
                slot.RunShowAnimation();
            }
        }

        public void UpdateOne(ClanEvent e)
        {
            int index = GetIndexById(e.id);
            if (index < 0)
            {
                Log.Error("[ClanScrollContentManager] can't find data with id: " + e.id);
                return;
            }

            // Both lists are replaced so a slot bound later gets the new event; only a visible
            // slot updates its view now.
            _data[index] = e;
            (contentData[index] as ClanScrollContentData).data = e;

            ClanScrollContentSlot slot = GetSlot(index) as ClanScrollContentSlot;
            if (slot == null)
            {
                Log.Error("[ClanScrollContentManager] can't find slot for index: {0} (eventId = {1}", index, e.id);
                return;
            }
            
            if (slot.isEnabled)
            {
                slot.UpdateData(e);
            }
        }
        
        #endregion
        
        public void UpdateAll(List<ClanEvent> data)
        {
            // A list that EqualHelper judges unchanged keeps the current layout and scroll
            // position.
            if (EqualHelper.AreEqual(data, _data))
            {
                return;
            }

            _data.Clear();

            // The role is read once for the whole rebuild.
            ClanRole userRole = _itemParams.GetUserRole();
            
            foreach (ClanEvent e in data)
            {
                if (IsNeedToIgnore(e, userRole))
                {
                    Debug.Log("[ClanScrollContentManager] ignore by permission: " + e.id);
                    continue;
                }

                // Events the pool has no view type for are dropped with a warning.
                if (_elementPool.HasViewForType(e.type))
                {
                    _data.Add(e);
                }
                else
                {
                    Log.Warning("No view to type: " + e.type);
                }
            }
            
            List<BaseContentData> content = new List<BaseContentData>();
            for (int i = 0; i < _data.Count; i++)
            {
                ClanScrollContentData csData = new ClanScrollContentData();
                csData.data = _data[i];
                
                content.Add(csData);
            }
            
            // The list is rebuilt, then jumps to the newest event at the end.
            SetData(content, false);
            
            ScrollToTheEndInstant();
        }

        #region ViewHeight

        protected override int GetSlotHeight(int index, BaseContentData data)
        {
            int height;
            ClanEvent e = _data[index];
            // A missing height is measured by filling a pooled view with the event, reading its
            // height and returning the view.
            if (!_viewHeights.TryGetValue(e, out height))
            {
                CSItem view = _elementPool.GetView(e);

                view.transform.SetParent(transform);

                view.SetData(_data[index]);
                height = view.height;

                _elementPool.ReturnView(view);

                _viewHeights.Add(e, height);
            }

            return height;
        }
        
        #endregion

        protected override void OnContentCreate(BaseContent content)
        {
            ClanScrollContent customContent = content as ClanScrollContent;
            // Each created cell gets the pool it borrows views from.
            customContent.Init(_elementPool);
        }

        #region Filter

        private bool IsNeedToIgnore(ClanEvent d, ClanRole userRole)
        {
            // With an unknown role or no settings nothing is hidden; otherwise only join requests
            // are checked, e.g. a role without member_accept doesn't see them.
            if (userRole == ClanRole.undefined || _settings == null)
            {
                return false;
            }

            if (d.type == ClanEventType.join_request)
            {
                return !_settings.HasPermission(userRole, ClanPermission.member_accept);
            }

            return false;
        }
        
        #endregion

        private void OnItemHideComplete(CSItem csItem)
        {
            // Without eventData the item can't be matched to a list entry, so nothing is removed.
            if (csItem.eventData == null)
            {
                Log.Error("[ClanScrollContentManager] OnItemHideComplete() null event data");
                return;
            }
            
            RemoveData(csItem.eventData.id);
        }
        
        private void RemoveData(long id)
        {
            int index = GetIndexById(id);
            if (index < 0)
            {
                Log.Error("[ClanScrollContentManager] RemoveData() can't find data with id: " + id);
                return;
            }

            // The entry is removed from both lists at the same index, then the content is rebound
            // from contentData.
            _data.RemoveAt(index);
            contentData.RemoveAt(index);
            SetData(contentData, false);
            
            // RestrictWithinBounds returns false when it didn't refresh the layout, and the update
            // is then forced.
            bool hasAlreadyUpdated = _scrollView.RestrictWithinBounds(false);
            if (!hasAlreadyUpdated)
            {   // Bad Access
                ManualUpdate();
            }
        }

        #region Service
        
        private void ScrollToTheEndInstant()
        {
            Vector3 currentPosition = _scrollView.transform.localPosition;

            // A vertical drag amount of 1 puts the view at the end of the list.
            _scrollView.SetDragAmount(0, 1, false);

            // A move under 0.1 units (0.01 squared) means the view was already at the end and
            // nothing refreshed the layout, so it is updated manually.
            if ((_scrollView.transform.localPosition - currentPosition).sqrMagnitude < 0.01f)
            {
                Debug.LogWarning("[ClanScrollContentManager] already in the end of scroll");

                ManualUpdate();
            }
        }
        
        private int GetIndexById(long id)
        {
            // Linear search by id; returns the first match, or -1.
            for (int i = 0; i < _data.Count; i++)
            {
                if (_data[i].id == id)
                {
                    return i;
                }
            }

            return -1;
        }

        #endregion
    }
}
