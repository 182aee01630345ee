/*
 * State listener that reports a progress of 1 only when the main controller's state equals the
 * awaited state and 0 for any other, so its progress jumps from 0 to 1 on reaching that state.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.States;
using CasualPoker.View.Bundles;
using UnityEngine;

namespace CasualPoker.View.GameLoading
{
    public class WaitForControllerState : ControllerStateListener
    {
        private readonly EGameState _waitState;


        public WaitForControllerState(MainController mc, EGameState waitState) : base(mc) {
            _waitState = waitState;
        }

        protected override float GetStateProgress(EGameState state) {
            return state == _waitState ? 1f : 0f;
        }
    }
}
