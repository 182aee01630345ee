/*
 * Key for active hints, holding either a text or a specific label. It is compared by value, so
 * text-keyed hints with equal strings collide.
 */
namespace CasualPoker.View.Permanent.Hint
{
	public struct HintId
	{
		public readonly string text;

		public readonly HintLabel hintObj;
		
		public HintId(string t)
		{
			text = t;
			hintObj = null;
		}
		
		public HintId(HintLabel hintObj)
		{
			text = null;
			this.hintObj = hintObj;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is HintId)) return false;
			return Equals((HintId)obj);
		}

		private bool Equals(HintId other)
		{
			return string.Equals(text, other.text) && object.Equals(hintObj, other.hintObj);
		}
		
		public override int GetHashCode()
		{
			// unchecked lets the multiplication by 397 wrap on overflow instead of throwing in a
			// checked build. The two field hashes are combined with XOR.
			unchecked
			{
				return ((text != null ? text.GetHashCode() : 0)*397) ^ (hintObj != null ? hintObj.GetHashCode() : 0);
			}
		}
	}
}
