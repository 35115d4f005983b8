using System.Windows;
using System.Windows.Controls;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf.Editors
{
  /// <summary>
  /// A check box bound to the Value of the BoolValueViewModel in its DataContext.
  /// </summary>
  public class BoolEditor : CheckBox
  {
    public BoolEditor()
    {
      this.Margin = new Thickness(3);
      this.VerticalAlignment = VerticalAlignment.Center;
      this.SetBinding(IsCheckedProperty, "Value");
    }
  }
}
