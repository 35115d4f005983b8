using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf.Editors
{
  /// <summary>
  /// A text box bound to the Value of the view model in its DataContext, with a button that lets the
  /// user browse for the path. As a UserControl it is no tab stop of its own.
  /// </summary>
  public abstract class PathEditorBase : UserControl
  {
    #region Methods

    protected PathEditorBase()
    {
      Button button = new Button() { Content = "...", Padding = new Thickness(5, 0, 5, 0) };
      button.Click += this.Button_Click;
      DockPanel.SetDock(button, Dock.Right);

      _textBox.BorderThickness = new Thickness(0);
      _textBox.Background = Brushes.Transparent;
      _textBox.SetBinding(TextBox.TextProperty, new Binding("Value") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });

      DockPanel panel = new DockPanel();
      panel.Children.Add(button);
      panel.Children.Add(_textBox);
      this.Content = panel;
    }

    /// <summary>
    /// Opens the dialog at the given path and returns the chosen path, or null when cancelled.
    /// </summary>
    protected abstract string Browse(string path);

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      string path = this.Browse(_textBox.Text);
      if (path != null)
        _textBox.Text = path;
    }

    #endregion

    #region Fields

    private readonly TextBox _textBox = new TextBox();

    #endregion
  }
}
