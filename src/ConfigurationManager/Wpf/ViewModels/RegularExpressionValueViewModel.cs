/*
 * Holds a regular expression pattern as plain text; the view model itself takes any string, and
 * RegexEditor only sets patterns that build a Regex.
 */
namespace LORRIVEX.Utils.ConfigurationManager.Wpf.ViewModels
{
  /// <summary>
  /// A regular expression pattern.
  /// </summary>
  public class RegularExpressionValueViewModel : ValueViewModel<string>
  {
    /// <summary>
    /// Value starts as null until it is first set.
    /// </summary>
    public RegularExpressionValueViewModel(string name, string description)
      : base(name, description)
    {
    }
  }
}
