/*
 * Bundles what a running tutor needs: the main controller, the tutor state and the macros. It also
 * owns the tutor overlay view and an optional mock game view. Activate spawns the overlay and
 * locks the back button. Deactivate must follow it: it unlocks with the same mark, destroys the
 * overlay and restores the real game view if a mock was installed.
 */
using System;
using UnityEngine;

using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Tutor.Macros;
using CasualPoker.Logic.Tutor.Mock;
using CasualPoker.Logic.Tutor.View;

using View.Permanent.BackButton;

namespace CasualPoker.Logic.Tutor
{
    public class TutorContext
    {
        /// <summary>
        /// Lock and Unlock use this same mark, so Deactivate releases the back button lock that
        /// Activate took.
        /// </summary>
        private const string LOCK_BACK_BUTTON_MARK = "tutor_context";

        public readonly MainController mainController;
        public readonly TutorState tutorState;
        public readonly TMacros macros;

        private readonly Transform _viewParent;
        private readonly TVMainView _viewPrefab;
        private readonly Transform[] _constantHighlightedObjects;

        private TVMainView _view;
        private TutorGameView _mockGameView;
        private BackButtonController _backButtonController;

        public TutorContext(MainController mc, TutorState ts,
            TMacros mcrs, Transform viewParent,
            TVMainView viewPrefab, BackButtonController bbc,
            Transform[] constantHighlightedObjects)
        {
            mainController = mc;
            tutorState = ts;
            macros = mcrs;

            _viewParent = viewParent;
            _viewPrefab = viewPrefab;
            _backButtonController = bbc;
            _constantHighlightedObjects = constantHighlightedObjects;
        }
        //=========================
        public bool isActivated { get { return _view != null; } }
        public TVMainView view { get { return _view; } }
        public TutorGameView mockGameView { get { return _mockGameView; } }
        //=========================
        public void Activate()
        {
            _view = GameObjectUtils.AddChildSimple<TVMainView>(_viewParent, _viewPrefab, false, false);
            _view.Init(_constantHighlightedObjects);

            _backButtonController.activityLocker.Lock(LOCK_BACK_BUTTON_MARK, true);
        }

        /// <summary>
        /// Requires Activate to have run first, since _view is used without a null check.
        /// </summary>
        public void Deactivate()
        {
            _backButtonController.activityLocker.Unlock(LOCK_BACK_BUTTON_MARK, true);

            _view.ResetAll();
            UnityEngine.Object.Destroy(_view.gameObject);
            _view = null;

            if (_mockGameView != null)
                DeactivateMockGameView();
        }

        //=========================
        public void ActivateMockGameView()
        {
            // The mock wraps the current game view and replaces it in the main controller.
            // DeactivateMockGameView puts the wrapped real view back, so the two calls have to be
            // paired.
            _mockGameView = new TutorGameView(mainController.gameView);
            mainController.SetGameView(_mockGameView);
        }

        public void DeactivateMockGameView()
        {
            mainController.SetGameView(_mockGameView.realGameView);
            _mockGameView = null;
        }
    }
}
