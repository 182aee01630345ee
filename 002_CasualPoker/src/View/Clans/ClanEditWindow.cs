/*
 * Window for editing an existing clan's options, built on a window type with a loading state. On
 * show, it sets up the option view in edit mode once per window instance. It then either shows the
 * options at once, when the info already holds them, or waits for the info's GetOptionsEvent.
 * LoadingComplete stops listening to that event and fills the view. Clearing state releases the
 * info and hides the view.
 */
using NorleTia;
using NorleTia.WinSystem;
using CasualPoker.View.Clans.Options;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.Loading;
using UnityEngine;

namespace CasualPoker.View.Clans
{
    public class ClanEditWindow : PokerWindowWithLoading
    {
        [SerializeField] protected ClanOptionViewController _view;
        private ClanEditWindowInfo _info;

        protected override EWindowType pokerWindowType { get { return EWindowType.ClanEdit; } }

        protected override void onShow(BaseWindowInfo info)
        {
            base.onShow(info);
            _info = info as ClanEditWindowInfo;
            // The view keeps its edit setup across showings, so the send-edit handler is added
            // only the first time.
            if (!_view.isInited)
            {
                _view.InitAsEdit(_info.dispatcher, _info.errorHandler, _info.leagues);
                _view.SendEditEvent += ViewOnSendEditEvent;
            }

            var options = _info.options;
            if (options == null)
            {
                // The options are still being requested by the info, so loading finishes when that
                // event fires.
                _info.GetOptionsEvent += OnGetOptionsEvent;
            }
            else
            {
                LoadingComplete();
            }
        }

        protected override void OnClearState()
        {
            base.OnClearState();
            // Disposes the info so it stops listening for clan profile answers, then drops the
            // reference.
            CleanInfo();
            _view.Hide();
        }

        protected override void LoadingComplete()
        {
            base.LoadingComplete();

            // Unsubscribing here covers both paths: the event-driven one and the one where options
            // were already present.
            _info.GetOptionsEvent -= OnGetOptionsEvent;
            _view.ShowEdit(_info.options);
        }

        private void CleanInfo()
        {
            if (_info != null)
            {
                _info.GetOptionsEvent -= OnGetOptionsEvent;
                _info.Dispose();
                _info = null;
            }
        }

        private void OnGetOptionsEvent()
        {
            LoadingComplete();
        }

        private void ViewOnSendEditEvent()
        {
            Close();
        }
    }
}
