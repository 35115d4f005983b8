namespace LORRIVEX.Utils.ConfigurationManager.Wpf.ViewModels
{
  /// <summary>
  /// The path of a file.
  /// </summary>
  public class FilePathValueViewModel : ValueViewModel<string>
  {
    public FilePathValueViewModel(string name, string description)
      : base(name, description)
    {
    }
  }
}
