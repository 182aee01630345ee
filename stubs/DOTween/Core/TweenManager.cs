// Stand-in for DOTween's tween manager (DG.Tweening.Core): the list of playing tweens, stepped each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    internal static class TweenManager
    {
        private static readonly List<Tween> _tweens = new List<Tween>();
        private static DOTweenComponent _component;

        internal static void Add(Tween t)
        {
            // The updater goes away with EngineHost.Reset (and its tweens with it); it is made again for the next tween.
            if (_component == null)
            {
                _tweens.Clear();
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _component = go.AddComponent<DOTweenComponent>();
            }

            _tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            _tweens.Remove(t);
        }

        internal static List<Tween> Snapshot()
        {
            return new List<Tween>(_tweens);
        }

        /// <summary>Steps every tween that was playing when the frame began.</summary>
        internal static void Update(float deltaTime)
        {
            foreach (var t in Snapshot())
            {
                try
                {
                    t.Update(deltaTime);
                }
                catch (Exception e)
                {
                    // As DOTween's safe mode: a failing tween is reported and dropped, the others go on.
                    Debug.LogException(e);
                    t.Kill();
                }
            }
        }

        /// <summary>Drops every tween without callbacks (the updater was destroyed).</summary>
        internal static void Clear(DOTweenComponent component)
        {
            if (!ReferenceEquals(_component, component)) return;
            _component = null;
            _tweens.Clear();
        }
    }
}
