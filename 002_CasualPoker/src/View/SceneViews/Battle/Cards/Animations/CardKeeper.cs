/*
 * Maps each registered CardPosition to its CardAnimation and plays lists of card animation records
 * on those slots. RunPredictedAnimation can play records ahead of time. When the authoritative
 * list later reaches RunAnimations, records equal to predicted ones are dropped so they do not
 * play twice. Predicted records that are never matched are logged as an error and discarded.
 * Records run in list order, except that consecutive CardMove records are gathered and executed
 * together as one batch.
 */
using System.Collections.Generic;
using System.Text;
using CasualPoker.Model.Battle;
using CasualPoker.Model.Battle.Anim;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.Cards.Animations
{
	public class CardKeeper
	{
		private Dictionary<CardPosition, CardAnimation> _cards;
		private List<CardAnimData> _predictionAnimation;
		private List<CardAnimData> _runAnimData;
		private List<CardMoveData> _moveAnimData;
		
		public CardKeeper() {
			_runAnimData = new List<CardAnimData>();
			_moveAnimData = new List<CardMoveData>();
			_predictionAnimation = new List<CardAnimData>();
			_cards = new Dictionary<CardPosition, CardAnimation>();
		}
		
		public void RegisterCard(CardAnimation ca) {
			// Dictionary.Add throws on a duplicate key, so a position must be unregistered before
			// another slot is registered at it.
			_cards.Add(ca.position, ca);
		}
		
		public void TryUnregisterCard(CardAnimation ca) {
			// Removing a position that is not registered does nothing.
			_cards.Remove(ca.position);
		}
		
		public CardAnimation FindCard(CardPosition cp) {
			CardAnimation cv;
			_cards.TryGetValue(cp, out cv);
			return cv;
		}

		public void ShowBattleCombination(IEnumerable<CardPosition> positions) {
			var checkedCardPositions = new HashSet<CardPosition>(positions);
			
			foreach (var cv in _cards.Values) {
				if (cv.card != null) {
					cv.ShowBattleCombination(checkedCardPositions.Contains(cv.position));
				}
			}
		}

		public void RunPredictedAnimation(IList<CardAnimData> animData) {
			// Leftover predictions from an earlier round are reported and cleared before the new
			// ones are played and stored.
			CheckPredictionError();
			RunAnimationInternal(animData);
			
			_predictionAnimation.AddRange(animData);
		}

		public void RunAnimations(BaseAnimData[] animData) {
			_runAnimData.Clear();
			
			foreach (var baseData in animData) {
				var data = baseData as CardAnimData;
				if (data == null) {
					continue;
				}

				// see RunPredictedAnimation() 
				var alreadyPredicted = _predictionAnimation.Remove(data);
				if (!alreadyPredicted) {
					_runAnimData.Add(data);
				}
			}

			CheckPredictionError();
			
			if (_runAnimData.Count > 0) {
				RunAnimationInternal(_runAnimData);
			}
		}

		/// <summary>
		/// Example: for [Move a, Move b, Burn c, Move d], moves a and b run together, then the
		/// burn, and move d runs in the final call after the loop.
		/// </summary>
		private void RunAnimationInternal(IList<CardAnimData> animData) {
			_moveAnimData.Clear();
			
			for (int i = 0; i < animData.Count; i++) {
				var data = animData[i];
				
				var isMoveAnimation = data.animType == EAnimType.CardMove;
				if (isMoveAnimation) {
					_moveAnimData.Add(data as CardMoveData);
				} else {
					if (_moveAnimData.Count > 0) {
						RunMoveAnimations();
						_moveAnimData.Clear();
					}
				
					RunSimpleAnimation(data);
				}
			}
			
			RunMoveAnimations();
		}
		
		private void RunSimpleAnimation(CardAnimData cad) {
			var cv = FindCard(cad.cardPosition);
			switch (cad.animType) {
				case EAnimType.CardBurn:
					cv.BurnAndHide();
					break;
				case EAnimType.CardRemove:
					cv.Hide();
					break;
				case EAnimType.CardAdd:
					cv.SetData(new AdvancedCard(cad.cardPosition.position), true);
					break;
				case EAnimType.CardReplace:
					cv.ReplaceCard();
					break;
				default:
					Debug.LogError("[CardKeeper] unexpected animation type: " + cad.animType);
					break;
			}
		}

		/// <summary>
		/// All views are popped before any is pushed, so swaps and chains work: moving A to B and B
		/// to A pops both first, and neither slot still holds a view when it receives one.
		/// </summary>
		private void RunMoveAnimations() {
			NorleTia.Log.Warning("[CardKeeper] Run move animation");
			var wasViews = new List<AdvancedCardView>();
			
			for (int i = 0; i < _moveAnimData.Count; i++) {
				var am1 = FindCard(_moveAnimData[i].cardPosition);
				wasViews.Add(am1.PopViewForMoving());
			}
			
			for (int i = 0; i < _moveAnimData.Count; i++) {
				var am2 = FindCard(_moveAnimData[i].destPos);
				am2.PushViewForMoving(wasViews[i]);
			}
		}

		private void CheckPredictionError() {
			if (_predictionAnimation.Count > 0) {
				PrintPredictionError();
				_predictionAnimation.Clear();
			}
		}

		private void PrintPredictionError() {
			var sb = new StringBuilder();
			sb.AppendLine("[CardKeeper] unexpected prediction animations:");
			
			foreach (var anim in _predictionAnimation) {
				sb.AppendLine(anim.ToString());
			}
			
			Debug.LogError(sb.ToString());
		}
	}
}
