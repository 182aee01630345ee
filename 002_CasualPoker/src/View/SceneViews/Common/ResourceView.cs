/*
 * Displays one reward Resource by switching on its kind and handing it to a ResourceComponent, or
 * to a debug label for card kinds. Each Show call first deactivates every tracked object, so
 * nothing from the previous resource stays visible. The tracked list is built once, lazily,
 * through InitObjects, which subclasses override to register extra objects with AddObject.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Model.Capsules;
using CasualPoker.Model.Res;
using UnityEngine;
using System.Collections.Generic;

namespace CasualPoker.View.SceneViews.Common
{
	public class ResourceView : MonoBehaviour
	{
		[SerializeField]
		protected UILabel _debugLabel;

		[SerializeField]
		protected ResourceComponent _resComponent;

		private List<GameObject> _allObjects;

		public virtual void Show(IGameDataController gameData, Resource r)
		{
			DisableAllObjects();

			switch (r.res)
			{
				case EResource.exp:
					ShowExp(r as ExpResource);
					break;
				case EResource.money:
					ShowMoney(r as MoneyResource);
					break;
				case EResource.capsule:
					CapsuleResource cr = r as CapsuleResource;
					// Capsule resources carry only an id, which is resolved to its CapsuleType
					// through the game data controller.
					CapsuleType ct = gameData.GetCapsuleById(cr.capsuleTypeId);
					ShowCapsule(ct);
					break;
				case EResource.cardType:
					CardTypeResource atr = r as CardTypeResource;
					ShowAbilityType(atr);
					break;
				case EResource.cardAny:
					CardAnyResource car = r as CardAnyResource;
					ShowAnyAbility(car);
					break;
				default:
					Debug.LogError("TODO : implement ResourceView.Show " + r.res);
					break;
			}
		}

		protected virtual void ShowExp(ExpResource er)
		{
			_resComponent.gameObject.SetActive(true);
		    _resComponent.ShowExp(er.amount);
		}

		protected virtual void ShowMoney(MoneyResource mr)
		{
			_resComponent.gameObject.SetActive(true);
		    _resComponent.ShowMoney(mr.money, true);
		}

		protected virtual void ShowCapsule(CapsuleType ct)
		{
			_resComponent.gameObject.SetActive(true);
			_resComponent.ShowCapsule(ct);
		}

		/// <summary>
		/// Card-type and any-card resources only set debug text, and show nothing when no debug
		/// label is assigned.
		/// </summary>
		protected virtual void ShowAbilityType(CardTypeResource atr)
		{
			if (_debugLabel != null)
			{
				SetDebugText("card type: " + atr.rarity);
			}
		}

		protected virtual void ShowAnyAbility(CardAnyResource car)
		{
			if (_debugLabel != null)
			{
				SetDebugText("any card: " + car.amount);
			}
		}

		protected void DisableAllObjects()
		{
			CheckAllObjectsInit();

			foreach (GameObject go in _allObjects)
			{
				go.SetActive(false);
			}
		}

		private void SetDebugText(string t)
		{
			_debugLabel.cachedGameObject.SetActive(true);
			_debugLabel.text = t;
		}

		private void CheckAllObjectsInit()
		{
			// The list is built only on first use, so an InitObjects override must register every
			// object it wants hidden there.
			if (_allObjects == null)
			{
				_allObjects = new List<GameObject>();
				InitObjects();
			}
		}

		protected virtual void InitObjects()
		{
			if (_debugLabel != null)
			{
				AddObject(_debugLabel.cachedGameObject);
			}
			AddObject(_resComponent.gameObject);
		}

		protected void AddObject(GameObject go)
		{
			_allObjects.Add(go);
		}
	}
}
