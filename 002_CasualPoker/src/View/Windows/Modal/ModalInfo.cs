/*
 * Window info for modal dialogs: it wraps a ModalData and fixes the window type to error or info
 * through the two factories. Modal infos are urgent and not single.
 */
using NorleTia.WinSystem;

namespace CasualPoker.View.Windows.Modal
{
    public class ModalInfo : BaseWindowInfo
    {
        public readonly ModalData data;
        private readonly EWindowType _winType;
        
    //----------------------------------------------------------------------------------------------------------------
        
        private ModalInfo(ModalData data, EWindowType winType)
        {
            this.data = data;
            _winType = winType;
        }
        
        public static ModalInfo CreateError(ModalData data)
        {
            return new ModalInfo(data, EWindowType.ErrorWindow);
        }
        
        public static ModalInfo CreateInfo(ModalData data)
        {
            return new ModalInfo(data, EWindowType.InfoWindow);
        }

        public override WindowType windowType
        {
            get { return PokerWindowType.Get(_winType); }
        }

        public override bool isUrgent
        {
            get { return true; }
        }

        protected override bool isSingle
        {
            get { return false; }
        }

        protected override bool IsEqual(BaseWindowInfo info)
        {
            ModalInfo mi = info as ModalInfo;
            // Only the message text is compared, so two dialogs with the same message but
            // different titles or buttons count as equal.
            return data.message == mi.data.message;
        }
    }
}
