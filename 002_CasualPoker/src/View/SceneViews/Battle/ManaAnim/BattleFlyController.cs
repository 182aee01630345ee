/*
 * Plays mana, chips and hero-force fly animations between places on the battle screen. Init maps
 * each EAnimPlace to its configured transform and optional value view. RunAnimations takes a batch
 * of animation data and routes each MoveAnimData to one of three FlyAnimControllers by its
 * animType. The value views at both ends stay locked for the whole flight. OnDestroy terminates
 * all three controllers.
 */
using CasualPoker.Audio;
using CasualPoker.Model.Battle.Anim;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Battle.ManaAnim
{
	public class BattleFlyController : MonoBehaviour
	{
		[Serializable]
		public struct AnimPlace
		{
			public EAnimPlace place;

			public Transform pos;

			public PlayerValueView valueView;

			/// <summary>
			/// Lock and unlock do nothing when no value view is assigned.
			/// </summary>
			public void LockEffect()
			{
				if (valueView != null)
				{
					valueView.LockViewChange();
				}
			}

			public void UnlockEffect()
			{
				if (valueView != null)
				{
					valueView.UnlockViewChange();
				}
			}
		}

		[SerializeField]
		protected AnimPlace[] _animPlaces;

		[SerializeField]
		protected FlyAnim.FlyAnimController _manaFlyController;

		[SerializeField]
		protected FlyAnim.FlyAnimController _chipsFlyController;

		[SerializeField]
		protected FlyAnim.FlyAnimController _heroForceFlyController;

		private Dictionary<EAnimPlace, AnimPlace> _places;

		public void Init()
		{
			_manaFlyController.Init(null);
			_chipsFlyController.Init(null);
			_heroForceFlyController.Init(null);
			// A place listed twice in _animPlaces makes Add throw.
			_places = new Dictionary<EAnimPlace, AnimPlace>();
			AnimPlace[] animPlaces = _animPlaces;
			foreach (AnimPlace value in animPlaces)
			{
				_places.Add(value.place, value);
			}
		}

		private void OnDestroy()
		{
			_manaFlyController.Terminate();
			_chipsFlyController.Terminate();
			_heroForceFlyController.Terminate();
		}

		/// <summary>
		/// The callback goes only to the first entry, and later entries get null. An entry that is
		/// not a MoveAnimData fires the callback at once. For [move, move], the caller is notified
		/// when the first flight finishes. An empty array fires the callback immediately.
		/// </summary>
		public void RunAnimations(BaseAnimData[] animData, Action callback)
		{
			if (animData.Length > 0)
			{
				BaseAnimData[] array = animData;
				foreach (BaseAnimData data in array)
				{
					MoveAnimData item = data as MoveAnimData;
					if (item != null)
					{
						RunAnimation(item, callback);
					}
					else
					{
						callback.Fire();
					}
					callback = null;
				}
			}
			else
			{
				callback.Fire();
			}
		}

		private void RunAnimation(MoveAnimData mad, Action callback)
		{
			try
			{
				// If a place is not in the map, the lookup throws, and the exception is caught and
				// logged. Neither value view is then locked and the callback does not fire.
				AnimPlace fromPos = _places[mad.sourcePlace];
				AnimPlace toPos = _places[mad.destPlace];
				fromPos.LockEffect();
				toPos.LockEffect();
				switch (mad.animType)
				{
				case EAnimType.ManaMove:
					_manaFlyController.RunAnimation(fromPos.pos, toPos.pos, delegate
					{
						fromPos.UnlockEffect();
						toPos.UnlockEffect();
						callback.Fire();
					});
					break;
				case EAnimType.CashMove:
					_chipsFlyController.RunAnimation(fromPos.pos, toPos.pos, delegate
					{
						fromPos.UnlockEffect();
						toPos.UnlockEffect();
						callback.Fire();
					});
					break;
				case EAnimType.HeroForce:
					// Hero force plays its sound and fires the callback before the flight. The
					// flight then runs on, and its completion only unlocks the value views.
					CPAudioController.PlayEventParallel(EEventTag.HeroPassiveAbility);
					callback.Fire();
					_heroForceFlyController.RunAnimation(fromPos.pos, toPos.pos, delegate
					{
						fromPos.UnlockEffect();
						toPos.UnlockEffect();
					});
					break;
				}
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
			}
		}
	}
}
