/*
 * Runs a modal password-change dialog. The caller supplies the stored password and whether an
 * empty new password is allowed. The OK handler checks the typed old password, then the new entry
 * against its repeat. On success it closes with DialogResult true so the caller can read Password;
 * Cancel and Escape close with false.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf
{
	/// <summary>
	/// Interaction logic for ChangePasswordDialog.xaml
	/// </summary>
	public partial class ChangePasswordDialog
	{
		/// <summary>
		/// Returns the new-password box contents, which is only meaningful after the dialog closed
		/// with true.
		/// </summary>
		public string Password
		{
			get { return uiNewPassword.Password; }
		}

		// Data
		private string _oldPassword;
		private bool _allowEmptyPassword;


		//----------------------------------------------------------------------
		// Window
		//----------------------------------------------------------------------
		public ChangePasswordDialog (
			   string oldPassword,
			   bool allowEmptyPassword)
		{
			InitializeComponent();

			_oldPassword = oldPassword;
			_allowEmptyPassword = allowEmptyPassword;
		}


		//----------------------------------------------------------------------
		// OK
		//----------------------------------------------------------------------
		private void OkButton_Click (
			   object sender,
			   RoutedEventArgs e)
		{
			bool validOldPassword = false;
			bool validNewPassword = false;

			// A null or empty stored password skips the old-password check.
			if (!String.IsNullOrEmpty(_oldPassword))
			{
				if (_oldPassword == uiOldPassword.Password)
				{
					validOldPassword = true;
				}
				else
				{
					MessageBox.Show("Old password is incorrect.");
				}
			}
			else
			{
				validOldPassword = true;
			}

			if (validOldPassword)
			{
				// An empty password is accepted only when both boxes are empty; an empty new box
				// with a filled repeat box gets the "cannot be empty" message.
				if (_allowEmptyPassword &&
					String.IsNullOrEmpty(uiNewPassword.Password) &&
					String.IsNullOrEmpty(uiRepeatNewPassword.Password))
				{
					validNewPassword = true;
				}
				else if (String.IsNullOrWhiteSpace(uiNewPassword.Password))
				{
					MessageBox.Show("Password cannot be empty.");
				}
				else if (String.CompareOrdinal(uiNewPassword.Password, uiRepeatNewPassword.Password) == 0)
				{
					validNewPassword = true;
				}
				else
				{
					MessageBox.Show("Passwords do not match.");
				}
			}

			// Leaving DialogResult unset keeps the window open so the user can correct the input.
			if (validNewPassword)
			{
				DialogResult = true;
			}
		}

		private void CancelButton_Click (
			   object sender,
			   RoutedEventArgs e)
		{
			DialogResult = false;
		}

      private void Window_KeyDown(object sender, KeyEventArgs e)
      {
         if (e.Key == Key.Escape)
         {
            DialogResult = false;
         }
      }
   }
}
