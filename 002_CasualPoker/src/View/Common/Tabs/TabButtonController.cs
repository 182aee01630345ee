/*
 * Builds a row of TabButtons from a list of titles, keeps one of them selected and slides a marker
 * object under it. Init creates the buttons and snaps the marker into place. Later selections go
 * through SelectTabInternal, which tweens the marker and turns each button on or off. SelectTab
 * changes the tab silently, while clicks and SelectTabAndCallEvent also raise TabSelectedEvent.
 * Selecting the current index again does nothing in either case.
 */
using System.Collections.Generic;
using Utils.Ngui;
using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Common.Tabs
{
    public class TabButtonController : MonoBehaviour
    {
        [SerializeField] protected int _allTabsWidth;
        [SerializeField] protected UIGrid _buttonGrid;
        [SerializeField] protected TabButton _buttonPrefab;
        [SerializeField] protected Transform _moveObject;
        [SerializeField] protected float _moveTime;
        [SerializeField] protected Ease _moveEase;

        private List<TabButton> _buttons;

        private int _curIndex;

        #region Properties

        public int curIndex
        {
            get { return _curIndex; }
        }

        #endregion

        #region Api

        public void Init(string[] buttonsTexts, int startIndex = 0)
        {
            _curIndex = startIndex;

            // Splits the total width evenly using integer division: 700 over 3 tabs gives 233 each
            // and leaves 1 unit unused. An empty array divides by zero.
            int buttonWidth = _allTabsWidth / buttonsTexts.Length;

            _buttonGrid.cellWidth = buttonWidth;
            _buttons = _buttonGrid.AddChildren(_buttonPrefab, buttonsTexts.Length);

            for (int i = 0; i < _buttons.Count; i++)
            {
                var button = _buttons[i];
                button.SetText(buttonsTexts[i]);
                button.SetWidth(buttonWidth);
                button.ClickEvent += OnClickEvent;

                // Only the start tab is activated here; the others keep the prefab's default look.
                if (i == _curIndex)
                {
                    button.Activate();
                }
            }

            MoveObject(true);
        }

        public void SelectTab(int index)
        {
            if (index != _curIndex)
            {
                SelectTabInternal(index);
            }
        }

        public void SelectTabAndCallEvent(int index)
        {
            if (index != _curIndex)
            {
                SelectTabInternal(index);
                TabSelectedEvent.Fire(index);
            }
        }

        #endregion

        #region OnEvents

        public event System.Action<int> TabSelectedEvent;

        private void OnClickEvent(TabButton tabButton)
        {
            // The index is the button's position in the list built by Init.
            int index = _buttons.IndexOf(tabButton);
            SelectTabAndCallEvent(index);
        }

        #endregion

        #region Private

        private void SelectTabInternal(int index)
        {
            _curIndex = index;
            MoveObject(false);
            for (int i = 0; i < _buttons.Count; i++)
            {
                if (i == _curIndex)
                {
                    _buttons[i].Activate();
                }
                else
                {
                    _buttons[i].Deactivate();
                }
            }
        }

        private void MoveObject(bool instant)
        {
            // Killing the running move lets a new selection retarget from wherever the marker
            // currently is.
            _moveObject.DOKill();

            // The button's local position is copied as is, so the marker lines up only if it
            // shares the buttons' parent space.
            var targetPos = _buttons[_curIndex].transform.localPosition;

            if (instant)
            {
                _moveObject.localPosition = targetPos;
            }
            else
            {
                _moveObject.DOLocalMove(targetPos, _moveTime).SetEase(_moveEase);
            }
        }

        #endregion
    }
}
