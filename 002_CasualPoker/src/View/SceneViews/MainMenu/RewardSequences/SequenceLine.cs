/*
 * Draws a straight connector between two points of the sequence. Its width is set to the distance
 * between them, it is placed at the start and rotated toward the end, and it carries a progress
 * bar fill. For example, from (0,0) to (0,100) gives width 100 and a 90-degree turn.
 */
using UnityEngine;


namespace CasualPoker.View.SceneViews.MainMenu.RewardSequences
{
	public class SequenceLine : MonoBehaviour
	{
		public float progress {
			get {
				return _progressBar.value;
			}
			set {
				_progressBar.value = value;
			}
		}




		[SerializeField]
		protected UIProgressBar _progressBar;

		[SerializeField]
		protected UIWidget _boundsWidget;




		public void SetPosition( Vector3 from, Vector3 to ) {
			var dir = to - from;
			_boundsWidget.width = Mathf.RoundToInt( dir.magnitude );
			transform.localPosition = from;

			var angle = Vector2.SignedAngle( Vector2.right, dir );
			transform.SetRotation2D( angle );
		}
	}
}
