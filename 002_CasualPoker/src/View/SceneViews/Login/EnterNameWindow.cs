/*
 * Runs the window that asks the player for a user name and serves as the INameProvider for the
 * rest of the game. RequestName opens the window through WinManager with an Info that carries the
 * old name and whether the name is required. onShow fills the input from that Info and shows or
 * hides the cancel button. Submitting or cancelling only fires events; the listener reads userName
 * or isValidName and then calls ShowBadNameError or Hide.
 */
using NorleTia;
using NorleTia.WinSystem;
using CasualPoker.Logic.Controllers;
using CasualPoker.View.Windows;
using System;
using UnityEngine;

namespace CasualPoker.View.SceneViews.Login
{
	public class EnterNameWindow : PokerBaseWindow, INameProvider
	{
		/// <summary>
		/// With a minimum of 1, any name that is not empty after trimming counts as valid.
		/// </summary>
		private const int MIN_NAME_LENGTH = 1;

		public UIInput userNameInput;
		public UIButton submitButton;

		public GameObject badNameError;
		public GameObject warningLabel;

		public UIGrid buttonsGrid;
		public UIButton cancelButton;

		public event Action OnNameReceived;
		public event Action OnCancelled;

		protected override void Init()
		{
			base.Init();
			// The label's text is used as a localisation key for the placeholder.
			userNameInput.defaultText = Locale.GetText(userNameInput.label.text);
			EventDelegate.Add(userNameInput.onSubmit, SubmitHandler);
			EventDelegate.Add(userNameInput.onChange, InputChangeHandler);
			EventDelegate.Add(submitButton.onClick, OnClickSubmit);
			EventDelegate.Add(cancelButton.onClick, OnClickCancel);
		}

		protected override EWindowType pokerWindowType
		{
			get { return EWindowType.EnterName; }
		}

		public override bool canBeClosedWithBackButton
		{
			get { return false; }
		}

		public bool isValidName
		{
			get
			{
				// Reads the trimmed name, so a name of only spaces becomes "" and is invalid.
				string userName = ((INameProvider)this).userName;
				return userName != null && userName.Length >= MIN_NAME_LENGTH;
			}
		}

		#region INameProvider

		void INameProvider.RequestName(bool isRequired, string oldName)
		{
			// This opens a new window and does not reuse the current instance; Info marks it
			// urgent and single.
			Singleton<WinManager>.instance.ShowWindow(new Info(isRequired, oldName));
		}

		void INameProvider.ShowBadNameError()
		{
			// The input is cleared before the error shows, so the player starts again from empty.
			userNameInput.value = string.Empty;
			SwitchSumbitAndErrorVisibility(true);
		}

		void INameProvider.Hide()
		{
			TryClose();
		}

		string INameProvider.userName { get { return userNameInput.value.Trim(); } }
		#endregion

		protected override void onShow(BaseWindowInfo baseInfo)
		{
			base.onShow(baseInfo);
			Info info = baseInfo as Info;
			// baseInfo is expected to be this window's Info, the type RequestName sends.
			userNameInput.value = info.oldName;
			SwitchSumbitAndErrorVisibility(false);

			SetRequiredMode(info.isRequired);
		}

		private void OnClickSubmit()
		{
			SubmitHandler();
		}
        
		private void OnClickCancel()
		{
			ActionExtension.Fire(OnCancelled);
		}
		
		private void SubmitHandler()
		{
			ActionExtension.Fire(OnNameReceived);
		}

		private void InputChangeHandler()
		{
			// Any edit hides the error again and brings the submit button back.
			SwitchSumbitAndErrorVisibility(false);
		}
		
		private void SwitchSumbitAndErrorVisibility(bool showError)
		{
			badNameError.SetActive(showError);
			warningLabel.SetActive(!showError);
			
			// The button is toggled, and the grid repositioned, only when its state must change.
			// For example, showing an error while submit is active hides it and lays the grid out
			// again.
			if (submitButton.gameObject.activeSelf == showError)
			{
				submitButton.gameObject.SetActive(!showError);
				buttonsGrid.Reposition();
			}
		}

		private void SetRequiredMode(bool isRequired)
		{
			cancelButton.gameObject.SetActive(!isRequired);
			// The grid is repositioned so the remaining buttons close the gap left by a hidden
			// cancel button.
			buttonsGrid.Reposition();
		}

		private class Info : BaseWindowInfo
		{
			public readonly string oldName;

			public Info(bool required, string oldName)
			{
				isRequired = required;
				this.oldName = oldName;
			}

			public bool isRequired { get; private set; }

			public override WindowType windowType
			{
				get { return PokerWindowType.Get(EWindowType.EnterName); }
			}

			public override bool isUrgent
			{
				get { return true; }
			}

			protected override bool isSingle
			{
				get { return true; }
			}
		}
	}
}
