/*
 * Builds the reward sequence view. It subscribes to sequence changes and user exp changes. Each
 * time one of these arrives, or the screen is enabled or unlocked, it rebuilds all items and
 * connecting lines from pools. It then hands them to SequenceProgressAnimation, which sets states
 * and fills, and sizes the scroll bounds. Receiving a reward updates the model and may request a
 * fresh sequence from the server side. For card and capsule rewards, SequenceUpdateViewGuard holds
 * back rebuilds until a whole-screen window has shown.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model;
using CasualPoker.Model.RewardSequences;
using CasualPoker.Model.Res;
using UnityEngine;

namespace CasualPoker.View.SceneViews.MainMenu.RewardSequences
{
	public class SequenceScreen : MonoBehaviour
	{
		[SerializeField] protected SequenceItem _itemPrefab;
		[SerializeField] protected SequenceLine _linePrefab;
		
		[SerializeField] protected Transform _poolParent;
		
		[SerializeField] protected SequencePositions _positions;
		[SerializeField] protected Transform _itemsParent;
		[SerializeField] protected UIScrollView _scrollView;
		[SerializeField] protected NextExpGrid _nextExpGrid;
		[SerializeField] protected NextRewardExpBar _nextRewardExpBar;
		[SerializeField] protected SequenceScrollBounds _scrollBounds;
		[SerializeField] protected UIPanel _hintConstrainPanel;
		[SerializeField] protected SequenceItemHint _itemHint;

		private SequenceProgressAnimation _progressAnimation;
		
		private RewardSequence _rewardSequence;
		private IGameDataController _gameData;
		private User _user;
		private System.Collections.Generic.List<SequenceItem> _items;
		private System.Collections.Generic.List<SequenceLine> _lines;

		private SequenceUpdateViewGuard _updateViewGuard;
		
		private SimpleParentPrefabPool<SequenceItem> _itemPool;
		private SimpleParentPrefabPool<SequenceLine> _linePool;

		/// <summary>
		/// Until Init runs, _rewardSequence is null, so the early OnEnable call to TryUpdateView
		/// returns without touching the uncreated pools or guard.
		/// </summary>
		public void Init(IGameDataController gd, User u, RewardSequence rs)
		{
			_rewardSequence = rs;
			_rewardSequence.ChangedEvent += OnSequenceChangedEvent;
			
			_gameData = gd;
			
			_user = u;
			_user.ExpChangedEvent += UserOnExpChangedEvent;
			
			_itemPool = new SimpleParentPrefabPool<SequenceItem>(_poolParent, _itemPrefab, true, true);
			_itemPool.OnCreateObject += ItemPoolOnOnCreateObject;
			
			_linePool = new SimpleParentPrefabPool<SequenceLine>(_poolParent, _linePrefab, true, true);
			
			_nextExpGrid.Init();
			_items = new System.Collections.Generic.List<SequenceItem>();
			_lines = new System.Collections.Generic.List<SequenceLine>();
			_progressAnimation = new SequenceProgressAnimation(rs);
			_nextRewardExpBar.Init(gd, _progressAnimation);
			_scrollBounds.Init();
			_updateViewGuard = new SequenceUpdateViewGuard();
			_updateViewGuard.UnlockedEvent += OnUnlockedEvent;
			_itemHint.Init();
			
			TryUpdateView();
		}

		private void OnUnlockedEvent()
		{
			TryUpdateView();
		}

		private void OnEnable()
		{
			TryUpdateView();
		}

		/// <summary>
		/// When the first SOFT_THRESHOLD items are all received, leaving the screen asks for a
		/// fresh sequence. Pending tweens and any view lock are dropped, so reopening rebuilds at
		/// once.
		/// </summary>
		private void OnDisable()
		{
			if (_rewardSequence != null && SequenceUpdateController.IsNeedSoftUpdate(_rewardSequence))
			{
				_rewardSequence.RequestActual();
			}
			if (_progressAnimation != null)
			{
				_progressAnimation.StopAll();
			}
			if (_updateViewGuard != null)
			{
				_updateViewGuard.ResetLock();
			}
		}

		private void OnDestroy()
		{
			if (_rewardSequence != null)
			{
				_rewardSequence.ChangedEvent -= OnSequenceChangedEvent;
			}
			if (_user != null)
			{
				_user.ExpChangedEvent -= UserOnExpChangedEvent;
			}
			if (_progressAnimation != null)
			{
				_progressAnimation.StopAll();
			}
			if (_updateViewGuard != null)
			{
				_updateViewGuard.Dispose();
			}
		}

		private void UserOnExpChangedEvent()
		{
			TryUpdateView();
		}
		private void OnSequenceChangedEvent()
		{
			TryUpdateView();
		}

		/// <summary>
		/// Skipped while the object is inactive, before Init, or while the guard holds a lock. Each
		/// pass is a full rebuild.
		/// </summary>
		private void TryUpdateView()
		{
			if (!isActiveAndEnabled)
			{
				return;
			}
			if (_rewardSequence == null)
			{
				return;
			}
			if (_updateViewGuard.isLocked)
			{
				return;
			}
			
			_itemPool.Flush();
			_linePool.Flush();
			_scrollView.ResetPosition();

			_items.Clear();
			_lines.Clear();
			
			var positions = _positions.GetPositions(_rewardSequence.items);
			for (int i = 0; i < positions.Count; i++)
			{
				var item = _itemPool.GetObject();
				item.transform.SetParent(_itemsParent);
				item.transform.localPosition = positions[i];
				_items.Add(item);
				// Zero-padded names keep the hierarchy sorted, for example 7 becomes "007".
				item.name = i.ToString("D3");
			}
			
			for (int i = 1; i < positions.Count; i++)
			{
				var line = _linePool.GetObject();
				line.transform.SetParent(_itemsParent);
				// Each line spans the positions of item i-1 and item i, so line indices match
				// those SequenceProgressAnimation expects.
				line.SetPosition(positions[i - 1], positions[i]);
				_lines.Add(line);
				line.name = i.ToString("D3");
			}

			_nextRewardExpBar.SetData(_rewardSequence.items);
			// Must come before AlignBounds, which reads item data that OnViewRebuilt assigns.
			_progressAnimation.OnViewRebuilt(_user.exp, _items, _lines);
			_scrollBounds.AlignBounds(_items);

			_scrollView.ResetPosition();
			_scrollView.RestrictWithinBounds(true);

			_nextExpGrid.SetData(_rewardSequence.nextRewardsExp);
		}

		/// <summary>
		/// Runs only when the pool creates a new object. Reused items keep their single
		/// subscription.
		/// </summary>
		private void ItemPoolOnOnCreateObject(SequenceItem item)
		{
			item.ReceiveRewardEvent += OnReceiveRewardEvent;
			item.Init(_gameData, _itemHint);
		}

		private void OnReceiveRewardEvent(SequenceItem item)
		{
			OverrideResourceFlyStartPoint(item);
			
			// The local state is set to received at once, so the view is correct before any server
			// refresh arrives.
			_rewardSequence.ReceiveReward(item.data.realData.id);
			item.data.realData.state = RSItem.EState.received;
			_progressAnimation.OnReceiveRewardEvent(item);
			
			// Card and capsule rewards lock rebuilds until a whole-screen window has appeared.
			// When every item is received, any lock is dropped and a new sequence is requested.
			if (SequenceUpdateController.IsNeedReceiveUpdate(item.data.realData))
			{
				_updateViewGuard.LockUntilWindowShowing();
				_rewardSequence.RequestActual();
			}
			else if (SequenceUpdateController.IsNeedHardUpdate(_rewardSequence))
			{
				_updateViewGuard.ResetLock();
				_rewardSequence.RequestActual();
			}
		}

		private void OverrideResourceFlyStartPoint(SequenceItem item)
		{
			// Only the first resource is checked, and only money rewards move the top panel's fly
			// start point onto this item.
			Resource r = item.data.realData.resources[0];
			if (r.res == EResource.money)
			{
				var money = r as MoneyResource;
				TopPanelFlyAnim.SetNextAnimStartPoint(money.money.type, item.transform);
			}
		}
	}
}
