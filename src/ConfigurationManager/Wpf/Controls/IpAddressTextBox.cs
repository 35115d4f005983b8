using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf.Controls
{
  /// <summary>
  /// A text box for an IP address, into which only digits and dots can be typed.
  /// </summary>
  public class IpAddressTextBox : TextBox
  {
    protected override void OnPreviewTextInput(TextCompositionEventArgs e)
    {
      e.Handled = e.Text.Any(c => !char.IsDigit(c) && c != '.');
      base.OnPreviewTextInput(e);
    }
  }
}
