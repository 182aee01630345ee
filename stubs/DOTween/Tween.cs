// Stand-in for DOTween's Tween (DG.Tweening): timing, loops, easing settings and callbacks shared by tweeners and sequences.
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
    /// <summary>
    /// Plays on DOTween's hidden updater from its next step: waits its delay, starts (OnStart),
    /// runs its loops and completes (OnComplete), then is killed; inside a sequence, the sequence kills it.
    /// </summary>
    public abstract class Tween
    {
        internal object id;
        internal object target;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = DOTween.defaultEaseType;
        internal EaseFunction customEase;
        internal float easeOvershootOrAmplitude = 1.70158f;
        internal float easePeriod;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;

        internal Sequence sequenceParent;
        private bool _active = true;
        private bool _playing = true;
        private bool _started;
        private bool _completed;
        private float _elapsed;

        internal Tween()
        {
        }

        /// <summary>Delay, then every loop; infinite when loops is -1.</summary>
        internal float fullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; }
        }

        internal bool isPlaying
        {
            get { return _active && _playing && !_completed; }
        }

        public bool IsActive()
        {
            return _active;
        }

        /// <summary>Kills the tween; with complete it first jumps to the end (OnComplete fires).</summary>
        public void Kill(bool complete = false)
        {
            if (!_active) return;
            if (complete) Complete();
            if (!_active) return;
            _active = false;
            TweenManager.Remove(this);
            OnKilled();
        }

        /// <summary>Jumps to the end and completes; tweens looping forever are left as they are.</summary>
        public void Complete()
        {
            if (!_active || _completed || loops < 0) return;
            Advance(fullDuration);
        }

        /// <summary>Jumps to a position (delay skipped, loops included) and plays on from there when andPlay.</summary>
        public void Goto(float to, bool andPlay = false)
        {
            if (!_active) return;
            _playing = andPlay;
            Advance(delay + Math.Max(0f, to));
        }

        internal void Update(float deltaTime)
        {
            if (isPlaying) Advance(_elapsed + deltaTime);
        }

        /// <summary>Moves to an elapsed time counted from the start, delay included.</summary>
        internal void Advance(float elapsed)
        {
            if (!_active || _completed) return;
            _elapsed = elapsed;
            if (elapsed < delay) return;

            if (!_started)
            {
                _started = true;
                Startup();
                if (onStart != null) onStart();
                if (!_active) return;
            }

            float t = elapsed - delay;
            bool complete = loops >= 0 && t >= duration * loops;
            int loop;
            float pos;
            if (complete)
            {
                loop = Math.Max(0, loops - 1);
                pos = duration;
            }
            else if (duration <= 0f)
            {
                loop = 0;
                pos = duration;
            }
            else
            {
                loop = (int)(t / duration);
                pos = t - loop * duration;
            }

            ApplyAt(loop, pos);
            if (!complete || !_active) return;

            _completed = true;
            if (onComplete != null) onComplete();
            if (sequenceParent == null) Kill();
        }

        /// <summary>Reads start values when the tween first starts.</summary>
        internal virtual void Startup()
        {
        }

        /// <summary>Shows the state at a position within one loop.</summary>
        internal abstract void ApplyAt(int loop, float position);

        internal virtual void OnKilled()
        {
        }

        /// <summary>Eased 0..1 progress at a position within one loop.</summary>
        internal float EasedAt(float position)
        {
            return Core.Easing.EaseManager.Evaluate(easeType, customEase, position, duration, easeOvershootOrAmplitude, easePeriod);
        }
    }
}
