using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf.Converters
{
  /// <summary>
  /// Turns a row's IsSelected into the fill of its selector rectangle.
  /// </summary>
  public class SelectionToBrushConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Unselected rows get a transparent fill rather than none, so the mouse hit test still finds
      // their rectangle.
      return (bool)value ? Brushes.LightSteelBlue : Brushes.Transparent;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
