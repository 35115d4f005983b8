/*
 * Shows the system warning icon by turning its Win32 icon handle into a WPF bitmap source once,
 * when the control is constructed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf.Controls
{
  /// <summary>
  /// The system warning icon.
  /// </summary>
  public class WarningIcon : Image
  {
    public WarningIcon()
    {
      this.Source = Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Warning.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
    }
  }
}
