/*
 * Shared base for modal dialog windows. Init creates the dialog view as a child, hides its close
 * button and closes the window whenever the view reports a click. onShow passes the info's
 * ModalData to the view, and OnClearState clears the view.
 */
using NorleTia.WinSystem;
using UnityEngine;

namespace CasualPoker.View.Windows.Modal
{
    public abstract class ModalWindow : PokerBaseWindow
    {
        [SerializeField] protected ModalWindowView _viewPrefab;
        
        private ModalWindowView _view;

    //----------------------------------------------------------------------------------------------------------------

        public override bool canBeClosedWithBackButton
        {
            get { return false; }
        }

        protected override void Init()
        {
            base.Init();

            _view = transform.AddChildSimple(_viewPrefab);
            // This is always true unless a subclass overrides canBeClosedWithBackButton to return
            // true.
            if (!canBeClosedWithBackButton)
                _view.HideCloseButton();
            _view.OnButtonClick += OnViewButtonClick;
        }
        
        private void OnViewButtonClick()
        {
            Close();
        }
        
        protected override void onShow(BaseWindowInfo info)
        {
            ModalInfo mi = info as ModalInfo;
            _view.ShowData(mi.data);
        }
        
        protected override void OnClearState()
        {
            base.OnClearState();
            _view.ClearAll();
        }
    }
}
