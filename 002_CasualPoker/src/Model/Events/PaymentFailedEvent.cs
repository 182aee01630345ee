/*
 * Event fixed to the PaymentFailed type that keeps a purchase hash and a server error code.
 */
using CasualPoker.Purchases;

namespace CasualPoker.Model.Events
{
  public class PaymentFailedEvent : BaseEvent, IHasPurchaseHash
  {
    private const int CODE_DUPLICATE_PAYMENT = 901;

    private readonly int _errorCode;

    public PaymentFailedEvent(int eventId, string purchaseHash, int errorCode) : base(eventId, EEventType.PaymentFailed)
    {
      this.purchaseHash = purchaseHash;
      _errorCode = errorCode;
    }

    public string purchaseHash { get; private set; }

    /// <summary>
    /// Only CODE_DUPLICATE_PAYMENT (901) is treated as non-critical; every other code, including 0,
    /// reports true.
    /// </summary>
    public bool isCriticalError
    {
      get
      {
        if (_errorCode == CODE_DUPLICATE_PAYMENT)
        {
          return false;
        }
        return true;
      }
    }
  }
}
