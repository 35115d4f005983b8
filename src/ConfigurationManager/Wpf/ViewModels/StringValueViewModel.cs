namespace LORRIVEX.Utils.ConfigurationManager.Wpf.ViewModels
{
  /// <summary>
  /// A text. The StringEditor takes only text of at most MaxLength characters (no limit when null)
  /// that matches Pattern.
  /// </summary>
  public class StringValueViewModel : ValueViewModel<string>
  {
    #region Methods

    public StringValueViewModel(string name, string description, int? maxLength, string pattern)
      : base(name, description)
    {
      this.MaxLength = maxLength;
      this.Pattern = pattern;
    }

    #endregion

    #region Properties

    public int? MaxLength { get; private set; }

    public string Pattern { get; private set; }

    #endregion
  }
}
