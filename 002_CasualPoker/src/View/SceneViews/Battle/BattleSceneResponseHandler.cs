/*
 * Paces battle responses against the UI command queue: the next response is handled only while the
 * queue is empty, so one response's visuals finish before the next response is processed. It
 * retries both when a new response arrives and when the queue changes state.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.View.Command;

namespace CasualPoker.View.SceneViews.Battle
{
    public class BattleSceneResponseHandler
    {
        private readonly CommandsQueueController _uiQueueController;
        private readonly IBattleController        _battleController;
        /// <summary>
        /// True while a response is being handled, so that queue state changes caused by commands
        /// it enqueues do not re-enter the loop.
        /// </summary>
        private          bool                     _ignoreUiQueueEvents;

        public BattleSceneResponseHandler(CommandsQueueController qc, IBattleController bc)
        {
            _uiQueueController = qc;
            _battleController = bc;
            _ignoreUiQueueEvents = false;
        }

        public void Start()
        {
            _uiQueueController.onStateChangedEvent += UiQueueStateChangeHandler;
            _battleController.OnNewResponse += NewResponsesHandler;
            TryToHandleNextResponse();
        }

        public void Dispose()
        {
            _battleController.OnNewResponse -= NewResponsesHandler;
            _uiQueueController.onStateChangedEvent -= UiQueueStateChangeHandler;
        }

        private void NewResponsesHandler()
        {
            TryToHandleNextResponse();
        }

        private void UiQueueStateChangeHandler()
        {
            if (_ignoreUiQueueEvents == false)
            {
                TryToHandleNextResponse();
            }
        }

        private void TryToHandleNextResponse()
        {
            // Loops because handling a response may enqueue nothing, in which case the queue stays
            // empty and the next response follows at once.
            while (_battleController.hasResponses && _uiQueueController.isQueueEmpty)
            {
                _ignoreUiQueueEvents = true;
                _battleController.HandleNextResponse();
                _ignoreUiQueueEvents = false;
            }
        }
    }
}
