/*
 * A WPF colour setting; it only passes the name and description to its generic base.
 */
namespace LORRIVEX.Utils.ConfigurationManager.Wpf.ViewModels
{
  /// <summary>
  /// A colour.
  /// </summary>
  public class ColorValueViewModel : ValueViewModel<System.Windows.Media.Color>
  {
    public ColorValueViewModel(string name, string description)
      : base(name, description)
    {
    }
  }
}
