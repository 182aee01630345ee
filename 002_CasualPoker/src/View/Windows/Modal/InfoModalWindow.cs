/*
 * Modal window variant that only selects the info window type.
 */
using NorleTia.WinSystem;

namespace CasualPoker.View.Windows.Modal
{
    public class InfoModalWindow : ModalWindow
    {
        protected override EWindowType pokerWindowType
        {
            get { return EWindowType.InfoWindow; }
        }
    }
}
