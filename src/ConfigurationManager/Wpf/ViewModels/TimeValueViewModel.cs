namespace LORRIVEX.Utils.ConfigurationManager.Wpf.ViewModels
{
  /// <summary>
  /// A time of day, kept as DateTime.MinValue plus the time.
  /// </summary>
  public class TimeValueViewModel : ValueViewModel<System.DateTime>
  {
    public TimeValueViewModel(string name, string description)
      : base(name, description)
    {
    }
  }
}
