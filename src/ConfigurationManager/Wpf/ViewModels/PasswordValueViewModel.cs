namespace LORRIVEX.Utils.ConfigurationManager.Wpf.ViewModels
{
  /// <summary>
  /// A password, changed through the ChangePasswordDialog.
  /// </summary>
  public class PasswordValueViewModel : ValueViewModel<string>
  {
    public PasswordValueViewModel(string name, string description)
      : base(name, description)
    {
    }
  }
}
