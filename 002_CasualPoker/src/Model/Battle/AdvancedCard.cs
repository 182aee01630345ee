/*
 * Wraps a Card with its position, hand id, owning user id and applied effects, which are keyed by
 * user id. Instances are immutable: each Clone method copies every field except the one it
 * replaces. CompareTo orders cards by position so lists can be sorted. The owner id splits effects
 * into the owner's and the rival's, and equality covers position, owner, card, hand and effects.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace CasualPoker.Model.Battle {
   public class AdvancedCard : IComparable<AdvancedCard> {
    public static readonly AdvancedCard[] EMPTY_CARD_ARR = new AdvancedCard[0];
    public static readonly ECardEffect[] EMPTY_LIST = new ECardEffect[0];
    
    /// <summary>
    /// Used whenever no effects are given, so the effect map is never null.
    /// </summary>
    private static readonly IDictionary<int, ECardEffect[]> EMPTY_EFFECTS = new Dictionary<int, ECardEffect[]>();

    public readonly int position;
    public readonly Card card;
    public readonly int handId;

    private readonly int _userID;
    private readonly IDictionary<int, ECardEffect[]> _appliedCardEffects;

    public AdvancedCard(string cardValue) : this(new Card(cardValue)) {}
    
    /// <summary>
    /// These constructors pass default, which is null for the dictionary and so yields the empty
    /// map; user and hand id are 0.
    /// </summary>
    public AdvancedCard(Card card) : this(card, 0, default, 0, 0) {}

    public AdvancedCard(string cardValue, int position) : this(new Card(cardValue), position, default, 0, 0) {}
    
    public AdvancedCard(Card card, int position) : this(card, position, default, 0, 0) {}

    /// <summary>
    /// A face-down card at a position, using the shared closed card with an empty name.
    /// </summary>
    public AdvancedCard(int position) : this(Card.CLOSED_CARD, position, default, 0, 0) {}

    public AdvancedCard(Card card, int position, IDictionary<int, ECardEffect[]> effects, int userID, int handId) {
      this.position = position;
      this.card = card;
      this.handId = handId;
      _appliedCardEffects = effects ?? EMPTY_EFFECTS;
      _userID = userID;
    }

    /// <summary>
    /// True only for the "--" name, which HandsCardsData.hasSecondHand skips.
    /// </summary>
    public bool isRemovedCard {
      get { return card.strName == "--"; }
    }

    /// <summary>
    /// Compares positions only, so Sort puts position 0 first and treats cards at the same position
    /// as equal.
    /// </summary>
    public int CompareTo(AdvancedCard other) {
      return position.CompareTo(other.position);
    }
    
    public AdvancedCard CloneWithNewCard(Card newCard) {
      return new AdvancedCard(newCard, position, _appliedCardEffects, _userID, handId);
    }
    
    /// <summary>
    /// Drops the card identity and the effects but keeps position, owner and hand.
    /// </summary>
    public AdvancedCard CloneAsClosedCard() {
      return new AdvancedCard(Card.CLOSED_CARD, position, null, _userID, handId);
    }
    
    public AdvancedCard CloneWithNewPosition(int newPosition) {
      return new AdvancedCard(card, newPosition, _appliedCardEffects, _userID, handId);
    }
    
    public AdvancedCard CloneWithNewEffects(IDictionary<int, ECardEffect[]> newEffects) {
      return new AdvancedCard(card, position, newEffects, _userID, handId);
    }

    public IDictionary<int, ECardEffect[]> appliedCardEffects {
      get { return _appliedCardEffects; }
    }

    public ECardEffect[] userEffects => GetEffects(true);

    public ECardEffect[] rivalEffects => GetEffects(false);

    public override string ToString() {
      StringBuilder sb = new StringBuilder();
      ToString(sb);
      return sb.ToString();
    }

    public override bool Equals(object obj) {
      var oth = obj as AdvancedCard;
      if (oth == null) {
        return false;
      }

      if (position != oth.position) {
        return false;
      }

      return EqualsIgnorePosition(oth);
    }

    public bool EqualsIgnorePosition(AdvancedCard other) {
      if (_userID != other._userID) {
        return false;
      }

      if (!card.Equals((object)other.card)) {
        return false;
      }

      if (handId != other.handId) {
        return false;
      }

      if (!EqualHelper.AreEqualIgnoreOrder(_appliedCardEffects, other._appliedCardEffects)) {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Leaves out hand id and effects, yet equal cards still hash alike because card, position and
    /// owner match.
    /// </summary>
    public override int GetHashCode() {
      return card.GetHashCode() ^ position ^ _userID;
    }
    
    public void ToString(StringBuilder sb) {
      sb.Append("[AdvancedCard: position=");
      sb.Append(position);
      sb.Append(", card=");
      sb.Append(card);
      sb.Append(", user=");
      sb.Append(_userID);
      sb.Append(", appliedCardEffects=");
      sb.Append("{");
      foreach (
        var entry in _appliedCardEffects
      ) {
        sb.Append('"');
        sb.Append(entry.Key);
        sb.Append("\":[");
        var effects = entry.Value;
        for (var i = 0; i < effects.Length; i++) {
          sb.Append(effects[i]);
          sb.Append(',');
        }

        sb.Append("], ");
      }

      sb.Append("}");
      sb.Append(']');
    }

    /// <summary>
    /// Returns the first entry keyed by the owner for owner effects, or the first entry with any
    /// other key for rival effects. With owner 5 and keys 5 and 9, the rival effects are the array
    /// under 9. With no match it returns the shared empty array.
    /// </summary>
    private ECardEffect[] GetEffects(bool isUserEffects) {
      foreach (var entry in _appliedCardEffects) {
        if (entry.Key == _userID) {
          if (isUserEffects) {
            return entry.Value;
          }
        } else {
          if (! isUserEffects) {
            return entry.Value;
          }
        }
      }
      
      return EMPTY_LIST;
    }
   }
}
