/*
 * Base window info for tree-containing windows: holds the hint manager, the hero card data and an
 * optional callback that fires at most once when the window starts to close.
 */
using System;
using NorleTia.WinSystem;
using CasualPoker.Model.Ability;
using CasualPoker.View.Permanent.Hint;
using JetBrains.Annotations;


namespace CasualPoker.View.SceneViews.Heroes.Abilities
{
	public abstract class TreeContainingInfo : BaseWindowInfo
    {
        public TreeContainingInfo([NotNull] HintManager hm, [NotNull] HeroCardData hcd, Action startCloseCallback)
        {
            hintManager = hm;
            heroCardData = hcd;
            _startCloseCallback = startCloseCallback;
        }

        public override bool isUrgent => false;
        public readonly HintManager hintManager;
        public readonly HeroCardData heroCardData;
        private Action _startCloseCallback;
        protected override bool isSingle => true;
        
        public void OnStartClose()
        {
            // The callback is cleared after the call, so closing again does not fire it a second
            // time.
            if (_startCloseCallback != null)
            {
                _startCloseCallback();
                _startCloseCallback = null;
            }
        }
    }
}
