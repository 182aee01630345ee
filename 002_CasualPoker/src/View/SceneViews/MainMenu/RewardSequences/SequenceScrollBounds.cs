/*
 * Resizes the scroll panel's clip region so the view can scroll past the sequence. The top margin
 * is fixed. The bottom margin depends on how many leading items are already received. Init must
 * capture the original region before AlignBounds, because every alignment starts from that copy
 * rather than from the last adjusted one.
 */
using System.Collections.Generic;
using CasualPoker.Model.RewardSequences;
using UnityEngine;

namespace CasualPoker.View.SceneViews.MainMenu.RewardSequences
{
	public class SequenceScrollBounds : MonoBehaviour
	{
		private const int CHECK_NOT_RECEIVED_COUNT = 4;
		private const int BOTTOM_CHECK_COUNT = 9;
		private const int BOTTOM_BORDER_CHECK_COUNT = 4;

		[SerializeField] protected UIPanel _scrollPanel;
		[SerializeField] protected float _topMargin;
		[SerializeField] protected float _singleRewardBottomShiftMargin;
		[SerializeField] protected float _multipleRewardBottomShiftMargin;
		
		private Vector4 _originalClipRegion;
		
		public void Init()
		{
			_originalClipRegion = _scrollPanel.baseClipRegion;
		}
		
		/// <summary>
		/// Height grows by both margins, and the center moves by half their difference. For
		/// example, w 800, top 40 and bottom 100 give w 940 and y shifted by −30.
		/// </summary>
		public void AlignBounds(List<SequenceItem> items)
		{
			var clipRegion = _originalClipRegion;
			
			var bottomMargin = CalculateBottomMargin(items);
			
			float height = clipRegion.w + _topMargin + bottomMargin;
			clipRegion.w = height;

			float y = clipRegion.y + (_topMargin - bottomMargin) * 0.5f;
			clipRegion.y = y;
			
			_scrollPanel.baseClipRegion = clipRegion;
		}

		private float CalculateBottomMargin(List<SequenceItem> items)
		{
			// At least 13 items are needed. This also keeps the i + j look-ahead (at most 8 + 3)
			// in range.
			if (items.Count < CHECK_NOT_RECEIVED_COUNT + BOTTOM_CHECK_COUNT)
			{
				Debug.LogError("[SequenceScrollBounds] item count is not enough: " + items.Count);
				return _singleRewardBottomShiftMargin;
			}

			float posYOfFirstReceived = float.MaxValue;
			float posYOfBottom = float.MaxValue;

			int receivedCount = 0;
			
			// Counts leading received items among the first 9. At the first item that is not
			// received, it takes the lowest y of that item and the next three, then stops.
			for (int i = 0; i < BOTTOM_CHECK_COUNT; i++)
			{
				if (items[i].data.realData.state == RSItem.EState.received)
				{
					receivedCount++;
					posYOfFirstReceived = Mathf.Min(items[i].transform.localPosition.y, posYOfFirstReceived);
				}
				else
				{
					for (int j = 0; j < BOTTOM_BORDER_CHECK_COUNT; j++)
					{
						int index = i + j;
						posYOfBottom = Mathf.Min(items[index].transform.localPosition.y, posYOfBottom);
					}
					break;
				}
			}

			// Four or fewer received, or no unreceived item among the first 9 (y still MaxValue),
			// fall back to the fixed single margin.
			if (receivedCount <= CHECK_NOT_RECEIVED_COUNT)
			{
				return _singleRewardBottomShiftMargin;
			}

			if (Mathf.Approximately(posYOfBottom, float.MaxValue) || Mathf.Approximately(posYOfFirstReceived, float.MaxValue))
			{
				return _singleRewardBottomShiftMargin;
			}

			// The vertical gap between the lowest of the four-item window and the lowest received
			// item, plus a fixed margin.
			float realShiftValue = posYOfBottom - posYOfFirstReceived;
			
			return realShiftValue + _multipleRewardBottomShiftMargin;
		}
	}
}
