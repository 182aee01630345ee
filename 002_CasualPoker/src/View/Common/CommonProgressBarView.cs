/*
 * Holds references to the parts of a progress bar view that CommonProgressBar drives.
 */
using UnityEngine;

namespace CasualPoker.View.Common {
	public class CommonProgressBarView : MonoBehaviour {
		public UILabel progressLabel;
		public UIProgressBar progressBar;
		public GameObject fullFx;
		public GameObject moveFx;
		public UIWidget anchorWidget;
	}
}
