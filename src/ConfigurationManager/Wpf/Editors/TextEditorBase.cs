using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf.Editors
{
  /// <summary>
  /// A text box that takes the typed text into its value only when the text is valid, and shows the
  /// value again when it loses the focus, so text that was not taken is undone.
  /// </summary>
  public abstract class TextEditorBase : TextBox
  {
    #region Methods

    protected TextEditorBase()
    {
      this.BorderThickness = new Thickness(0);
      this.Background = Brushes.Transparent;
      this.TextChanged += delegate
      {
        if (!_busy)
        {
          _busy = true;
          this.Take(this.Text);
          _busy = false;
        }
      };
      this.LostKeyboardFocus += delegate { this.ShowValue(); };
      this.DataContextChanged += delegate { this.ShowValue(); };
    }

    /// <summary>
    /// Sets the value from the text when the text is valid, and otherwise leaves it.
    /// </summary>
    protected abstract void Take(string text);

    protected abstract string FormatValue();

    protected static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      ((TextEditorBase)d).ShowValue();
    }

    private void ShowValue()
    {
      // While typed text is being taken, the text stays as the user typed it.
      if (!_busy)
      {
        _busy = true;
        this.Text = this.FormatValue();
        _busy = false;
      }
    }

    #endregion

    #region Fields

    private bool _busy = false;

    #endregion
  }
}
