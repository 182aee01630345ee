/*
 * Shows a tutorial pointer hint after a delay. Show cancels any pending reveal, then places the
 * hint and schedules OnShowHint on the shared Timer. Init must run before Show or HideAll.
 */
using UnityEngine;

namespace CasualPoker.Logic.Tutor.View
{
	public class TVHint : MonoBehaviour
	{
		[SerializeField] protected Animator _animator;
		[SerializeField] protected float _showDelay;

		private Transform _trans;
		private GameObject _go;

		private TVShowData.EHintType _type;

		public void Init()
		{
			_go = gameObject;
			_trans = transform;
		}

		public void HideAll() {
			// Cancelling the pending call stops a hidden hint from reappearing when its delay
			// ends.
			Singleton<Timer>.instance.Remove(OnShowHint);
			_go.SetActive(false);
		}

		public void Show(TVShowData.EHintType type, Vector3 pos, float rotation)
		{
			if (type == TVShowData.EHintType.None) {
				HideAll();
				return;
			}

			Singleton<Timer>.instance.Remove(OnShowHint);

			_trans.localPosition = pos;
			TransformUtils.SetRotation2D(_trans, rotation);

			_type = type;
			Singleton<Timer>.instance.AddDelayCall(OnShowHint, _showDelay);
		}

		private void OnShowHint()
		{
			_go.SetActive(true);
			// Trigger names equal the enum names, for example "Simple" or "ApplyAbility".
			_animator.SetTrigger(_type.ToString());
		}
	}
}
