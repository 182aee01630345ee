/*
 * Builds the main screen scroll from the configured screens: the list is filtered, one slot per
 * kept screen is created and filled with its prefab, and the bottom buttons and upper panel are
 * initialised from the same filtered list. Index i in the filtered list is slot i, button i and
 * entry i of the upper panel flags, and ScrollToScreen maps a screen name to that index. Spring
 * completion of the scroll is re-raised as SpringMoveComplete, and OnDestroy releases the drag and
 * direction controllers.
 */
using System;
using System.Collections.Generic;
using Scroll;
using Utils.Ngui;
using UnityEngine;

namespace CasualPoker.View.GameScroll
{
    public class ScrollScreenController : MonoBehaviour
    {
        /// <summary>
        /// Inspector data for one screen: its name doubles as the bottom button key, and the flags
        /// set upper panel visibility and the start position.
        /// </summary>
        [Serializable]
        public struct Screen
        {
            public string screenName;
            public Transform screenPrefab;
            public BottomPanelButtonParams buttonParams;
            public bool showMoneyPanel;
            public bool showSettingsButton;
            public bool startScreen;
        }

        [SerializeField]
        private Screen[] _screensData;

        [SerializeField]
        private BaseAnchorScroll _scroll;

        [SerializeField]
        private ScrollScreenSlot _slotPrefab;

        [SerializeField]
        private UIGrid _slotGrid;

        [SerializeField]
        private BottomPanelButtonController _buttonsController;

        [SerializeField]
        private UpperPanel _upperPanel;

        private DragPanelController _dragController;
        private ScrollDirectionController _directionController;

        public event Action SpringMoveComplete;

        private List<Screen> _filteredScreensData; 

        public void Init(IScreenShowFilter showFilter)
        {
            _scroll.OnSpringMoveComplete += OnSpringMoveComplete;
            // Filtering runs first because every later step sizes itself from the filtered list.
            FilterScreensData(showFilter);

            _directionController = new ScrollDirectionController(_scroll.scrollPanel, 0.8f);

            InitScreenScroll();

            // Buttons and upper panel come after the slots, once the scroll has its items and
            // start position.
            _buttonsController.Init(GetButtonParams());
            _upperPanel.Init(GetShowMoneyPanel(), GetShowSettingsButton() );
        }

        public bool ScrollToScreen(string screenName, bool immediate)
        {
            // Searches the filtered list: with screens A, B and C and B filtered out, C maps to 1,
            // and B returns false with a warning.
            var ind = FindFilteredScreen(screenName);
            if (ind >= 0)
            {
                _scroll.ScrollTo( ind, immediate );
                return true;
            }
            
            Debug.LogWarning("[ScrollScreenController] can't find screen: " + screenName);
            return false;
        }

        private void OnSpringMoveComplete()
        {
            SpringMoveComplete.Fire();
        }

        private void OnDestroy()
        {
            _scroll.OnSpringMoveComplete -= OnSpringMoveComplete;
            _dragController.Dispose();
            _directionController.Dispose();
        }

        private void FilterScreensData(IScreenShowFilter showFilter)
        {
            _filteredScreensData = new List<Screen>();
            foreach(var sData in _screensData)
            {
                // A null filter keeps every screen.
                if((showFilter == null) || showFilter.IsNeedToShow( sData.screenName ))
                {
                    _filteredScreensData.Add(sData);
                }
            }
        }

        private void InitScreenScroll()
        {
            var slots = _slotGrid.AddChildren( _slotPrefab, _filteredScreensData.Count );
            for ( var i = 0; i < slots.Count; i++ ) {
                slots[i].Init( _filteredScreensData[i].screenPrefab );
            }
            // Items are refreshed after the slots are added and before the immediate start scroll.
            _scroll.UpdateItems();
            SetScrollToStartScreen();

            _dragController = new DragPanelController( _scroll.scrollPanel, true );
            // The drag controller gets the same slots, as base-slot interfaces.
            _dragController.SetSlots( slots.ConvertAll(s => (IBaseSlot)s ) );
        }

        private int FindFilteredScreen(string screenName)
        {
            for(var i = 0; i < _filteredScreensData.Count; i++)
            {
                if (_filteredScreensData[i].screenName == screenName) {
                    return i;
                }
            }

            return -1;
        }

        private void SetScrollToStartScreen()
        {
            // The last screen marked as start wins; with none marked, the scroll is left where it is.
            int? startInd = null;
            for(var i = 0; i < _filteredScreensData.Count; i++)
            {
                if (_filteredScreensData[i].startScreen) {
                    startInd = i;
                }
            }

            if (startInd.HasValue) {
                _scroll.ScrollTo( startInd.Value, true );
            }
        }

        private Dictionary<string, BottomPanelButtonParams> GetButtonParams()
        {
            var result = new Dictionary<string, BottomPanelButtonParams>();
            for( var i = 0; i < _filteredScreensData.Count; i++ )
            {
                // Add throws on a duplicate screen name, so names must be unique among the kept
                // screens.
                result.Add(_filteredScreensData[i].screenName, _filteredScreensData[i].buttonParams );
            }
            return result;
        }

        private bool[] GetShowMoneyPanel()
        {
            var result = new bool[_filteredScreensData.Count];

            for( var i = 0; i < result.Length; i++ )
            {
                // Entry i serves the screen at scroll index i.
                result[i] = _filteredScreensData[i].showMoneyPanel;
            }

            return result;
        }

        private bool[] GetShowSettingsButton() {
            var result = new bool[_filteredScreensData.Count];

            for( var i = 0; i < result.Length; i++ ) {
                result[i] = _filteredScreensData[i].showSettingsButton;
            }

            return result;
        }
    }
}
