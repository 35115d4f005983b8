using LORRIVEX.Utils.ConfigurationManager.Wpf.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf.Editors
{
  /// <summary>
  /// A button that changes the password of the PasswordValueViewModel in its DataContext through the
  /// ChangePasswordDialog, which asks for the current password first.
  /// </summary>
  public class PasswordEditor : Button
  {
    public PasswordEditor()
    {
      this.Content = "Change password...";
      this.HorizontalAlignment = HorizontalAlignment.Left;
    }

    protected override void OnClick()
    {
      base.OnClick();
      PasswordValueViewModel viewModel = (PasswordValueViewModel)this.DataContext;
      ChangePasswordDialog dialog = new ChangePasswordDialog(viewModel.Value, true);
      dialog.Owner = Window.GetWindow(this);
      if (dialog.ShowDialog() == true)
        viewModel.Value = dialog.Password;
    }
  }
}
