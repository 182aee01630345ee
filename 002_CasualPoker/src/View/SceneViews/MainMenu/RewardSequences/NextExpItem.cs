/*
 * Displays one threshold in the next-rewards grid: an icon chosen by reward kind, and the
 * experience amount formatted with group separators. The icon is created on the first SetData and
 * reused afterwards. The table is marked for repositioning because the label width can change.
 */
using CasualPoker.View.SceneViews.MainMenu.RewardSequences;
using UnityEngine;


namespace CasualPoker.View.SceneViews.MainMenu.RewardSequences
{
	public class NextExpItem : MonoBehaviour
	{
		public enum EType
		{
			epic,
			capsule1,
			capsule2,
		}




		[SerializeField]
		protected Transform _iconParent;

		[SerializeField]
		protected SequenceItemIcon _iconPrefab;

		[SerializeField]
		protected UILabel _expLabel;

		[SerializeField]
		protected UITable _alignTable;




		public void SetData( EType type, long exp ) {
			if( _icon == null ) {
				_icon = _iconParent.AddChildSimple( _iconPrefab, true, false );
			}

			_expLabel.text = exp.ToString( "N0" );

			switch( type ) {
				case EType.epic:
					_icon.ShowEpic();
					break;
				case EType.capsule1:
				case EType.capsule2:
					_icon.ShowSequenceCapsule( type );
					break;
			}

			_alignTable.repositionNow = true;
		}




		SequenceItemIcon _icon;
	}
}
