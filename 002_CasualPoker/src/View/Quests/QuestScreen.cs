/*
 * Quest list screen: a grid holds one QuestSlot per allowed active quest, plus an EmptyQuestSlot
 * counting down to the next quest. TryToUpdateView is the single refresh path. It is skipped while
 * any slot animates and shows a wait window while a server reply is pending. Replace and reward
 * clicks start a slot animation, mark the screen as waiting and send a request. DataUpdated clears
 * the wait and refreshes, and each finished slot animation retries the refresh. Timers built from
 * the controller's time marks, plus a one-second margin, re-request data or refresh the view.
 */
using System;
using System.Collections.Generic;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.Model.Capsules;
using CasualPoker.Model.Quests;
using CasualPoker.View.Permanent.Hint;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.Modal;
using Utils.Ngui;
using UnityEngine;

namespace CasualPoker.View.Quests
{
    public class QuestScreen : MonoBehaviour
    {
        /// <summary>
        /// Added to timer delays so callbacks fire one second after a time mark would expire.
        /// </summary>
        private const float TIME_ERROR = 1f;
        
        [SerializeField] protected EmptyQuestSlot _emptySlotPrefab;
        [SerializeField] protected UIGrid _slotGrid;
        [SerializeField] protected QuestSlot _slotPrefab;

        private EmptyQuestSlot _emptySlot;
        private List<QuestSlot> _slots;

        private HintManager _hintManager;
        private IQuestController _questController;
        private IGameDataController _gameData;

        private bool _isWaitingForServer;
        private Action _waitCallback;

        public void Init(HintManager hm, IQuestController qc, IGameDataController gd)
        {
            _hintManager = hm; 
            _questController = qc;
            _questController.DataUpdated += OnDataUpdated;
            _gameData = gd;

            // The slot count is fixed here from maxActiveQuestsCount. Quests beyond that count are
            // logged in TryToUpdateView and not shown.
            _slots = _slotGrid.AddChildren(_slotPrefab, _questController.maxActiveQuestsCount);
            for (var i = 0; i < _slots.Count; i++)
            {
                var slot = _slots[i];
                slot.SetIndex(i);
                
                slot.AnimationComplete += SlotOnAnimationComplete;
                slot.GetRewardClick += SlotOnGetRewardClick;
                slot.ReplaceClick += SlotOnReplaceClick;
            }

            _emptySlot = _slotGrid.transform.AddChildSimple(_emptySlotPrefab);

            // The first layout snaps into place, then cached data is drawn before fresh data is
            // requested.
            SetSlotsToDefPositions();
            TryToUpdateView();
            _questController.RequestDataUpdate();
        }

        private void SetSlotsToDefPositions()
        {
            // Smooth animation is turned off for a single Reposition so slots jump straight to
            // place, then it is restored.
            if (_slotGrid.animateSmoothly)
            {
                _slotGrid.animateSmoothly = false;
                _slotGrid.Reposition();
                _slotGrid.animateSmoothly = true;
            }
        }

        /// <summary>
        /// Timers are dropped while paused. On resume, fresh data is requested, and the resulting
        /// refresh schedules new timers.
        /// </summary>
        private void OnApplicationPause(bool paused)
        {
            if (_questController == null)
                return;
            
            if (paused)
                ClearTimers();
            else
                _questController.RequestDataUpdate();
        }
        
        private void OnDestroy()
        {
            if (_questController != null)
            {
                _questController.DataUpdated -= OnDataUpdated;
                _questController = null;
            }

            // Closes the wait window if one is still open.
            TryToClearWaitCallback();

            ClearTimers();
        }

        private void SlotOnAnimationComplete(QuestSlot questSlot)
        {
            TryToUpdateView();
        }
        
        private void OnDataUpdated()
        {
            _isWaitingForServer = false;
            TryToUpdateView();
        }
        
