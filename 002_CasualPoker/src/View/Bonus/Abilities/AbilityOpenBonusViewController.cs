/*
 * Turns each ability-card bonus event into an AbilityOpenInfo that carries the current user, game
 * data and event, and opens as an AbilityOpenBonus window. Queuing and the prediction phase come
 * from BonusViewController.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model;
using CasualPoker.Model.Ability;
using CasualPoker.Model.Events;
using CasualPoker.Model.Res;
using CasualPoker.View.Common.BaseEvents;
using CasualPoker.View.Windows;

namespace CasualPoker.View.Bonus.Abilities
{
    public class AbilityOpenBonusViewController : BonusViewController<BonusEvent>
    {
        private readonly User _user;

        public AbilityOpenBonusViewController(User u, BonusController<BonusEvent> controller, IGameDataController gameData)
            : base(controller, gameData)
        {
            _user = u;
        }

        protected override BaseEventWindowInfo<BonusEvent> CreateInfoFromEvent(BonusEvent e)
        {
            // The same User instance given at construction goes into every info built here.
            return new AbilityOpenInfo(_user, _gameData, e);
        }
    }
}

/// <summary>
/// Declared in the global namespace; AbilityOpenWindow casts the window info it is shown with to
/// this type.
/// </summary>
public class AbilityOpenInfo : CasualPoker.View.Bonus.BonusWindowInfo<CasualPoker.Model.Events.BonusEvent>
{
    public readonly User user;

    public AbilityOpenInfo(CasualPoker.Model.User user, CasualPoker.Logic.Controllers.IGameDataController gameData, CasualPoker.Model.Events.BonusEvent e) : base (gameData, e)
    {
        this.user = user;
    }

    public override EWindowType pokerWindowType
    {
        get { return EWindowType.AbilityOpenBonus; }
    }
}
