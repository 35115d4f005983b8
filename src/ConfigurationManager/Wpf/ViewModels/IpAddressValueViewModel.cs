namespace LORRIVEX.Utils.ConfigurationManager.Wpf.ViewModels
{
  /// <summary>
  /// An IP address, kept as its text.
  /// </summary>
  public class IpAddressValueViewModel : ValueViewModel<string>
  {
    public IpAddressValueViewModel(string name, string description)
      : base(name, description)
    {
    }
  }
}
