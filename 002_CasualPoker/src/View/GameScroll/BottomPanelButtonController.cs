/*
 * Builds one bottom button per screen and keeps the selected button in step with an anchor scroll.
 * Button list index and scroll item index are treated as the same: a click scrolls to the clicked
 * button's index, while scroll start and centring select the button at the scroll's index.
 * SetSelectedButton is the single point that deselects the old button, selects the new one and
 * raises OnSelectedButtonChanged with its key name.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Audio;
using Scroll;
using CasualPoker.View.SceneViews.Base;
using Utils.Ngui;
using UnityEngine;

namespace CasualPoker.View.GameScroll
{
    public class BottomPanelButtonController : MonoBehaviour
    {
        public event Action<string> OnSelectedButtonChanged;
            
        [SerializeField]
        protected BottomPanelButton _buttonPrefab;

        [SerializeField]
        protected UIGrid _buttonsGrid;

        [SerializeField]
        protected BaseAnchorScroll _anchorScroll;

        [SerializeField]
        protected UICenterOnChild _centerOnChild;

        [SerializeField]
        protected UIWidget _scrollBarBack;

        private bool _currentState;
        /// <summary>
        /// A value of -1 means nothing is selected yet; selectedButton then returns null.
        /// </summary>
        private int _selectedButton;

        private List<BottomPanelButton> _buttons;

        public string selectedButton
        {
            get
            {
                if(!isInited || _selectedButton < 0)
                {
                    return null;
                }

                return _buttons[_selectedButton].keyName;
            }
        }

        public bool isInited { get { return _buttons != null; } }

        public void Init(Dictionary<string, BottomPanelButtonParams> buttonParams) {
            _selectedButton = -1;

            // Buttons are paired with dictionary entries in the dictionary's enumeration order.
            _buttons = _buttonsGrid.AddChildren(_buttonPrefab, buttonParams.Count);

            var i = 0;
            foreach( var buttonData in buttonParams )
            {
                var button = _buttons[i];
                button.Init( buttonData.Key, buttonData.Value );
                button.OnButtonClick += OnButtonClick;
                ++i;
            }

            _centerOnChild.onCenter += OnCenterOnChild;
            _anchorScroll.OnStartScrollTo += OnStartScrollTo;

            InitScrollBarBackSize();

            UIGameEvents.SendBottomButtonInit(this);

            // Selects the button of the item the scroll currently sits closest to, without moving
            // the scroll.
            SyncButtonWithScroll();
        }

        public BottomPanelButton GetButton(string name)
        {
            // Linear search by key; returns null when no button has that name.
            foreach( var button in _buttons )
            {
                if(button.keyName == name)
                {
                    return button;
                }
            }
            return null;
        }

        private void OnDestroy()
        {
            UIGameEvents.SendBottomButtonDestroy(this);
        }

        private void OnStartScrollTo(int index)
        {
            SetSelectedButton(index);
        }

        //Выставляет выделенную кнопку
        //без запуска скрола на выделеную кнопку. Удобно использовать когда скрол стартует из другого источника,
        //например - скрола с 4-мя кнопками. Или при инициализации.
        private void SetSelectedButton(int index)
        {
            // Repeated reports of the same index do nothing, so no deselect, select or event fires
            // twice.
            if(index == _selectedButton)
            {
                return;
            }

            if(_selectedButton >= 0)
            {
                _buttons[_selectedButton].Deselect();
            }

            _selectedButton = index;
            _buttons[_selectedButton].Select();
            OnSelectedButtonChanged.Fire(selectedButton);
        }

        private void OnButtonClick(BottomPanelButton but) {
            var index = _buttons.IndexOf(but);
            if(index == _selectedButton)
            {
                return;
            }

            CPAudioController.PlayEvent(EEventTag.MenuTabBottomButtonTap);

            // The click does not select directly; selection follows from the scroll's start and
            // centring callbacks.
            _anchorScroll.ScrollTo(index, false);
        }

        private void OnCenterOnChild(GameObject go) {
            var index = _anchorScroll.GetItemIndex(go.transform);
            // Only a real change plays the switch sound: if the scroll already reported the target
            // on start, centring finds it selected and stays silent.
            if(index == _selectedButton)
            {
                return;
            }

            CPAudioController.PlayEvent(EEventTag.MenuTabSwitch);
            SetSelectedButton(index);
        }

        private void InitScrollBarBackSize()
        {
            // The backing width spans the first to the last button: buttons at x 0, 200, 400 and
            // 600 give a width of 600, and a single button gives 0.
            var first = _buttons[0].transform.localPosition.x;
            var last = _buttons[_buttons.Count - 1].transform.localPosition.x;

            _scrollBarBack.width = Mathf.RoundToInt(last - first);
        }

        private void SyncButtonWithScroll()
        {
            var closestInd = _anchorScroll.FindClosestChild();
            SetSelectedButton(closestInd);
        }
    }

    [Serializable]
    public class BottomPanelButtonParams
    {
        public string labelLocKey;
        public string iconSpriteName;
    }
}
