/*
 * Button for one locale. It shows the locale's name and sprite and reports clicks with that
 * locale.
 */
using System;
using CasualPoker.Logic.Controllers.Localization;
using NorleTia.Text;
using UnityEngine;

namespace CasualPoker.View.Windows.ChangeLocale
{
	public class LocaleButton : MonoBehaviour
	{
		public UISprite icon;
		public UIButton button;
		public UILabel localeName;
		public GameObject currentLanguageObj;

		public event Action<ILocale> OnButtonClicked;

		private ILocale _locale;

		public void SetData(ILocale locale, bool isEnabled, bool isMenuButton = false)
		{
			_locale = locale;
			localeName.text = LocalizationHelper.GetLanguageName(_locale.locale);
			icon.spriteName = ViewConstants.GetLanguageSpriteName(_locale.locale);
			gameObject.SetActive(true);
			// Example: isEnabled false and isMenuButton false give a disabled button with the
			// current-language marker shown. A menu button is always clickable and always shows
			// the marker.
			button.isEnabled = isMenuButton || isEnabled;
			currentLanguageObj.SetActive(isMenuButton || !isEnabled);
		}

		public void ClickHandler()
		{
			// With no listeners the click is ignored.
			if (OnButtonClicked != null)
				OnButtonClicked(_locale);
		}
	}
}
