// Stand-in for DOTween's Sequence (DG.Tweening): tweens played one after another as one tween.
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    /// <summary>
    /// Appended tweens leave the global update and play inside the sequence, each from where the
    /// previous one ends. Killing the sequence kills them.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> _children = new List<Tween>();
        private readonly List<float> _startTimes = new List<float>();

        internal Sequence()
        {
        }

        internal void AppendChild(Tween t)
        {
            TweenManager.Remove(t);
            t.sequenceParent = this;
            _startTimes.Add(duration);
            _children.Add(t);
            duration += t.fullDuration;
        }

        internal override void ApplyAt(int loop, float position)
        {
            for (int i = 0; i < _children.Count && IsActive(); i++)
            {
                if (position < _startTimes[i]) break;
                // At the end every child is taken to its own end, whatever the float sums give.
                _children[i].Advance(position >= duration ? _children[i].fullDuration : position - _startTimes[i]);
            }
        }

        internal override void OnKilled()
        {
            foreach (var child in _children)
            {
                child.Kill();
            }
        }
    }
}
