/*
 * Event carrying an array of resource bonuses and an optional purchase hash. The hash is exposed
 * only through the explicit IHasPurchaseHash implementation, so reading it needs a cast to that
 * interface.
 */
using CasualPoker.Model.Res;
using CasualPoker.Purchases;

namespace CasualPoker.Model.Events
{
  public class BonusEvent : BaseEvent, IHasPurchaseHash
  {
    public readonly Resource[] bonuses;

    public BonusEvent(int eventId, EEventType type, Resource[] bonuses, string purchaseHash = null) : base(eventId, type)
    {
      this.bonuses = bonuses;
      _purchaseHash = purchaseHash;
    }

    private readonly string _purchaseHash;
    string IHasPurchaseHash.purchaseHash { get { return _purchaseHash; } }
  }
}
