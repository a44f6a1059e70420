/*
 * Shows the phone's alert and runs the stored action when the plugin reports that alert's button.
 * Only the latest alert's button and action are kept.
 */
using System;
using Prime31;

namespace Brimedor
{
	/// <summary>
	/// The phone's own alerts; a tap on the alert's button runs its action.
	/// </summary>
	public class SystemDialogService : ServiceSingleton<SystemDialogService>
	{
		public const string OkButton = "OK";

		private string button;
		private Action onButton;

		protected override void InitializeService()
		{
			// Subscribes from InitializeService, which Start runs, so a click reported before
			// Start has run reaches no handler.
			EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
		}

		public void ShowAlert(string title, string button, Action onButton, string otherButton)
		{
			this.button = button;
			this.onButton = onButton;
			EtceteraAndroid.showAlert(title, string.Empty, button, otherButton);
		}

		public void ShowAlertDismiss(string title, string button, Action onButton)
		{
			ShowAlert(title, button, onButton, string.Empty);
		}

		private void OnAlertButtonClicked(string clicked)
		{
			// Compares the button label; the other button, or a label from an earlier alert, does
			// nothing.
			if (clicked == button && onButton != null)
			{
				onButton();
			}
		}
	}
}
