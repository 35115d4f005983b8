using System;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf.ViewModels
{
  /// <summary>
  /// A date and time. A value outside the limits is not taken.
  /// </summary>
  public class DateTimeValueViewModel : ValueViewModel<DateTime>
  {
    #region Methods

    public DateTimeValueViewModel(string name, string description, DateTime minValue, DateTime maxValue)
      : base(name, description)
    {
      _minValue = minValue;
      _maxValue = maxValue;
    }

    protected override bool Accepts(DateTime value)
    {
      return value >= _minValue && value <= _maxValue;
    }

    #endregion

    #region Fields

    private DateTime _minValue;

    private DateTime _maxValue;

    #endregion
  }
}
