/*
 * Promo kinds; only bankOffer is defined besides undefined.
 */
namespace CasualPoker.Model.Bank
{
    public enum EPromo
    {
        undefined = 0,
        bankOffer = 1
    }
}
