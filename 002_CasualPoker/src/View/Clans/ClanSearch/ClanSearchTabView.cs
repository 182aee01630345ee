/*
 * Clan search tab with a name field, a filter summary label, a filter editor and a scrolling list
 * of result slots. Show resets the filter and the name field, then starts a search. Each search
 * shows a wait window and raises SearchEvent. Results come back through ShowSearchResult, which
 * clears the wait and shows either the empty view or the filled grid. The editor's apply and reset
 * events replace this tab's filter with the editor's copy, but only apply runs a new search.
 * Clicking a slot raises ShowClanEvent with that clan's id.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CasualPoker.Model.Clans;
using CasualPoker.Model.Leagues;
using UnityEngine;
using Utils.Ngui;

namespace CasualPoker.View.Clans.ClanSearch
{
    public class ClanSearchTabView : Tabs.ClanTabView
    {
        [SerializeField] protected UIInput _nameInput;
        [SerializeField] protected GameObject _nameClearButton;
        [SerializeField] protected UIScrollView _clanScrollView;
        [SerializeField] protected UIGrid _clanGrid;
        [SerializeField] protected ClanListSlot _clanSlotPrefab;
        [SerializeField] protected UILabel _filterStateLabel;
        [SerializeField] protected ClanSearchFilterEditor _filterEditor;
        [SerializeField] protected GameObject _emptyView;

        private ClanSearchFilter _searchFilter;
        private List<ClanListSlot> _slots;
        /// <summary>
        /// Results of the latest search; the slot data callback reads them by index, so they are
        /// stored before the grid update.
        /// </summary>
        private ClanInfo[] _searchData;

        public event Action<int> ShowClanEvent;
        public event Action<ClanSearchFilter> SearchEvent;

        public void Init(int maxClanMembers, League[] leagues)
        {
            _searchFilter = new ClanSearchFilter();
            _slots = new List<ClanListSlot>();
            
            _filterEditor.Init(maxClanMembers, leagues);
            _filterEditor.ApplyEvent += OnEditorApplyEvent;
            _filterEditor.ResetEvent += OnEditorResetEvent;

            // The clear button's visibility follows the text in the name input.
            EventDelegate.Set(_nameInput.onChange, OnNameInputChange);
        }

        public void Show()
        {
            // Order: reset the filter and refresh its label, empty the name field, update the
            // clear button explicitly, then search.
            _searchFilter.Reset();
            OnFilterDataUpdate();
            OnClearNameInput();
            OnNameInputChange();
            RunSearch();
        }

        public void ShowSearchResult(ClanInfo[] clanArr)
        {
            ClearWaitCallback();
            _searchData = clanArr;
            // An empty result array shows the empty view and hides the scroll view instead of
            // building the grid.
            bool emptyClanDataArray = _searchData.Length == 0;
            _emptyView.SetActive(emptyClanDataArray);
            _clanScrollView.gameObject.SetActive(!emptyClanDataArray);
            if (!emptyClanDataArray)
            {
                // The grid is sized to the result count. The init callback subscribes a slot's
                // click, and the data callback binds result index i to the slot at i.
                _clanScrollView.UpdateScrollGrid(_clanGrid, 
                    _slots, 
                    _searchData.Length, 
                    _clanSlotPrefab, 
                    OnSlotInitCallback,
                    OnSlotSetDataCallback);
            }
        }

        private void OnSlotInitCallback(int index, ClanListSlot clanListSlot)
        {
            clanListSlot.ClickEvent += OnSlotClick;
        }

        private void OnSlotSetDataCallback(int index, ClanListSlot clanListSlot)
        {
            clanListSlot.SetData(_searchData[index], index);
        }
        
        public void OnClearNameInput()
        {
            _nameInput.value = string.Empty;
        }

        public void OnSearchClick()
        {
            // The name is read at click time, so a search always uses the current text.
            _searchFilter.name = _nameInput.value;
            RunSearch();
        }

        public void OnFilterClick()
        {
            // The name is copied before the editor clones the filter, so it is kept in the filter
            // that Apply sends back.
            _searchFilter.name = _nameInput.value;
            _filterEditor.Show(_searchFilter);
        }

        private void OnNameInputChange()
        {
            _nameClearButton.SetActive(_nameInput.value.Length > 0);
        }
        
        private void OnSlotClick(ClanListSlot clanListSlot)
        {
            ShowClanEvent.Fire(clanListSlot.data.id);
        }

        private void RunSearch()
        {
            ShowWaitWindow();
            SearchEvent.Fire(_searchFilter);
        }
        
        private void OnEditorApplyEvent(ClanSearchFilter data)
        {
            OnEditorFilterChangeEvent(data);
            RunSearch();
        }

        private void OnEditorResetEvent(ClanSearchFilter data)
        {
            OnEditorFilterChangeEvent(data);
        }

        private void OnEditorFilterChangeEvent(ClanSearchFilter data)
        {
            // Adopts the editor's clone as this tab's filter.
            _searchFilter = data;
            OnFilterDataUpdate();
        }

        private void OnFilterDataUpdate()
        {
            // With allTypes false, only the "opened" text is shown. With allTypes true, the "all"
            // line is shown, followed by the min/max line when either limit is non-zero. For
            // example, min 10 and max 30 turn %Min% into 10 and %Max% into 30. Replace acts on the
            // whole builder.
            StringBuilder sb = new StringBuilder();
            if (!_searchFilter.allTypes)
            {
                sb.Append(Locale.GetText("ET_CLAN_FILTER_OPENED"));
            }
            else
            {
                sb.AppendLine(Locale.GetText("ET_CLAN_FILTER_ALL"));
                if (_searchFilter.membersMax != 0 || _searchFilter.membersMin != 0)
                {
                    sb.AppendLine(Locale.GetText("ET_CLAN_FILTER_MIN_MAX"));
                    sb.Replace("%Min%", _searchFilter.membersMin.ToString());
                    sb.Replace("%Max%", _searchFilter.membersMax.ToString());
                }
            }
            _filterStateLabel.text = sb.ToString();
        }
    }

}
