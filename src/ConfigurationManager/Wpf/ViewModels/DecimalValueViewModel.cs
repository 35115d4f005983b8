namespace LORRIVEX.Utils.ConfigurationManager.Wpf.ViewModels
{
  /// <summary>
  /// A decimal number. The DecimalEditor keeps the value within the limits.
  /// </summary>
  public class DecimalValueViewModel : ValueViewModel<decimal>
  {
    #region Methods

    public DecimalValueViewModel(string name, string description, decimal minValue, decimal maxValue)
      : base(name, description)
    {
      this.MinValue = minValue;
      this.MaxValue = maxValue;
    }

    #endregion

    #region Properties

    public decimal MinValue { get; private set; }

    public decimal MaxValue { get; private set; }

    #endregion
  }
}
