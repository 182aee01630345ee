/*
 * Bundles view-side services behind one interface: name entry, token storage, the first-battle
 * decision, direct and PvP battle start screens, loading, errors, money prompts, news,
 * localization and the old-user greeting. It also holds the default language string, so logic
 * reaches all of these through a single object.
 */
using CasualPoker.Logic.Controllers.News;
using CasualPoker.Logic.Controllers.OldUser;
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Logic.Controllers.Money;
using CasualPoker.Logic.Controllers.Localization;

namespace CasualPoker.Logic.Controllers
{
    public interface IGameView
    {
        INameProvider nameProvider { get; }
        ITokenSaver tokenSaver { get; }
        IFirstBattleLogic firstBattleLogic { get; }
        IDirectStartBattleView directStartBattleView { get; }
        IPvpStartBattleView pvpStartBattleView { get; }
        IMainLoader mainLoader { get; }
        IErrorView errorView { get; }
        IMoneyView moneyView { get; }
        INewsView newsView { get; }
        ILocalizationController localizationController { get; }
        IOldUserView oldUserView { get; }
        string defaultLang { get; }
    }

}
