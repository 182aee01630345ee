/*
 * Window info for opening one capsule. It carries the user controller and capsule type for
 * display, plus a callback supplied by the view controller, which CallReadyToSendEvent invokes
 * with this info to ask for the event's server confirmation.
 */
using System;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model;
using CasualPoker.Model.Capsules;
using CasualPoker.Model.Events;
using CasualPoker.Model.Res;
using CasualPoker.View.Windows;
using CasualPoker.View.Common.BaseEvents;

namespace CasualPoker.View.Bonus.Capsules
{
	public class CapsuleBonusInfo : BonusWindowInfo<CapsuleBonusEvent>
	{
        public readonly UserController              userController;
        public readonly CapsuleType                 capsuleType;

        /// <summary>
        /// Supplied by CapsuleBonusViewController, which checks that this info is still the active
        /// one before forwarding the call.
        /// </summary>
        private Action<CapsuleBonusInfo>            _readyToSendEvent;

        public CapsuleBonusInfo ( IGameDataController gameData, UserController _userController, CapsuleType capsuleType, Action<CapsuleBonusInfo> readyToSendEvent, CapsuleBonusEvent e) : base (gameData, e)
        {
            userController      = _userController;
            this.capsuleType    = capsuleType;
            _readyToSendEvent   = readyToSendEvent;
        }

        public override EWindowType pokerWindowType { get { return EWindowType.CapsuleBonus; } }

        public void CallReadyToSendEvent()
        {
            _readyToSendEvent.Fire(this);
        }
    }
}
