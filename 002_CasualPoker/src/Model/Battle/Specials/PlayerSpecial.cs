/*
 * Pairs a special effect with whether the user applied it. Equality and hashing go by both fields,
 * so specials compare by content rather than by reference.
 */
using System;

namespace CasualPoker.Model.Battle.Specials
{
    public class PlayerSpecial : IEquatable<PlayerSpecial>
    {
        public readonly EPlayerSpecial special;
        public readonly bool isUserApplied;

        public PlayerSpecial(EPlayerSpecial sp, bool isUser)
        {
            special = sp;
            isUserApplied = isUser;
        }

        public virtual bool Equals(PlayerSpecial other)
        {
            // Compares only the kind and the applied-by-user flag; overrides can add more fields.
            return other.special == special && other.isUserApplied == isUserApplied;
        }

        public override bool Equals(object obj)
        {
            var playerSp = obj as PlayerSpecial;
            if (playerSp != null)
                return Equals(playerSp);
            return false;
        }
        
        public override int GetHashCode()
        {
            // Distinct pairs give distinct codes: special 3 gives 3*2+1 = 7 when the user applied
            // it and 6 when not.
            return (int)special * 2 + (isUserApplied ? 1 : 0);
        }
    }
}
