/*
 * Backdrop shared by several clients. Its widget and collider are turned on when the first
 * distinct client calls Show and turned off when the last one calls Hide. A repeated Show or Hide
 * from the same client has no further effect.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Base
{
	public class SharedBack : MonoBehaviour
	{
		[SerializeField]
		protected UIWidget _widget;

		[SerializeField]
		protected Collider _collider;

		private List<object> _clients;

		private void Awake()
		{
			_clients = new List<object>();
			SetVisible(false);
		}

		public void Show(object client)
		{
			var clientIndex = _clients.IndexOf(client);
			if(clientIndex < 0)
			{
				_clients.Add(client);
				if(_clients.Count == 1)
				{
					SetVisible(true);
				}
			}
		}

		public void Hide(object client)
		{
			var clientIndex = _clients.IndexOf(client);
			if(clientIndex >= 0)
			{
				_clients.RemoveAt(clientIndex);
				if(_clients.Count == 0)
				{
					SetVisible(false);
				}
			}
		}

		private void SetVisible(bool value)
		{
			// Unity's null check lets either reference be left unassigned in the inspector.
			if(_widget)
			{
				_widget.enabled = value;
			}
			if(_collider)
			{
				_collider.enabled = value;
			}
		}

		[Conditional("POKER_DEBUG")]
		private void CheckClient(object client)
		{
		}
	}
}
