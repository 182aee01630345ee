/*
 * Lets the player pick a visible arena with left/right buttons mirrored by a circular scroll of
 * arena icons. It shows the current arena's buy-in, prize and title. The left/right component owns
 * the current index; UpdateView pushes it to the scroll and labels. The index is restored per user
 * on Init and saved only when a battle starts. Init must run before any other member, because
 * every field is set there.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Model;
using CasualPoker.Model.Arenas;
using CasualPoker.View.Common;
using CasualPoker.View.Pvp.AreaCircleScroll;
using CasualPoker.View.SceneViews.Common;
using CircleScroll;
using CircleScroll.DGTween;
using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;

namespace CasualPoker.View.Pvp
{
    public class PvpScreenChooseArena : MonoBehaviour
    {
        /// <summary>
        /// Passed to CheckIfEnough as the place label for the money check.
        /// </summary>
        private const string BUY_PLACE = "StartBattle";
        private const bool IS_LOOPED = false;

        /// <summary>
        /// The fade time is the scroll tween time times this factor; for example, a tweenTime of
        /// 0.5 s gives a 0.1 s fade.
        /// </summary>
        private const float ALPHA_ANIM_COEF = 0.2f;
        
        [SerializeField] protected BaseLeftRightComponent _leftRightButtons;
        [SerializeField] protected ResourceComponent _priceValue;
        [SerializeField] protected ResourceComponent _battlePrizeValue;
        [SerializeField] protected BaseCircleScrollFactory _arenaIconFactory;
        [SerializeField] protected DGCircleScrollParams _scrollParams;
        [SerializeField] protected int _scrollViewDepth;
        [SerializeField] protected UILabel _arenaTitle;
        [SerializeField] protected UIWidget _alphaPartWidget;
        
        private List<Arena> _arenas;
        private IMoneyController _moneyController;
        private CircleScrollController _circleScroll;
        private RectAlphaAnimation _alphaPart;
        private PvpBuyinSaver _buyinSaver;

        public Action StartBattleEvent;

        /// <summary>
        /// This is an index into the filtered _arenas list, so it yields the arena's own id, not
        /// its position.
        /// </summary>
        public int arenaId
        {
            get { return _arenas[_leftRightButtons.curIndex].id; }
        }

        public void Init(int userId, IGameDataController gd, IMoneyController mc)
        {
            _moneyController = mc;
            _moneyController.OnMoneyUpdated += OnMoneyUpdated;

            _arenas = new List<Arena>();
            // Only visible arenas are kept. Every index used by the buttons, the scroll and the
            // saver refers to this filtered list.
            foreach (var arena in gd.allArenas)
            {
                if (arena.visible)
                    _arenas.Add(arena);
            }

            _buyinSaver = new PvpBuyinSaver(userId);
            var startIndex = _buyinSaver.GetSavedBuyinIndex();
            // The count comes from the filtered list, and IS_LOOPED false means there is no
            // wrap-around at either end.
            _leftRightButtons.SetValues(_arenas.Count, startIndex, IS_LOOPED);
            _leftRightButtons.IndexChanged += LeftRightButtonsOnIndexChanged;

            // InitCircleScroll reads curIndex, so it must follow SetValues.
            InitCircleScroll();

            _alphaPart = new RectAlphaAnimation(_alphaPartWidget, _scrollParams.tweenTime * ALPHA_ANIM_COEF);
            _alphaPart.ShowInstant();
            
            UpdateView();
        }

        private void InitCircleScroll()
        {
            // One ArenaCircleData is built per arena in the same order, so scroll indices match
            // button indices.
            var lst = new ICircleScrollData[_arenas.Count];
            for (var i = 0; i < lst.Length; i++)
                lst[i] = new ArenaCircleData(_arenas[i]);

            var tweener = new CircleScrollTweener(_scrollParams);

            _circleScroll = new CircleScrollController(_arenaIconFactory, tweener, _scrollViewDepth);
            _circleScroll.SetData(lst, _leftRightButtons.curIndex);
            // The angle modifier is added only when an angle ease is configured.
            if (_scrollParams.angleEase != Ease.Unset)
                _circleScroll.SetAngleModifier(new DGCircleScrollAngleModifier(_scrollParams));
            _circleScroll.TweenStart += CircleScrollOnTweenStart;
            _circleScroll.TweenComplete += CircleScrollOnTweenComplete;
        }

        private void OnMoneyUpdated()
        {
            UpdateView();
        }

        private void OnDestroy()
        {
            if (_moneyController != null)
                _moneyController.OnMoneyUpdated -= OnMoneyUpdated;
        }

        /// <summary>
        /// Bound from the UI rather than called from code. The index is saved and the event fired
        /// only when the money check passes.
        /// </summary>
        [UsedImplicitly]
        public void OnClickStartBattle()
        {
            if (_moneyController.CheckIfEnough(GetCurrentBuyIn(), BUY_PLACE))
            {
                _buyinSaver.SaveIndex(_leftRightButtons.curIndex);
                StartBattleEvent.Fire();
            }
        }

        private void LeftRightButtonsOnIndexChanged()
        {
            UpdateView();
        }

        /// <summary>
        /// The price is shown together with the money controller, so calling this again on
        /// OnMoneyUpdated keeps that display current.
        /// </summary>
        private void UpdateView()
        {
            var arena = GetCurrentArena();
            
            _priceValue.ShowMoney(arena.buyIn, _moneyController);
            _battlePrizeValue.ShowMoney(arena.battlePrize);
            
            _circleScroll.SetIndex(_leftRightButtons.curIndex);

            _arenaTitle.text = arena.title;
        }

        private MoneyData GetCurrentBuyIn()
        {
            return GetCurrentArena().buyIn;
        }

        private Arena GetCurrentArena()
        {
            return _arenas[_leftRightButtons.curIndex];
        }
        
        /// <summary>
        /// The info part fades out while the scroll rotates and fades back in when it stops.
        /// </summary>
        private void CircleScrollOnTweenStart()
        {
            _alphaPart.Hide();
        }

        private void CircleScrollOnTweenComplete()
        {
            _alphaPart.Show();
        }
    }
}
