/*
 * Game state that waits for the battle to end: Run subscribes to the finish-battle event, and the
 * first such event completes the state with success. Clear unsubscribes, whether it is reached
 * through Finish or Terminate.
 */
using System;

namespace CasualPoker.Logic.Controllers.States 
{
    public class BattleState : GameState
    {
        readonly IGameEvents _gameEvents;
        
        public BattleState(Action<bool> onComplete, IGameEvents gameEvents): base(onComplete)
        {
            _gameEvents = gameEvents;
        }
        
        public override EGameState state => EGameState.BattleInProgress;

        public override void Run()
        {
            _gameEvents.OnFinishBattle += FinishBattleHandler;
        }

        void FinishBattleHandler()
        {
            Finish(true);
        }
        
        protected override void Clear()
        {
            _gameEvents.OnFinishBattle -= FinishBattleHandler;
        }
    }
}
