/*
 * Social-network command that does no real work: Run logs and, through the Timer singleton,
 * schedules completion 0.5 seconds later. OnComplete logs and invokes the optional callback, and
 * OnClear only logs.
 */
using System;
using NorleTia.Social;
using UnityEngine;

namespace CasualPoker.Social
{
    public class MockCommand : SNBaseCommand
    {
        private string _name;
        private Action _onComplete;

        public MockCommand(string name, Action onComplete = null)
        {
            _name = name;
            _onComplete = onComplete;
        }

        public override void Run()
        {
            Debug.Log("MockCommand.Run " + _name);
            // The delay gives the command an asynchronous completion, as a real network call would
            // have.
            Singleton<Timer>.instance.AddDelayCall(CallComplete, 0.5f);
        }

        protected override void OnClear()
        {
            Debug.Log("MockCommand.OnClear " + _name);
        }

        protected override void OnComplete()
        {
            Debug.Log("MockCommand.OnComplete " + _name);
            ActionExtension.Fire(_onComplete);
        }
    }
}
