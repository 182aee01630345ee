/*
 * Shows progress toward the next reward in a sequence, driven by experience values from the
 * progress animation. SetData stores the items and forces a search; later updates search again
 * only when a threshold is crossed. The bar fills between the previous threshold and the next one,
 * and the next reward's exp and icon are shown beside it.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.RewardSequences;
using UnityEngine;


namespace CasualPoker.View.SceneViews.MainMenu.RewardSequences
{
	public class NextRewardExpBar : MonoBehaviour
	{
		[SerializeField]
		protected Transform _iconParent;

		[SerializeField]
		protected SequenceItemIcon _iconPrefab;

		[SerializeField]
		protected UIProgressBar _expProgressBar;

		[SerializeField]
		protected UILabel _curExp;

		[SerializeField]
		protected UILabel _targetExp;

		[SerializeField]
		protected GameObject _newRewardEffect;




		public void Init( IGameDataController gameData, SequenceProgressAnimation progressAnimation ) {
			_gameData = gameData;
			_nextRewardIcon = _iconParent.AddChildSimple( _iconPrefab, true, false );
			_progressAnimation = progressAnimation;
			_progressAnimation.ViewExpUpdateEvent += OnViewExpUpdate;
			_newRewardEffect.SetActive( false );
		}

		void OnViewExpUpdate( long exp ) {
			// Searching again only when the value passes the next threshold, drops below the
			// previous one, or moves back across the final one.
			var passedNext = _nextReward != null && _nextReward.exp < exp;
			// The effect is switched off and then on to restart it each time a threshold is
			// passed, but not while already past the final one.
			if( _nextReward == null || passedNext != _passedLast || _prevExp > exp ) {
				if( passedNext && !_passedLast ) {
					_newRewardEffect.SetActive( false );
					_newRewardEffect.SetActive( true );
				}
				UpdatePrevAndNextReward( exp );
			}

			_expProgressBar.value = ( ( float )exp - _prevExp ) / ( _nextReward.exp - _prevExp );
			_curExp.text = exp.ToString( "N0" );
			_targetExp.text = _nextReward.exp.ToString( "N0" );
			_nextRewardIcon.ShowRes( _nextReward.resources[0], _gameData );
		}

		void OnDisable() {
			_newRewardEffect.SetActive( false );
		}

		void OnDestroy() {
			if( _progressAnimation != null ) {
				_progressAnimation.ViewExpUpdateEvent -= OnViewExpUpdate;
			}
		}




		public void SetData( RSItem[] items ) {
			_items = items;
			_nextReward = null;
			OnViewExpUpdate( _progressAnimation.GetCurExp() );
		}

		/// <summary>
		/// Picks the first item whose exp exceeds the value and uses the previous item's exp as the
		/// lower bound, or 0 for the first item. Example: with exps 100, 250, 500 and value 120,
		/// prev is 100, next is 250, and the bar shows 20/150. Past every item, next stays the last
		/// item with prev 0. Items must be non-empty.
		/// </summary>
		void UpdatePrevAndNextReward( long exp ) {
			_prevExp = 0;
			_nextReward = _items[_items.Length - 1];
			for( var i = 0; i < _items.Length; i++ ) {
				if( _items[i].exp > exp ) {
					_nextReward = _items[i];
					if( i > 0 ) {
						_prevExp = _items[i - 1].exp;
					}
					break;
				}
			}
			_passedLast = _nextReward.exp < exp;
		}




		SequenceItemIcon _nextRewardIcon;
		IGameDataController _gameData;
		SequenceProgressAnimation _progressAnimation;
		long _prevExp;
		RSItem _nextReward;
		bool _passedLast;
		RSItem[] _items;
	}
}
