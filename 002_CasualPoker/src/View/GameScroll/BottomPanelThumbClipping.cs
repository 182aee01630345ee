/*
 * Each LateUpdate moves the panel's horizontal clip offset to the local x of the progress bar
 * thumb, so the clipped area follows the thumb.
 */
using UnityEngine;

namespace CasualPoker.View.GameScroll {
public class BottomPanelThumbClipping : MonoBehaviour {

    [SerializeField]
    protected UIProgressBar _progressBar;

    [SerializeField]
    protected UIPanel _clippingPanel;

    private void LateUpdate() {
        var co = _clippingPanel.clipOffset;
        co.x = _progressBar.thumb.localPosition.x;
        _clippingPanel.clipOffset = co;
    }
}

}
