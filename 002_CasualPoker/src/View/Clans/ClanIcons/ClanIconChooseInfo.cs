/*
 * Window parameters for choosing a clan icon. They carry the id that is selected when the window
 * opens, and the window reports the confirmed choice through CallIconChoosen to IconChoosen
 * subscribers.
 */
using System;
using NorleTia.WinSystem;
using CasualPoker.View.Windows;

namespace CasualPoker.View.Clans.ClanIcons
{
    public class ClanIconChooseInfo : BaseWindowInfo
    {
        public readonly int startSelectedId;

        public ClanIconChooseInfo(int startSelectedId)
        {
            this.startSelectedId = startSelectedId;
        }

        public override WindowType windowType { get { return PokerWindowType.Get(EWindowType.ClanIconChoose); } }
        public override bool isUrgent { get { return true; } }
        protected override bool isSingle { get { return true; } }

        public event Action<int> IconChoosen;

        public void CallIconChoosen(int id)
        {
            IconChoosen.Fire(id);
        }
    }
}
