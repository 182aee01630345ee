/*
 * Contract for bank data: a promos source, categorised cards, a card lookup by string id and a
 * cards-changed event.
 */
using System;
using CasualPoker.Model.Bank;
using CasualPoker.Model.Capsules;

namespace CasualPoker.Logic.Controllers.Bank
{
    public interface IBankController
    {
        IBankPromos bankPromos { get; }
        BankCategory[] allCards { get; }
        event Action OnCardsUpdated;

        BankCard GetCardById(string id);

    }
}
