/*
 * Displays a daily-offer card exactly as its money-card base does, and adds one serialized label
 * field.
 */
using CasualPoker.Model.Bank;
using UnityEngine;


namespace CasualPoker.View.Bank {
  public class BankOfferDailyCard : BankMoneyCard {
    [SerializeField] protected UILabel _arenaLabel;

    public override void SetCard(BankCard bc) {
      base.SetCard(bc);

      Debug.LogWarning("TODO: v3. What to do with arenaLabel?");
    }
  }
}
