/*
 * Badge that shows a notification count. It is hidden at zero or below, red when urgent and a
 * fixed custom color otherwise. It follows an INotifProvider, redraws on every count change and
 * drops the subscription on destroy.
 */
using UnityEngine;

namespace CasualPoker.View.SceneViews.Base
{
	public class NotifCircle : MonoBehaviour
	{
		[SerializeField]
		protected UILabel _label;

		[SerializeField]
		protected UISprite _sprite;

		[SerializeField]
		protected GameObject _allView;

		private INotifProvider _notifProvider;

		public void SetNotifProvider(INotifProvider np)
		{
			if(_notifProvider != null)
			{
				_notifProvider.OnCountChanged -= OnCountChanged;
			}

			_notifProvider = np;

			if(_notifProvider != null)
			{
				_notifProvider.OnCountChanged += OnCountChanged;
				// Draws the current count at once instead of waiting for the next change.
				OnCountChanged();
			}
		}

		public void SetNotifCount(int value, bool urgent = true)
		{
			_allView.SetActive(value > 0);
			if(value > 0)
			{
				_label.text = value.ToString();
				_sprite.color = urgent ? Color.red : new Color(0.023529412f, 0.7372549f, 0);
			}
		}

		private void OnDestroy()
		{
			SetNotifProvider(null);
		}

		private void OnCountChanged()
		{
			SetNotifCount(_notifProvider.notifCount, _notifProvider.urgent);
		}
	}
}
