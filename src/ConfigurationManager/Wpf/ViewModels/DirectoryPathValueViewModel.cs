namespace LORRIVEX.Utils.ConfigurationManager.Wpf.ViewModels
{
  /// <summary>
  /// The path of a directory.
  /// </summary>
  public class DirectoryPathValueViewModel : ValueViewModel<string>
  {
    public DirectoryPathValueViewModel(string name, string description)
      : base(name, description)
    {
    }
  }
}
