/*
 * Money card: shows the card's money bonus and picks an icon from a digit in the card id. After a
 * buy with in-game money it reports the money card to the event listener.
 */
using NorleTia;
using CasualPoker.Model.Res;
using CasualPoker.View.UIIcons;
using UnityEngine;


namespace CasualPoker.View.Bank {
  public class BankMoneyCard : BankCardView {
    [SerializeField] protected SceneViews.Common.ResourceComponent _bonus;
    [SerializeField] protected UIIconBase _moneyIcon;

    private const string GEM_NAME = "gem";
    private const string GOLD_NAME = "gold";


    public override void SetCard(Model.Bank.BankCard bc) {
      // This is set before the base call, so a caller that wants a different buy state must set it
      // after SetCard.
      SetInstantBuyState(true);
      base.SetCard(bc);

      if (_moneyIcon != null) {
        _moneyIcon.SetIconName(GenerateIconName(bc.name));
      }

      // A bonus that is not money logs an error and leaves the bonus display as it was.
      MoneyResource moneyRes = bc.bonus as MoneyResource;
      if (moneyRes == null) {
        Log.Error("[BankMoneyCard] not money bonus: " + bc.name);
        return;
      }

      Color bonusColor = GetBonusNormColor();
      _bonus.SetNormColor(bonusColor);
      _bonus.ShowMoney(moneyRes.money);
    }

    protected override void OnBuyForNotRealMoneySuccess() {
      _eventListener.OnBuyMoneyCard(_card);
    }

    private static Color GetBonusNormColor() {
      return Color.white;
    }

    /// <summary>
    /// Gold is checked before gem. Example: the id gem2 has no gold, yields index 2 and gives the
    /// name bank_dust_icon_1.
    /// </summary>
    private static string GenerateIconName(string cardId) {
      int index;
      Model.MoneyData.EType type = Model.MoneyData.EType.soft; // default
      if (TryToExtractIndex(cardId, GOLD_NAME, out index)) {
        type = Model.MoneyData.EType.soft;
      } else if (TryToExtractIndex(cardId, GEM_NAME, out index)) {
        type = Model.MoneyData.EType.dust;
      }

      return string.Format("bank_{0}_icon_{1}", type, --index); // count from 0
    }

    private static bool TryToExtractIndex(string cardId, string name, out int index) {
      const System.StringComparison compareType = System.StringComparison.Ordinal;

      // The search is ordinal, and only the single character right after the first match is
      // parsed, so gold12 gives index 1.
      int startPos = cardId.IndexOf(name, compareType);
      if (startPos < 0) {
        index = 0;
        return false;
      }

      startPos += name.Length;
      return int.TryParse(cardId.Substring(startPos, 1), out index);
    }
  }
}
