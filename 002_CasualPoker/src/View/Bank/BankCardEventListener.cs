/*
 * Bank purchase callbacks: money cards are passed alone, and capsule cards come with their capsule
 * type.
 */
using CasualPoker.Model.Bank;
using CasualPoker.Model.Capsules;

namespace CasualPoker.View.Bank
{
    public interface BankCardEventListener
    {
        void OnBuyMoneyCard(BankCard bc);
        void OnBuyCapsuleCard(BankCard bc, CapsuleType ct);
    }
}
