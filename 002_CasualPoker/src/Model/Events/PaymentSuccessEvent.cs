/*
 * Payment success event that stores a purchase hash, readable publicly and through
 * IHasPurchaseHash.
 */
using CasualPoker.Purchases;

namespace CasualPoker.Model.Events
{
  public class PaymentSuccessEvent : BaseEvent, IHasPurchaseHash
  {
    public PaymentSuccessEvent(int eventId, EEventType type, string hash) : base(eventId, type)
    {
      purchaseHash = hash;
    }

    public string purchaseHash { get; private set; }
  }
}