        private void TryToUpdateView()
        {
            // Skipped during slot animations; SlotOnAnimationComplete calls this again once an
            // animation ends.
            if (IsAnimationInProgress())
                return;

            if (_isWaitingForServer)
            {
                CheckShowWaitWindow();
                return;
            }
            
            // Reaching this point means no reply is pending, so any open wait window is closed.
            TryToClearWaitCallback();

            AddTimer(OnCanReplaceTimer, _questController.timeRemainToChange);
            AddTimer(OnNewQuestTimer, _questController.timeRemainToGetNew);

            // Replacing is free when the change cooldown mark is no longer active.
            var replaceWillBeFree = !_questController.timeRemainToChange.isActive;

            // Maps the quest ids of slots currently shown, so a quest that is still present keeps
            // its slot across refreshes.
            var hashByIds = new Dictionary<int, QuestSlot>();
            foreach (var slot in _slots)
            {
                if (slot.go.activeSelf && slot.data != null)
                    hashByIds.Add(slot.data.id, slot);
            }
            // Free starts as all slots and loses those whose quest is still listed. For example,
            // slots A(q1), B(q2) and hidden C with quests [q2, q5] leave free = [A, C]. Then q2
            // stays in B, q5 takes A, and C remains free.
            var free = new List<QuestSlot>(_slots);
            foreach (var quest in _questController.quests)
            {
                QuestSlot keptSlot;
                if (hashByIds.TryGetValue(quest.id, out keptSlot))
                    free.Remove(keptSlot);
            }
            
            for (var i = 0; i < _questController.quests.Length; i++)
            {
                var quest = _questController.quests[i];
                QuestSlot questSlot;
                var result = hashByIds.TryGetValue(quest.id, out questSlot);
                // A new quest takes the first free slot. With none free, questSlot stays null from
                // TryGetValue and the loop stops.
                if (!result && free.Count > 0)
                    questSlot = free[0];
                if (questSlot == null)
                {
                    Debug.LogError("[QuestsScreen] quest count is more than slots count");
                    break;
                }
                free.Remove(questSlot);

                questSlot.go.SetActive(true);
                questSlot.SetData(_gameData, quest, replaceWillBeFree);
            }

            // Unused slots are hidden, and the empty slot is shown, only when there are fewer
            // quests than the maximum.
            var b = _questController.quests.Length < _questController.maxActiveQuestsCount;
            _emptySlot.gameObject.SetActive(b);
            if (b)
            {
                _emptySlot.SetData(_questController.timeRemainToGetNew);
                foreach (var slot in free)
                    slot.go.SetActive(false);
                // If the new-quest wait has already run out but no quest has arrived, data is
                // polled again after one second. Removing first stops polls from stacking.
                if (!_questController.timeRemainToGetNew.isActive)
                {
                    Timer.instance.Remove(OnRequestDataUpdateTimer);
                    Timer.instance.AddDelayCall(OnRequestDataUpdateTimer, TIME_ERROR);
                }
            }

            _slotGrid.Reposition();
        }

        private void SlotOnReplaceClick(QuestSlot questSlot)
        {
            if (questSlot.data.isCompleted)
            {
                Debug.LogError("[QuestScreen] Completed quests can't be replaced");
                return;
            }
            
            // During the cooldown a hint shows the remaining seconds, formatted into %TIME%;
            // otherwise the player is asked to confirm.
            var remainTime = _questController.timeRemainToChange.GetTimeToFinishAsInt();
            if (remainTime > 0)
            {
                var timeStr = LocalizationHelper.GetFormatTime(remainTime, false, 2);
                var text = Locale.GetText("ET_QUEST_REPLACE_HINT");
                _hintManager.ShowHint(text.Replace("%TIME%", timeStr));
            }
            else
                AskToReplaceQuest(questSlot);
        }

        private void AskToReplaceQuest(QuestSlot slot)
        {
            var data = new ModalData(Locale.GetText("ET_QUEST_ASK_REPLACE_MESSAGE"),
                Locale.GetText("ET_QUEST_ASK_REPLACE_TITLE"));
            data.AddNoButton(null);
            data.AddYesButton(() =>
            {
                // The animation starts before the waiting state, so CheckShowWaitWindow defers the
                // wait window until the animation ends.
                slot.RunReplaceAnimation();
                StartWaitingForServer();
                _questController.ReplaceQuest(slot.data.id);
            });
            
            PokerWinUtils.OpenInfoModalWindow(data);
        }

        private void SlotOnGetRewardClick(QuestSlot questSlot)
        {
            if (!questSlot.data.isCompleted)
            {
                Debug.LogError("[QuestScreen] quest is not completed");
                return;
            }

            // Same order as replacement: the animation runs first and the wait window follows when
            // it finishes.
            questSlot.RunRewardAnimation();
            StartWaitingForServer();
            _questController.CompleteQuest(questSlot.data.id);
        }

        private void StartWaitingForServer()
        {
            _isWaitingForServer = true;
            CheckShowWaitWindow();
        }

        /// <summary>
        /// At most one wait window is open at a time; the stored Action closes it.
        /// </summary>
        private void CheckShowWaitWindow()
        {
            if (_waitCallback != null)
                return;
            if (IsAnimationInProgress())
                return;
            
            if (_isWaitingForServer)
                _waitCallback = WaitWindow.Show();
        }
        
        private bool IsAnimationInProgress()
        {
            for (var i = 0; i < _slots.Count; i++)
            {
                if (_slots[i].isAnimationInProgress)
                    return true;
            }
            return false;
        }

        private void TryToClearWaitCallback()
        {
            if (_waitCallback != null)
            {
                _waitCallback();
                _waitCallback = null;
            }
        }

        /// <summary>
        /// The old timer is removed on every refresh and re-added only for an active mark. For
        /// example, 30 s remaining schedules the callback in 31 s.
        /// </summary>
        private void AddTimer(Action callback, Utils.TimeMark timeMark)
        {
            Timer.instance.Remove(callback);
            if (timeMark.isActive)
                Timer.instance.AddDelayCall(callback, timeMark.GetTimeToFinish() + TIME_ERROR);
        }

        private void ClearTimers()
        {
            Timer.instance.Remove(OnNewQuestTimer);
            Timer.instance.Remove(OnCanReplaceTimer);
            Timer.instance.Remove(OnRequestDataUpdateTimer);
        }

        private void OnRequestDataUpdateTimer()
        {
            _questController.RequestDataUpdate();
        }

        private void OnNewQuestTimer()
        {
            _questController.RequestDataUpdate();
        }

        /// <summary>
        /// Only redraws the view locally, so slots pick up that replacing is now free.
        /// </summary>
        private void OnCanReplaceTimer()
        {
            TryToUpdateView();
        }
    }
}
