/*
 * A window shown while a clan battle request is pending, with a cancel button; its info object
 * carries the callback to run on cancel. The back button doesn't close it, and the window keeps
 * the info from onShow until its state is cleared.
 */
using System;
using UnityEngine;
using NorleTia.WinSystem;
using CasualPoker.View.Windows;

namespace CasualPoker.View.Clans.ClanScroll
{
    public class ClanBattleRequestInfo : BaseWindowInfo
    {
        /// <summary>
        /// Callback passed in by whoever opens the window; it is null after the first cancel.
        /// </summary>
        private Action _cancelCallback;

        public ClanBattleRequestInfo(Action cancelCallback)
        {
            _cancelCallback = cancelCallback;
        }

        public void CallCancel()
        {
            ActionExtension.Fire(_cancelCallback);
            
            // не более одного раза
            _cancelCallback = null;
        }

        public override WindowType windowType
        {
            get { return PokerWindowType.Get(EWindowType.ClanBattleRequest); }
        }

        public override bool isUrgent
        {
            get { return false; }
        }

        protected override bool isSingle
        {
            get { return true; }
        }
    }

    public class ClanBattleRequestWindow : UpperWindow
    {
        private ClanBattleRequestInfo _info;

        protected override EWindowType pokerWindowType
        {
            get
            {
                return EWindowType.ClanBattleRequest;
            }
        }

        public override bool canBeClosedWithBackButton
        {
            get { return false; }
        }

        public void OnClickCancel()
        {
            // Info of another type leaves _info null, and the button then only closes the window.
            if (_info != null)
            {
                _info.CallCancel();
            }
            
            Close();
        }
        
        protected override void onShow(BaseWindowInfo info)
        {
            base.onShow(info);

            _info = info as ClanBattleRequestInfo;
        }

        protected override void OnClearState()
        {
            base.OnClearState();

            // Releases the callback together with the rest of the window state.
            _info = null;
        }
    }
}
