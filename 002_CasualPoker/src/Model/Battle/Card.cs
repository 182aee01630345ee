/*
 * Playing card with a suit, a rank and a two-character name such as "AS", built from the enums'
 * Description letters or parsed back from them. An empty name marks a closed card, with
 * CLOSED_CARD as the shared instance. Equality and hashing cover suit, rank and name together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace CasualPoker.Model.Battle {
  public class Card {
    public readonly ESuit suit;

    public readonly EValue value;

    public readonly string strName;

    public Card() {
      strName = string.Empty;
      suit = ESuit.None;
      value = EValue.None;
    }

    public Card(ESuit suit, EValue value) {
      this.suit = suit;
      this.value = value;
      strName = EnumUtils.GetDescription(value) + EnumUtils.GetDescription(suit);
    }

    /// <summary>
    /// A string under two characters keeps its name but leaves suit and rank at None, so "" gives a
    /// closed card. Longer strings have only their first two characters parsed.
    /// </summary>
    public Card(string valueAndSuit) {
      strName = valueAndSuit;
      if (valueAndSuit.Length < 2) {
        return;
      }

      value = EnumUtils.GetValueFromDescription<EValue>(valueAndSuit[0].ToString());
      suit = EnumUtils.GetValueFromDescription<ESuit>(valueAndSuit[1].ToString());
    }

    /// <summary>
    /// Yields 52 cards, suit by suit from Clubs to Spades and ranks Two through Ace, relying on the
    /// ranks being the consecutive integers 1 to 13.
    /// </summary>
    public static IEnumerable<Card> AllCards() {
      foreach (var suit in ALL_SUITS) {
        for (var value = EValue.Two; value <= EValue.Ace; value++) {
          yield return new Card(suit, value);
        }
      }
    }

    public bool isOpened => strName.Length > 0;

    public const EValue MIDDLE_VALUE = EValue.Eight;

    public static Card[] CreateArr(params string[] strings) {
      return strings.Select(str => new Card(str)).ToArray();
    }

    public static List<Card> GetListOfCards(List<string> strings) {
      return strings.Select(str => new Card(str)).ToList();
    }

    public override string ToString() {
      return strName;
    }

    public override bool Equals(object obj) {
      var item = obj as Card;
      if (item == null) {
        return false;
      }

      return suit == item.suit
             && value == item.value
             && string.Equals(strName, item.strName);
    }

    public override int GetHashCode() {
      unchecked {
        var hashCode = (int) suit;
        hashCode = (hashCode * 397) ^ (int) value;
        hashCode = (hashCode * 397) ^ (strName != null ? strName.GetHashCode() : 0);
        return hashCode;
      }
    }

    public static readonly ESuit[] ALL_SUITS = {ESuit.Clubs, ESuit.Diamonds, ESuit.Hearts, ESuit.Spades};
    public static readonly Card[] EMPTY_CARD_ARR = new Card[0];
    public static readonly Card CLOSED_CARD = new Card();

    public enum ESuit {
      None = 0,
      
      [Description("C")]
      Clubs = 1,

      [Description("D")]
      Diamonds = 2,

      [Description("H")]
      Hearts = 3,

      [Description("S")]
      Spades = 4,
    }

    public enum EValue {
      None = 0,
      
      [Description("2")]
      Two = 1,

      [Description("3")]
      Three = 2,

      [Description("4")]
      Four = 3,

      [Description("5")]
      Five = 4,

      [Description("6")]
      Six = 5,

      [Description("7")]
      Seven = 6,

      [Description("8")]
      Eight = 7,

      [Description("9")]
      Nine = 8,

      [Description("T")]
      Ten = 9,

      [Description("J")]
      Jack = 10,

      [Description("Q")]
      Queen = 11,

      [Description("K")]
      King = 12,

      [Description("A")]
      Ace = 13,
          
      /// <summary>
      /// COUNT is 14, one past Ace, so it also counts the None slot.
      /// </summary>
      COUNT = Ace + 1,
    }
  }
}
