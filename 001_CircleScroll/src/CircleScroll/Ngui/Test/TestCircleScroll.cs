/*
 * Demo driver that builds a controller over 24 coloured, numbered items, shows the first one
 * instantly, then steps forward one index per tween, wrapping to the start.
 */
using System.Collections;
using UnityEngine;

namespace CircleScroll.Ngui.Test
{
    public class TestCircleScroll : MonoBehaviour
    {
        [SerializeField]
        protected BaseCircleScrollFactory _factory;

        [SerializeField]
        protected DGTween.DGCircleScrollParams _params;

        [SerializeField]
        protected int _viewElementDepth;

        private IEnumerator Start()
        {
            var controller = new CircleScrollController(_factory, new DGTween.CircleScrollTweener(_params),
                _viewElementDepth);
            var data = new ICircleScrollData[24];
            // Hues are spread evenly around the colour wheel; item 12 of 24 gets hue 0.5.
            var hueStep = 1f / data.Length;
            for (var index = 0; index < data.Length; ++index)
            {
                var hue = index * hueStep;
                var d = new TestCircleScrollData();
                d.backColor = Color.HSVToRGB(hue, 1f, 1f);
                d.text = index.ToString("00");
                data[index] = d;
            }

            controller.SetData(data, 0);
            var i = 0;
            while (true)
            {
                // Waiting a little longer than tweenTime lets each tween finish before the next
                // SetIndex. After 23 the index wraps to 0, which tweens back across the whole
                // list.
                yield return new WaitForSeconds(_params.tweenTime + 0.1f);
                ++i;
                if (i >= data.Length)
                {
                    i = 0;
                }

                controller.SetIndex(i);
            }
        }
    }
}
