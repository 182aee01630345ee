/*
 * Shows error codes as modal windows with Support and Restart buttons and reports each handled
 * code through OnViewComplete. Codes wait in a queue in the order they were shown, and either
 * button completes the oldest one. A static user id, cached from PlayerPrefs, goes into the
 * support mail text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CasualPoker.Logic.Controllers.Errors;
using CasualPoker.Storage;
using CasualPoker.View.Windows;
using CasualPoker.View.Windows.Modal;
using NorleTia.IxveVikUtils.Platform;
using UnityEngine;

namespace CasualPoker.View.SceneViews.MainMenu
{
	public class ErrorView : IErrorView, IRestartListener
	{
		private const string SUPPORT_EMAIL = "support@helpdesk.example";

		/// <summary>
		/// Pairs each button press with a shown code in first-in, first-out order; Restart empties
		/// the queue.
		/// </summary>
		private Queue<E_ErrorCode> _infos;

		private static int s_userId;

		public ErrorView()
		{
			_infos = new Queue<E_ErrorCode>();
		}

		public void Restart()
		{
			_infos.Clear();
		}

		public event Action<E_ErrorCode> OnViewComplete;

		public void ShowError(E_ErrorCode info)
		{
			_infos.Enqueue(info);
			ModalData modalData = new ModalData(GetDisplayMessage(info), null);
			modalData.AddButton(new ModalData.ButtonData(OnSupportClick, Locale.GetText("ET_SUPPORT"), ModalData.ButtonData.EButType.Info));
			modalData.AddButton(new ModalData.ButtonData(OnShowComplete, Locale.GetText("ET_RESTART"), ModalData.ButtonData.EButType.Discard));
			PokerWinUtils.OpenErrorModalWindow(modalData);
		}

		private void OnShowComplete()
		{
			this.OnViewComplete.Fire(_infos.Dequeue());
		}

		private void OnSupportClick()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("(PHL) ID=");
			stringBuilder.Append(userId);
			stringBuilder.Append(" TIME=");
			// Local time as month, day, year, hours and minutes.
			stringBuilder.Append(DateTime.Now.ToString("MM dd yyyy HH:mm"));
			MailHelper.SendEmail(SUPPORT_EMAIL, stringBuilder.ToString(), string.Empty);
			// The Support button also completes the error, so OnViewComplete fires whichever
			// button is pressed.
			OnShowComplete();
		}

		public static void SetUserId(int id)
		{
			// Compares against the getter, so the saved value is loaded first and PlayerPrefs is
			// written only when the id actually changes.
			if (userId != id)
			{
				s_userId = id;
				PlayerPrefs.SetInt(CookieKeys.ERROR_VIEW_USER_ID, s_userId);
			}
		}

		public static int userId
		{
			get
			{
				// Zero means not loaded yet; when no key is saved, the getter caches and returns
				// -1.
				if (s_userId == 0)
				{
					s_userId = PlayerPrefs.GetInt(CookieKeys.ERROR_VIEW_USER_ID, -1);
				}
				return s_userId;
			}
		}

		private static string GetDisplayMessage(E_ErrorCode ec)
		{
			// The enum member name forms the locale key; for example, a code named Timeout looks
			// up ET_ERROR_MESSAGE_Timeout.
			string text = "ET_ERROR_MESSAGE_" + ec;
			return Locale.GetText(text);
		}
	}
}
