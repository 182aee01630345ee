/*
 * Lays a window of data items out on a half circle and animates it between indices. The element
 * pool is built once. SetData jumps instantly, while SetIndex hands a float index to the tweener,
 * which calls OnTween for each step and OnTweenComplete at the end. Each frame is drawn by
 * SetScrollPosition from _curScrollIndex and an offset in -1..1, which maps pool slots to data
 * indices and derives position, scale, alpha and depth. SetData must run before SetIndex, because
 * clamping reads _data.
 */
using System;
using UnityEngine;

namespace CircleScroll
{
    public class CircleScrollController
    {
        private const float HALF_PI = 1.5707964f;

        private readonly ICircleScrollElement[] _elements;
        private readonly ICircleScrollTweener _tweener;
        private readonly int _sideElementsCount;

        private ICircleScrollAngleModifier _angleModifier;
        private ICircleScrollData[] _data;
        private int _curScrollIndex;
        private int _targetScrollIndex;
        private float _lastScrollPosition;

        public CircleScrollController(ICircleScrollElementFactory factory,
            ICircleScrollTweener tweener,
            int viewElementsDepth)
        {
            // With viewElementsDepth 3, two items sit on each side of the centre and the visible
            // ring holds five. Six elements are pooled, so one spare can slide in during a scroll.
            _sideElementsCount = viewElementsDepth - 1;
            var ringCount = _sideElementsCount * 2 + 1;
            var num = ringCount + 1;
            _elements = new ICircleScrollElement[num];
            for (var index = 0; index < num; ++index)
            {
                _elements[index] = factory.CreateElement();
                _elements[index].ClearDataAndHide();
            }

            _tweener = tweener;
        }

        public event Action TweenStart;
        public event Action TweenComplete;

        public void SetAngleModifier(ICircleScrollAngleModifier angleModifier)
        {
            _angleModifier = angleModifier;
        }

        public void SetData(ICircleScrollData[] data, int curIndex)
        {
            _data = data;
            // Any valid index differs from -1, so the equality check in SetIndex does not skip a
            // fresh data set.
            _curScrollIndex = -1;
            SetIndex(curIndex, true);
        }

        public void SetIndex(int curIndex)
        {
            SetIndex(curIndex, false);
        }

        private void SetIndex(int curIndex, bool instant)
        {
            if (curIndex < 0)
            {
                curIndex = 0;
            }
            else if (curIndex >= _data.Length)
            {
                curIndex = _data.Length - 1;
            }

            // Returns only when both the shown index and the tween target already match; a tween
            // heading elsewhere is replaced.
            if (_curScrollIndex == curIndex && _targetScrollIndex == curIndex)
                return;

            _tweener.ClearAll();
            if (instant)
            {
                _curScrollIndex = curIndex;
                _targetScrollIndex = curIndex;
                SetScrollPosition(0f);
            }
            else
            {
                TweenStart.Fire();
                _targetScrollIndex = curIndex;
                // Rebuilds the fractional position of the last frame, so an interrupted tween
                // continues from where it was: shown index 5 with last offset -0.3 starts the new
                // tween at 5.3.
                var from = _curScrollIndex - _lastScrollPosition;
                var to = _targetScrollIndex;
                _tweener.Tween(OnTween, OnTweenComplete, from, to);
            }
        }

        private void OnTween(float indexValue)
        {
            // The nearest whole index becomes the centre and the remainder becomes the offset;
            // indexValue 5.3 gives centre 5 and offset -0.3.
            _curScrollIndex = Mathf.RoundToInt(indexValue);
            SetScrollPosition(_curScrollIndex - indexValue);
        }

        private void OnTweenComplete()
        {
            _curScrollIndex = _targetScrollIndex;
            SetScrollPosition(0f);
            TweenComplete.Fire();
        }

        private void SetScrollPosition(float value)
        {
            value = Mathf.Clamp(value, -1f, 1f);
            // Kept so a later SetIndex can rebuild the fractional index.
            _lastScrollPosition = value;
            var halfEls = _sideElementsCount;
            // The spare slot covers the side that items are moving away from. With a positive
            // offset, the window starts one index earlier; otherwise it ends one index later.
            if (value > 0f)
            {
                ++halfEls;
            }

            var posIndex = halfEls;
            // posIndex is the slot given the highest depth. Past half a step, the neighbour that
            // is closer to the centre takes that role.
            if (Mathf.Abs(value) > 0.5f)
            {
                if (value > 0f)
                {
                    --posIndex;
                }
                else
                {
                    ++posIndex;
                }
            }

            for (var elIndex = 0; elIndex < _elements.Length; ++elIndex)
            {
                var element = _elements[elIndex];
                // Slot elIndex shows data at _curScrollIndex - halfEls + elIndex; a null from
                // GetValueSave hides the slot.
                var index = _curScrollIndex - halfEls + elIndex;
                var data = _data.GetValueSave(index);
                if (data == null)
                {
                    element.ClearDataAndHide();
                }
                else
                {
                    // Normalised place on the arc, where -1 and 1 are the outermost side places
                    // and 0 is the centre. With two side items and offset 0, slots 0 to 5 get -1,
                    // -0.5, 0, 0.5, 1 and 1.5.
                    var progress = (elIndex - halfEls + value) / _sideElementsCount;
                    var alpha = 1f;
                    var overflowValue = Mathf.Abs(progress) - 1f;
                    var isOverflow = overflowValue > 0f;
                    if (isOverflow)
                    {
                        // At rest, a slot beyond the arc, like the 1.5 above, is hidden. While
                        // moving, it fades instead: progress 1.3 gives alpha 0.7 and is pinned to
                        // 1.
                        var isPause = Mathf.Approximately(value, 0f);
                        if (isPause)
                        {
                            element.ClearDataAndHide();
                            continue;
                        }
                        alpha = 1f - overflowValue;
                        if (alpha < 0f)
                        {
                            alpha = 0f;
                        }
                        progress = Mathf.Clamp(progress, -1f, 1f);
                    }

                    var modifiedProgress = progress;
                    // The optional modifier reshapes spacing along the arc before the angle is
                    // taken.
                    if (_angleModifier != null)
                    {
                        modifiedProgress = _angleModifier.ModifyAngleProgress(modifiedProgress);
                    }

                    // Progress ±1 becomes ±90 degrees. The sine sets position, so the edge sits at
                    // the full moveDistance; the cosine sets scale, so the edge gets
                    // minPerspectiveScale and the centre full size. Progress 0.5 gives about 0.71
                    // for both.
                    var angle = modifiedProgress * HALF_PI;
                    element.SetDataAndShow(data);
                    element.SetAlpha(alpha);
                    element.SetPosInScroll(Mathf.Sin(angle));
                    element.SetPerspectiveScale(Mathf.Cos(angle));
                    // Depth falls by one per slot away from posIndex: with two side items, the top
                    // slot gets 3, its neighbours 2, the next 1, and the spare 0 or less.
                    var depth = 1 + _sideElementsCount - Mathf.Abs(elIndex - posIndex);
                    element.SetDepth(depth);
                }
            }
        }
    }
}
