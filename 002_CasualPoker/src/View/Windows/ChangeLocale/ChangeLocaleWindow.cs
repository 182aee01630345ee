/*
 * Language picker window that lists one LocaleButton per available locale in a UIGrid, with the
 * current locale's button disabled. Picking a locale stores it, opens a confirmation modal and
 * raises OnCloseWindow. Only the modal's confirm button calls ChangeLocale on the controller, and
 * cancel has no callback. Show must supply the controller before buttons are built, and Hide
 * removes them.
 */
using System;
using CasualPoker.Logic.Controllers.Localization;
using CasualPoker.View.Windows.Modal;
using NorleTia.Text;
using UnityEngine;

namespace CasualPoker.View.Windows.ChangeLocale
{
	public class ChangeLocaleWindow : MonoBehaviour
	{
		private const string LANGUAGE_MODAL_WINDOW_TITLE = "ET_CHANGE_LANGUAGE_TITLE";
		private const string LANGUAGE_MODAL_WINDOW_MSG = "ET_CONFIRM_CHANGE_LANGUAGE";
		private const string LANGUAGE_MODAL_WINDOW_OK = "ET_CHANGE_LANGUAGE_CONFIRM";
		private const string LANGUAGE_MODAL_WINDOW_CANCEL = "ET_CANCEL";

		public UIGrid grid;
		public LocaleButton buttonPrefab;

		private ILocalizationController _localizationController;
		/// <summary>
		/// Kept between the click and the confirm callback. A second pick before confirming
		/// replaces it.
		/// </summary>
		private ILocale _selectedLocale;

		public event Action OnCloseWindow;

		public void Show(ILocalizationController localizationController)
		{
			gameObject.SetActive(true);

			_localizationController = localizationController;
			InstantiateButtons();
		}

		public void Hide()
		{
			gameObject.SetActive(false);
			// Clearing the children lets the next Show build a fresh list instead of adding to old
			// buttons.
			grid.gameObject.ClearChildren();
		}

		private void InstantiateButtons()
		{
			for (int i = 0; i < _localizationController.availableLocales.Count; i++)
			{
				var locale = _localizationController.availableLocales[i];
				var item = grid.transform.AddChildSimple(buttonPrefab);

				// Equals against currentLocaleId gives isEnabled false for the current language,
				// which disables its button and shows its marker.
				item.SetData(locale, !locale.locale.Equals(_localizationController.currentLocaleId));
				item.OnButtonClicked += LocaleSelected;
			}
			// Lays out the grid once all buttons have been added.
			grid.Reposition();
		}

		private void LocaleSelected(ILocale selectedLocale)
		{
			_selectedLocale = selectedLocale;
			PokerWinUtils.OpenInfoModalWindow(CreateModalData());
			OnCloseWindow.Fire();
		}

		private ModalData CreateModalData()
		{
			var md = new ModalData(Locale.GetText(LANGUAGE_MODAL_WINDOW_MSG), Locale.GetText(LANGUAGE_MODAL_WINDOW_TITLE));
			// A null callback means cancel only closes the modal and leaves the language
			// unchanged.
			md.AddButton(new ModalData.ButtonData(null, Locale.GetText(LANGUAGE_MODAL_WINDOW_CANCEL), ModalData.ButtonData.EButType.Discard));
			md.AddButton( new ModalData.ButtonData(ChangeLocale, Locale.GetText(LANGUAGE_MODAL_WINDOW_OK), ModalData.ButtonData.EButType.Confirm));
			return md;
		}

		private void ChangeLocale()
		{
			_localizationController.ChangeLocale(_selectedLocale.locale);
		}
	}
}
