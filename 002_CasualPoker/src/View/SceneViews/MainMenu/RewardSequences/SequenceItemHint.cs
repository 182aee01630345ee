/*
 * Positions and shows the single shared experience hint beside a pressed sequence item, and hides
 * it when the sequence panel scrolls. Init creates the hint and subscribes to the panel, so it
 * must run before Show.
 */
using UnityEngine;
using View.Common;


namespace CasualPoker.View.SceneViews.MainMenu.RewardSequences
{
	public class SequenceItemHint : MonoBehaviour
	{
		public void Init() {
			_expHint = transform.AddChildSimple( _expHintPrefab, true, false );
			_expHint.HideInstant();
			_sequencePanel.onClipMove += OnClipMove;
		}

		public void Show( Transform item, string text, long exp ) {
			_currentItem = item;
			
			var itemInSequenceLogicSpace = _sequencePanel.transform.InverseTransformPoint( item.position );
			// Items left of _startFlipX in the panel's local space get a mirrored hint, and the x
			// of the offset is negated to match; for example, a shift of (40, 20) becomes (-40,
			// 20).
			var flipX = itemInSequenceLogicSpace.x < _startFlipX;
			_expHint.SetFlipX( flipX );
			
			_expHint.SetExpValue( exp );
			_expHint.SetText( text );
			_expHint.Show();

			var pos = transform.parent.InverseTransformPoint( item.position );
			var shift = _showPosShift;
			if( flipX ) {
				shift.x = -shift.x;
			}
			pos = pos.Add( shift );
			
			if( pos.y > _maxY ) {
				pos.y = _maxY;
			}
			transform.localPosition = pos;
		}

		public void Hide( Transform item ) {
			// A Hide call for an item other than the one shown is ignored, so a late release on an
			// old item leaves a newer hint open.
			if( _currentItem == item ) {
				_currentItem = null;
				_expHint.Hide();
			}
		}




		void OnClipMove( UIPanel panel ) {
			if( _expHint.isShowing ) {
				_currentItem = null;
				_expHint.Hide();
			}
		}




		[SerializeField]
		protected ExpHint _expHintPrefab;

		[SerializeField]
		protected float _startFlipX;
		
		[SerializeField]
		protected float _maxY;

		[SerializeField]
		protected Vector2 _showPosShift;

		[SerializeField]
		protected UIPanel _sequencePanel;

		ExpHint _expHint;
		Transform _currentItem;
	}
}
