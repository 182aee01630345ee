/*
 * Completes the base element for NGUI. Alpha goes to one chosen widget, and the controller's
 * depth, which is highest for the centre slot, is passed to the WidgetGroup's groupDepth.
 */
using Utils.Ngui;
using UnityEngine;

namespace CircleScroll.Ngui
{
    public abstract class WidgetScrollElement : BaseCircleScrollElement
    {
        [SerializeField]
        protected UIWidget _alphaWidget;

        [SerializeField]
        protected WidgetGroup _widgetGroup;

        #region BaseCircleScrollElement

        public override void SetAlpha(float value)
        {
            _alphaWidget.alpha = value;
        }

        public override void SetDepth(int value)
        {
            _widgetGroup.groupDepth = value;
        }

        #endregion
    }
}
