/*
 * Item data for the demo: a background colour and label text.
 */
using UnityEngine;

namespace CircleScroll.Ngui.Test
{
    public class TestCircleScrollData : ICircleScrollData
    {
        public Color backColor;
        public string text;
    }
}
