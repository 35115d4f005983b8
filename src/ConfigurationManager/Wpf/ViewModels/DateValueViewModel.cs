using System;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf.ViewModels
{
  /// <summary>
  /// A date within limits. The PropertyControl tests for this type before DateTimeValueViewModel,
  /// so it gets a date-only editor.
  /// </summary>
  public class DateValueViewModel : DateTimeValueViewModel
  {
    public DateValueViewModel(string name, string description, DateTime minValue, DateTime maxValue)
      : base(name, description, minValue, maxValue)
    {
    }
  }
}
