/*
 * Listens to every NGUI press while drag mode is on and turns presses into drag events. A press on
 * an object under a DragAbilityCard starts a drag. Releasing on a card, or leaving drag mode, ends
 * it with one OnDragFinished. A release elsewhere fires OnWrongDragPress, unless
 * SkipFirstDragFinish was called, which swallows one such release. A static flag lets a tutorial
 * mute all instances.
 */
using System;
using CasualPoker.View.SceneViews.Heroes.Cards;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Heroes.Abilities
{
    public class AbilitiesViewDragController
    {
        private bool _isDragMode;
        private bool _isDragging;
        private bool _skipDragFinish;
		
        public static bool isDraggingDisabledForTutorial { get; private set; }

        public static void ActivateTutorMode()
        {
            isDraggingDisabledForTutorial = true;
        }

        public static void DeactivateTutorMode()
        {
            isDraggingDisabledForTutorial = false;
        }


        public event Action OnDragStarted;
        public event Action OnDragFinished;
        public event Action OnWrongDragPress;

        public bool isDragMode
        {
            get { return _isDragMode;}
            set
            {
                // Subscribing only on a change keeps the handler from being added twice. Turning
                // drag mode off also closes any drag still open.
                if (_isDragMode == value) return;
                _isDragMode = value;
                if (_isDragMode)
                {
                    UICamera.onPress += OnGlobalPress;
                }
                else
                {
                    UICamera.onPress -= OnGlobalPress;
                    CheckFinishDragging();
                }
            }
        }

        /// <summary>
        /// Needed to unhook from the static UICamera event when drag mode is still on at teardown.
        /// </summary>
        public void Dispose()
        {
            UICamera.onPress -= OnGlobalPress;
        }

        public void SkipFirstDragFinish()
        {
            _skipDragFinish = true;
        }

        private void OnGlobalPress(GameObject go, bool press)
        {
            if (!_isDragMode || isDraggingDisabledForTutorial) return;

            if (IsAbilityCard(go))
            {
                if (press)
                {
                    _isDragging = true;
                    OnDragStarted.Fire();
                }
                else
                {
                    CheckFinishDragging();
                }
            }
            else if(!press)
            {
                if (!_skipDragFinish)
                {
                    OnWrongDragPress.Fire();
                }
                else
                {
                    _skipDragFinish = false;
                }
            }
        }

        private void CheckFinishDragging()
        {
            if (_isDragging)
            {
                _isDragging = false;
                OnDragFinished.Fire();
            }
        }
	
        private bool IsAbilityCard(GameObject go)
        {
            // Matches the card object itself or any of its children.
            return go.GetComponentInParent<DragAbilityCard>() != null;
        }
    }
}
