/*
 * Counts reward-sequence items in the ready state as urgent notifications, recounting on every
 * data change and every reward receipt. OnCountChanged fires only when the number changes, so the
 * first count in the constructor raises nothing when no item is ready. Viewing, blocking and
 * unblocking have no effect; the count follows the data alone.
 */
using CasualPoker.Model.RewardSequences;

using CasualPoker.View.SceneViews.Base;


namespace CasualPoker.View.SceneViews.MainMenu.RewardSequences
{
	public class SequenceNotifProvider : INotifProvider, System.IDisposable
	{
		public SequenceNotifProvider( RewardSequence data ) {
			_data = data;
			_data.ChangedEvent += DataOnChangedEvent;
			_data.RewardReceivedEvent += DataOnRewardReceivedEvent;
			DataOnChangedEvent();
		}

		#region INotifProvider

		public bool urgent {
			get {
				return true;
			}
		}

		public int notifCount { get; private set; }

		public event System.Action OnCountChanged;

		public void TryMarkAsViewed() {

		}

		public void Block() {

		}

		public void Unblock() {

		}

		#endregion




		#region IDisposable

		public void Dispose() {
			_data.ChangedEvent -= DataOnChangedEvent;
			_data.RewardReceivedEvent -= DataOnRewardReceivedEvent;
		}

		#endregion




		#region private

		/// <summary>
		/// The received id is not needed, because a full recount covers it.
		/// </summary>
		void DataOnRewardReceivedEvent( int id ) {
			DataOnChangedEvent();
		}

		void DataOnChangedEvent() {
			var nc = CalculateReadyItemsCount();
			if( nc == notifCount ) {
				return;
			}
			notifCount = nc;
			OnCountChanged.Fire();
		}

		int CalculateReadyItemsCount() {
			var res = 0;
			foreach( var item in _data.items ) {
				if( item.state == RSItem.EState.ready ) {
					res++;
				}
			}

			return res;
		}

		#endregion




		readonly RewardSequence _data;
	}
}
