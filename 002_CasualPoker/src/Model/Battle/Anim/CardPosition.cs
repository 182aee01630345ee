/*
 * Value identifying a card slot by place and index, with field-wise equality and matching == and
 * != operators.
 */
using System;

namespace CasualPoker.Model.Battle.Anim {
  public struct CardPosition : IEquatable<CardPosition> {
    public readonly ECardPlace place;
    public readonly int position;

    public CardPosition(ECardPlace place, int position) {
      this.place = place;
      this.position = position;
    }

    public override int GetHashCode() {
      // Gives position * 10 + place, so position 3 in place 2 yields 32. Pairs can share a hash if
      // a place value reaches 10, but Equals still tells them apart.
      return position * 10 + (int) place;
    }

    public override bool Equals(object obj) {
      if (obj is CardPosition) {
        var oth = (CardPosition) obj;
        return Equals(oth);
      }

      return false;
    }

    public override string ToString() {
      return string.Format("[CardPosition={0},{1}]", place, position);
    }

    public bool Equals(CardPosition other) {
      return other.position == position && other.place == place;
    }

    public static bool operator ==(CardPosition a, CardPosition b) {
      return a.Equals(b);
    }

    public static bool operator !=(CardPosition a, CardPosition b) {
      return ! a.Equals(b);
    }
  }
}
