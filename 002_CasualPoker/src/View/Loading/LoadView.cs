/*
 * Shows a loader's progress as a bar and a percentage label, easing the bar toward the loader's
 * value every frame, and passes each shown value to the hint-text logic. Init must run before
 * ShowProgress because it creates that logic. Hide clears the loader and deactivates the object,
 * which stops Update.
 */
using NorleTia.Loading;
using UnityEngine;

namespace CasualPoker.View.Loading
{
	public class LoadView : MonoBehaviour, ILoadView
	{
		private const float LERP_SPEED = 0.17f;
		private const float EPSILON = 0.01f;

		[SerializeField]
		private UIProgressBar _progressBar;
		[SerializeField]
		private UILabel _percentLabel;

		//Hint logic
		[SerializeField]
		protected Transform _hintParent;
		[SerializeField]
		protected Transform _hintPrefab;
		[SerializeField]
		protected UILabel _progressText; 

		

		private ILoader _loader;

		private LoadViewProgressText _progressTextLogic;

		public void Init()
		{
			_progressTextLogic = new LoadViewProgressText(_progressText);

			Hide();
			GameObjectUtils.AddChildSimple(_hintParent, _hintPrefab, true, false);
		}

		public void ShowProgress(ILoader loader)
		{
			gameObject.SetActive(true);
			_loader = loader;
			_progressTextLogic.OnStartLoading();
			SetViewProgress(loader.progress);
		}

		public void Hide()
		{
			_loader = null;
			gameObject.SetActive(false);
		}
		
		private void Update()
		{
			if (_loader == null)
			{
				Debug.LogError("[LoadView] null loader");
				Hide();
				return;
			}

			// Each frame the bar moves 17% of the remaining gap, e.g. bar 0.2 and loader 0.6 give
			// 0.268. A gap below 0.01, including a loader value below the bar, snaps straight to
			// the loader value.
			var diff = _loader.progress - _progressBar.value;

			if (diff < EPSILON)
			{
				SetViewProgress(_loader.progress);
			}
			else
			{
				SetViewProgress(Mathf.Lerp(_progressBar.value, _loader.progress, LERP_SPEED));
			}
		}
		
		private void SetViewProgress(float value)
		{
			int percent = Mathf.RoundToInt(value * 100);
			_percentLabel.text = percent + "%";
			_progressBar.value = value;
			_progressTextLogic.UpdateProgressText(value);
		}
	}
}
