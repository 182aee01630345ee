/*
 * Daily offer category that replaces its cards with a countdown while the daily offer timer runs.
 * It follows the OfferDailyListener and keeps a one-second tick only while the timer is active. It
 * reports height changes so the bank screen can restack categories.
 */
using System;
using NorleTia;
using CasualPoker.Logic.Controllers.Localization;
using JetBrains.Annotations;
using UnityEngine;


namespace CasualPoker.View.Bank {
  public class BankOfferDailyCategory : BankCardsCategory {
    private const float TIMER_UPDATE_PERIOD = 1;

    [SerializeField] protected int _normalHeight;
    [SerializeField] protected int _timerHeight;
    [SerializeField] protected GameObject _allCardsView;
    [SerializeField] protected GameObject _allTimerView;
    [SerializeField] protected UITable _timerTable;
    [SerializeField] protected UILabel _timerLabel;

    private OfferDailyListener _eventListener;

    public event Action HeightChangedEvent;


    public void InitEventListener(OfferDailyListener odl) {
      _eventListener = odl;
      // The immediate call brings the view and timer in line with the current state.
      _eventListener.OnEventsChanged += OnEventsChanged;
      OnEventsChanged();
    }

    [UsedImplicitly]
    private void OnDestroy() {
      // Expects InitEventListener to have run, since the listener is read without a check.
      _eventListener.OnEventsChanged -= OnEventsChanged;
      Timer.instance.Remove(OnTickTimer);
    }

    private void OnEventsChanged() {
      // Removing first keeps repeated event changes from stacking tick callbacks.
      Timer.instance.Remove(OnTickTimer);

      if (_eventListener.activeTimer.isActive) {
        Timer.instance.AddTickTimer(OnTickTimer, TIMER_UPDATE_PERIOD);
      }

      UpdateView();
    }

    private void OnTickTimer() {
      // The tick that sees the timer end removes itself but still redraws once, which switches the
      // view back to the cards.
      if (!_eventListener.activeTimer.isActive) {
        Timer.instance.Remove(OnTickTimer);
      }

      UpdateView();
    }

    private void UpdateView() {
      int timeLeft = _eventListener.activeTimer.GetTimeToFinishAsInt();
      bool showTimer = timeLeft > 0;

      _allTimerView.SetActive(showTimer);
      _allCardsView.SetActive(!showTimer);

      if (showTimer) {
        _timerLabel.text = LocalizationHelper.GetFormatTime(timeLeft, false);
        _timerTable.repositionNow = true;
      }

      int height = showTimer ? _timerHeight : _normalHeight;
      // The event fires only when the height actually changes.
      if (_boundsWidget.height != height) {
        _boundsWidget.height = height;
        HeightChangedEvent.Fire();
      }
    }

  }
}
