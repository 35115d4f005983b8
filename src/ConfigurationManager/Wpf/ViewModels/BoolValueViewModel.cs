/*
 * A boolean setting; it only passes the name and description to ValueViewModel<bool>.
 */
namespace LORRIVEX.Utils.ConfigurationManager.Wpf.ViewModels
{
  /// <summary>
  /// A yes/no value.
  /// </summary>
  public class BoolValueViewModel : ValueViewModel<bool>
  {
    public BoolValueViewModel(string name, string description)
      : base(name, description)
    {
    }
  }
}
