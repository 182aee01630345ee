/*
 * Open/close animation that moves and scales a transform with DOTween. Show snaps the transform to
 * the configured start position and scale, then tweens it to the local origin at full scale. Close
 * tweens it back to the start values. Both tweens share animTime and ease, and only the scale
 * tween reports completion.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace CasualPoker.View.Windows
{
    public class MoveAnimation : BaseOpenCloseAnimation
    {
        private readonly Transform _trans;
        private readonly AnimParams _animParams;
        
        [Serializable]
        public class AnimParams
        {
            public Vector3 startPos;
            public float startScale;
            public float animTime;
            public Ease showEase;
            public Ease closeEase;
        }

        public MoveAnimation(Transform trans, AnimParams ap)
        {
            _trans = trans;
            _animParams = ap;
        }

        public override void ResetToCloseState()
        {
            base.ResetToCloseState();
            _trans.DOKill();
            _trans.SetScaleXY(_animParams.startScale);
            _trans.localPosition = _animParams.startPos;
        }
        
        public override void Show(Action callback)
        {
            base.Show(callback);
            _trans.SetScaleXY(_animParams.startScale);
            _trans.localPosition = _animParams.startPos;
            RunTween(Vector3.zero, 1, _animParams.showEase);
        }

        public override void Close(Action callback)
        {
            base.Close(callback);
            RunTween(_animParams.startPos, _animParams.startScale, _animParams.closeEase);
        }
        
        private void RunTween(Vector3 pos, float targetScale, Ease ease)
        {
            // Killing existing tweens first lets a close interrupt a running show, and the
            // reverse, without two tweens fighting over the transform. Example: startScale 0.5
            // with animTime 0.3 grows the window from half to full size in 0.3 seconds.
            _trans.DOKill();
            Tweener tw = _trans.DOScale(targetScale, _animParams.animTime).
                SetEase(ease).
                OnComplete(OnAnimationComplete);
            _trans.DOLocalMove(pos, _animParams.animTime).
                SetEase(ease);
        }
    }
}
