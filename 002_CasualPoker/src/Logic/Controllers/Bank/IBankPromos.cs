/*
 * Bank promos contract: a readiness flag, the promo array, a request method and an update event.
 */
using System;
using CasualPoker.Model.Bank;

namespace CasualPoker.Logic.Controllers.Bank
{
    public interface IBankPromos
    {
        bool isInited { get; }
        BankPromo[] allPromos { get; }

        event Action PromosUpdated;

        void RequestPromos();
    }
}
