/*
 * Base for windows that show one InfoEvent. Two such window infos count as equal when
 * EqualHelper.AreEqualObj finds their event data equal; other fields are not compared.
 */
using NorleTia.WinSystem;
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Events;
using CasualPoker.View.Common.BaseEvents;
using JetBrains.Annotations;
using DG.Tweening;

namespace CasualPoker.View.Common.InfoEvents
{
    public abstract class InfoEventWindowInfo<TEvent> : BaseEventWindowInfo<TEvent>
        where TEvent : InfoEvent        
    {
        protected InfoEventWindowInfo(IGameDataController gameData, TEvent e) :
            base(gameData, e)
        {
        }

        protected override bool IsEqual(BaseWindowInfo info)
        {
            var wInfo = info as InfoEventWindowInfo<TEvent>;
            return EqualHelper.AreEqualObj(eventData, wInfo.eventData);
        }       
    }
}
