using System.Windows.Controls;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf.Editors
{
  /// <summary>
  /// Chooses the Value of the ListValueViewModel in its DataContext among its Values.
  /// </summary>
  public class ListValueEditor : ComboBox
  {
    public ListValueEditor()
    {
      // The items are bound first so the selection finds its item.
      this.SetBinding(ItemsSourceProperty, "Values");
      this.SetBinding(SelectedItemProperty, "Value");
    }
  }
}
