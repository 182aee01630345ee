/*
 * Keeps one prefab pool per slot state, hands out and takes back slots by state, and reports row
 * heights from the prefabs without creating views. Init must run before any other call; each slot
 * the pools create receives the context through OnCreateObject.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CasualPoker.View.Leagues.LeagueRatings {

public class LRSlotsPool : MonoBehaviour {

	[SerializeField] protected Transform _poolParent;
	[SerializeField] protected LRRewardSlot _rewardPrefab;
	[SerializeField] protected LRPlayerSlot _playerPrefab;
	[SerializeField] protected LREmptySlot _emptySlotPrefab;

	LRContext _context;
	Dictionary<LRContentData.EState, SimpleParentPrefabPool<LRBaseSlot>> _pools;


	public void Init(LRContext c) {
		_context = c;

		_pools = new Dictionary<LRContentData.EState, SimpleParentPrefabPool<LRBaseSlot>>();
		_pools.Add(LRContentData.EState.Reward, CreatePool(_rewardPrefab));
		_pools.Add(LRContentData.EState.SimplePlayer, CreatePool(_playerPrefab));
		_pools.Add(LRContentData.EState.Empty, CreatePool(_emptySlotPrefab));
	}


	public int GetHeight(LRContentData data) {
		LRBaseSlot prefab = GetPrefab(data.state);
		if (prefab != null) {
			return prefab.height;
		}
		return 0;
	}


	public LRBaseSlot GetSlot(LRContentData.EState state) {
		// The lookup throws if Init has not run or if the state has no pool.
		return _pools[state].GetObject();
	}


	public void ReturnSlot(LRBaseSlot slot) {
		// The slot's own targetState picks the pool, so each slot goes back to the pool for its
		// type.
		_pools[slot.targetState].ReturnObject(slot);
	}


	LRBaseSlot GetPrefab(LRContentData.EState state) {
		switch (state) {
		case LRContentData.EState.Empty: return _emptySlotPrefab;
		case LRContentData.EState.Reward: return _rewardPrefab;
		case LRContentData.EState.SimplePlayer: return _playerPrefab;
		default:
			Debug.LogError("[LRSlotsPool] invalid content data state");
			return null;
		}
	}

	//////////////////////////////////////////////////////

	SimpleParentPrefabPool<LRBaseSlot> CreatePool(LRBaseSlot prefab) {
		SimpleParentPrefabPool<LRBaseSlot> result = new SimpleParentPrefabPool<LRBaseSlot>(
			_poolParent, prefab, true, true
		);
		// Each newly created slot gets the context before use, which TryToShowReward and the
		// player slot rely on.
		result.OnCreateObject += OnCreateObject;

		return result;
	}

	void OnCreateObject(LRBaseSlot obj) {
		obj.Init(_context);
	}
}

}  // LeagueRatings
