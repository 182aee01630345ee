/*
 * Local test that shows an incoming battle request window one second after Start, using a fixed
 * name. It logs a warning on accept or cancel.
 */
using NorleTia.WinSystem;
using UnityEngine;

namespace CasualPoker.View.Windows.FriendBattle
{
	public class TestReceivingBattleRequest : MonoBehaviour
	{
#region LOCAL TEST
		private void Start()
		{
			Timer.instance.AddDelayCall(ShowWin, 1f);
		}

		private void ShowWin()
		{
			var info = new BattleIncomingRequestWindowInfo("Babayka", Accept, Close);
			WinManager.instance.ShowWindow(info);
		}

		private void Accept()
		{
			Debug.LogWarning("Accepted");
		}

		private void Close()
		{
			Debug.LogWarning("Canceled");
		}
#endregion LOCAL TEST
	}
}
