/*
 * Counts quest notifications for the main menu. Every completed quest counts, and while not
 * blocked, so does each quest whose id is above the highest id stored in PlayerPrefs. Marking as
 * viewed or unblocking saves the current highest quest id, so those quests stop counting as new,
 * and then recomputes. The count is recomputed on every controller update, and OnCountChanged
 * fires each time even when the number is unchanged.
 */
using CasualPoker.Model.Quests;
using CasualPoker.Storage;
using CasualPoker.View.SceneViews.Base;
using UnityEngine;


namespace CasualPoker.View.SceneViews.MainMenu
{
	public class QuestNotif : INotifProvider
	{
		public QuestNotif( IQuestController controller ) {
			_controller = controller;
			_controller.DataUpdated += OnDataUpdate;
			OnDataUpdate();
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
			SaveMaxQuestId();
			OnDataUpdate();
		}

		public void Block() {
			_isBlocked = true;
		}

		public void Unblock() {
			_isBlocked = false;
			SaveMaxQuestId();
			OnDataUpdate();
		}

		#endregion




		#region IDisposable

		public void Dispose() {
			_controller.DataUpdated -= OnDataUpdate;
		}

		#endregion




		#region private

		/// <summary>
		/// Example: with stored id 5 and quests 4 (completed), 6 and 7, the count is 3. After
		/// SaveMaxQuestId stores 7, the count drops to 1.
		/// </summary>
		void OnDataUpdate() {
			var count = 0;
			foreach( var q in _controller.quests ) {
				if( q.isCompleted ) {
					count++;
				} else if( !_isBlocked && CheckIfQuestIsNew( q.id ) ) {
					count++;
				}
			}

			notifCount = count;
			OnCountChanged.Fire();
		}

		/// <summary>
		/// Checks if quest is new and wasn't seen before.
		/// </summary>
		static bool CheckIfQuestIsNew( int questId ) {
			// When no key is stored, PlayerPrefs returns 0, so every quest with a positive id
			// counts as new.
			var lastQuestId = PlayerPrefs.GetInt( CookieKeys.LAST_QUEST_ID_KEY );
			return questId > lastQuestId;
		}

		/// <summary>
		/// This method should be called when any of the new quests is marked as seen
		/// </summary>
		void SaveMaxQuestId() {
			var lastQuestId = PlayerPrefs.GetInt( CookieKeys.LAST_QUEST_ID_KEY );
			foreach( var quest in _controller.quests ) {
				if( quest.id > lastQuestId )
					lastQuestId = quest.id;
			}
			PlayerPrefs.SetInt( CookieKeys.LAST_QUEST_ID_KEY, lastQuestId );
		}

		#endregion




		readonly IQuestController _controller;
		bool _isBlocked;
	}
}
