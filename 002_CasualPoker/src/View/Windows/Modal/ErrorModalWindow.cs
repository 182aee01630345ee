/*
 * Error variant of the modal window: it uses the error window type and open sound. After the
 * shared modal setup, it fills a label with the user id from ErrorView, prefixed with "id:".
 */
using NorleTia.WinSystem;
using CasualPoker.Audio;
using CasualPoker.View.SceneViews.MainMenu;
using UnityEngine;

namespace CasualPoker.View.Windows.Modal
{
    public class ErrorModalWindow : ModalWindow
    {
        [SerializeField] protected UILabel _userIdLabel;

        protected override EWindowType pokerWindowType
        {
            get { return EWindowType.ErrorWindow; }
        }

        protected override EEventTag openSoundEvent
        {
            get { return EEventTag.ErrorWindow; }
        }
        
        protected override void onShow(BaseWindowInfo info)
        {
            base.onShow(info);

            _userIdLabel.text = "id:" + ErrorView.userId;
        }
    }
}
