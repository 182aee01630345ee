/*
 * Static checks that SequenceScreen uses to decide when to request a fresh sequence. A hard update
 * is needed when every item is received. A soft update is needed when the first SOFT_THRESHOLD
 * items are received and more follow. A receive update is needed when the first resource is a card
 * or capsule reward.
 */
using System.Linq;
using CasualPoker.Model.RewardSequences;

namespace CasualPoker.View.SceneViews.MainMenu.RewardSequences
{
	public static class SequenceUpdateController
	{
		public static int SOFT_THRESHOLD = 3;
		
		public static bool IsNeedHardUpdate(RewardSequence rs)
		{
			return rs.items.All(item => item.state == RSItem.EState.received);
		}
		
		public static bool IsNeedSoftUpdate(RewardSequence rs)
		{
			// With a threshold of 3, [received, received, received, x] gives true. Three items all
			// received give false, because the index never reaches 3.
			for (int i = 0; i < rs.items.Length; i++)
			{
				if (i >= SOFT_THRESHOLD)
				{
					return true;
				}
				if (rs.items[i].state != RSItem.EState.received)
				{
					return false;
				}
			}
			return false;
		}

		public static bool IsNeedReceiveUpdate(RSItem receivedItem)
		{
			Model.Res.Resource r = receivedItem.resources[0];
			return r.res == Model.Res.EResource.cardAny || r.res == Model.Res.EResource.cardType || r.res == Model.Res.EResource.capsule;
		}
	}
}
