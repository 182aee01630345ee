/*
 * Demo element that shows an item's colour on a background widget and its text on a label.
 */
using UnityEngine;

namespace CircleScroll.Ngui.Test
{
    public class TestCircleScrollElement : WidgetScrollElement
    {
        [SerializeField]
        protected UIWidget _back;

        [SerializeField]
        protected UILabel _text;

        protected override void SetData(ICircleScrollData data)
        {
            var td = data as TestCircleScrollData;
            _back.color = td.backColor;
            _text.text = td.text;
        }

        /// <summary>
        /// Nothing is reset, so a hidden element keeps its last colour and text until the next
        /// SetData.
        /// </summary>
        protected override void ClearData()
        {
        }
    }
}
