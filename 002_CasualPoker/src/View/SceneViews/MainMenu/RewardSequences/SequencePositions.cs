/*
 * Computes local positions for the reward sequence items. X and z come from a template transform
 * picked by item id through ArrayHelper.GetCircleValue. Y is built up item by item from
 * per-template vertical offsets, so the path keeps its spacing however long the sequence is. The
 * offsets are computed once, on first use, from consecutive template heights.
 */
using System.Collections.Generic;
using CasualPoker.Model.RewardSequences;
using UnityEngine;

namespace CasualPoker.View.SceneViews.MainMenu.RewardSequences
{
	public class SequencePositions : MonoBehaviour
	{
		[SerializeField] protected Transform[] _positions;
		[SerializeField] protected float _lastPositionDiffY;

		private float[] _diffY;
		
		public List<Vector3> GetPositions(RSItem[] sequence)
		{
			List<Vector3> result = new List<Vector3>(sequence.Length);
			CheckDiffYInit();
			float curY = 0f;
			for (int i = 0; i < sequence.Length; i++)
			{
				Vector3 pos = GetPos(sequence[i], curY);
				curY = pos.y;
				result.Add(pos);
			}
			return result;
		}
		private Vector3 GetPos(RSItem item, float curY)
		{
			Vector3 pos = ArrayHelper.GetCircleValue(_positions, item.id).localPosition;
			// Y does not come from the template. It is the previous item's y plus this template's
			// offset. For example, offsets [50, 30, 40] and ids 0, 1 give y values 50 and then 80.
			pos.y = curY + ArrayHelper.GetCircleValue(_diffY, item.id);
			return pos;
		}

		private void CheckDiffYInit()
		{
			if (_diffY != null)
			{
				return;
			}
			_diffY = new float[_positions.Length];
			// Slot 0 has no previous template to measure from, so it uses the configured offset
			// instead.
			_diffY[0] = _lastPositionDiffY;
			for (int i = 1; i < _diffY.Length; i++)
			{
				_diffY[i] = _positions[i].localPosition.y - _positions[i - 1].localPosition.y;
			}
		}
	}
}
