/*
 * Runs the coin and crystal fly animations toward the top panel, each with a floating "+amount"
 * hint. One FlyData per currency holds its targets, animation controller and one-shot overrides.
 * Static methods reach the most recently initialized instance, so other screens can skip the next
 * animation or give it a start point before the money change arrives.
 */
using System;
using System.Collections.Generic;
using static CasualPoker.Model.MoneyData;
using CasualPoker.View.Permanent.Hint;
using CasualPoker.View.SceneViews.FlyAnim;
using UnityEngine;

namespace CasualPoker.View.SceneViews.MainMenu
{
	public class TopPanelFlyAnim : MonoBehaviour
	{
		public event Action OnCoinsAnimComplete;
		public event Action OnCrystallsAnimComplete;

		/// <summary>
		/// Set in Init and cleared in OnDestroy. The static calls below do nothing but log while it
		/// is null.
		/// </summary>
		private static TopPanelFlyAnim _activeInstance;

		public static void IgnoreNextAnim(EType animType)
		{
			if (_activeInstance != null)
			{
				_activeInstance._flyData[animType].IgnoreNextAnim();
			}
			else
			{
				Debug.LogWarning("[TopPanelFlyAnim] null _activeInstance");
			}
		}
		
		public static void SetNextAnimStartPoint(EType animType, Transform startPoint)
		{
			if (_activeInstance != null)
			{
				_activeInstance._flyData[animType].SetNextStartPoint(startPoint);
			}
			else
			{
				Debug.LogWarning("[TopPanelFlyAnim] null _activeInstance");
			}
		}
		
		[SerializeField] protected FlyData _coinsData;
		[SerializeField] protected FlyData _crystallData;
		[SerializeField] protected UIWidget _depthSortWidget;

		private Dictionary<EType, FlyData> _flyData;
		
		public bool hasActiveCoinsAnimations => _coinsData.animController.hasActiveWaitCallbacks;
		public bool hasActiveCrystallsAnimations => _crystallData.animController.hasActiveWaitCallbacks;
		
		/// <summary>
		/// Must run before any static call or Run*, because _flyData is created here. EType.soft
		/// maps to coins and EType.dust to crystals.
		/// </summary>
		public void Init(HintManager hm)
		{
			_activeInstance = this;
			
			_coinsData.Init(hm, _depthSortWidget);
			_crystallData.Init(hm, _depthSortWidget);
			
			_flyData = new Dictionary<EType, FlyData>();
			_flyData.Add(EType.soft, _coinsData);
			_flyData.Add(EType.dust, _crystallData);
		}
		
		private void OnDestroy()
		{
			// A newer instance may already have replaced this one, so the field is cleared only if
			// it still points here.
			if (_activeInstance == this)
			{
				_activeInstance = null;
			}
		}

		/// <summary>
		/// coins
		/// </summary>
		public void RunCoinsAnimation(int addValue)
		{
			_coinsData.TryRunAnim(addValue, OnCoinsAnimCompleteHandler);
		}

		/// <summary>
		/// crystall
		/// </summary>
		public void RunCrystallAnimation(int addValue)
		{
			_crystallData.TryRunAnim(addValue, OnCrystallAnimCompleteHandler);
		}

		private void OnCoinsAnimCompleteHandler()
		{
			OnCoinsAnimComplete.Fire();
		}

		private void OnCrystallAnimCompleteHandler()
		{
			OnCrystallsAnimComplete.Fire();
		}

		[Serializable]
		public class FlyData
		{
			public Transform target;
			public Transform startPoint;
			public MoneyFlyAnimController animController;
			public Color flyHintColor;
			
			private bool _ignorePredictedNextAnim;
			private Transform _nextAnimStartPoint;
			
			private HintManager _hintManager;
			
			public void Init(HintManager hm, UIWidget depthSortWidget)
			{
				_hintManager = hm;
				animController.Init(depthSortWidget);
			}
			
			/// <summary>
			/// Both overrides are one-shot. Setting either clears the other, and the next
			/// TryRunAnim consumes them.
			/// </summary>
			public void IgnoreNextAnim()
			{
				ClearAll();
				_ignorePredictedNextAnim = true;
			}
			public void SetNextStartPoint(Transform startPoint)
			{
				ClearAll();
				_nextAnimStartPoint = startPoint;
			}

			/// <summary>
			/// Skipped when the next animation is ignored or one is already running. In that case
			/// onComplete is not scheduled here. Overrides are cleared either way, so a start point
			/// set for a skipped run is lost.
			/// </summary>
			public void TryRunAnim(int addValue, Action onComplete)
			{
				if (!_ignorePredictedNextAnim && !animController.hasActiveWaitCallbacks)
				{
					Transform sp = _nextAnimStartPoint; 
					if (sp == null)
					{
						sp = startPoint;
					}
					animController.RunAnimation(sp, target, onComplete);
					RunLabelHint(addValue, sp);
				}
				ClearAll();
			}

			private void ClearAll()
			{
				_ignorePredictedNextAnim = false;
				_nextAnimStartPoint = null;
			}

			private void RunLabelHint(int addValue, Transform sp)
			{
				// Formats with group separators for the current culture, for example 1500 becomes
				// "+1,500".
				string text = $"+{addValue:N0}";
				var hap = HintAnimParams.FlyResourceParams();
				hap.text = text;
				// Converts the start point's world position into the hint manager's local space,
				// so the hint appears where the flight begins.
				hap.position = _hintManager.transform.InverseTransformPoint(sp.position);
				hap.color = flyHintColor;
				_hintManager.ShowHint(hap);
			}
		}
	}
}
