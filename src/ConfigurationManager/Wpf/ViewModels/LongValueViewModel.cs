namespace LORRIVEX.Utils.ConfigurationManager.Wpf.ViewModels
{
  /// <summary>
  /// A whole number. A null limit leaves that side open. The LongEditor keeps the value within the
  /// limits.
  /// </summary>
  public class LongValueViewModel : ValueViewModel<long>
  {
    #region Methods

    public LongValueViewModel(string name, string description, long? minValue, long? maxValue)
      : base(name, description)
    {
      this.MinValue = minValue;
      this.MaxValue = maxValue;
    }

    #endregion

    #region Properties

    public long? MinValue { get; private set; }

    public long? MaxValue { get; private set; }

    #endregion
  }
}
