/*
 * A button whose background and caption show the colour of the ColorValueViewModel in its
 * DataContext, refreshed when the DataContext changes and after a colour is chosen. A click opens
 * a WinForms colour dialog that starts at the current colour. The A, R, G and B channels are
 * copied one by one between the WinForms and WPF colour types.
 */
using LORRIVEX.Utils.ConfigurationManager.Wpf.ViewModels;
using System.Windows.Controls;
using System.Windows.Media;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf.Editors
{
  /// <summary>
  /// A button showing the colour of the ColorValueViewModel in its DataContext; a click chooses
  /// another colour in the colour dialog.
  /// </summary>
  public class ColorEditor : Button
  {
    #region Methods

    public ColorEditor()
    {
      this.DataContextChanged += delegate { this.ShowColor(); };
    }

    protected override void OnClick()
    {
      base.OnClick();
      ColorValueViewModel viewModel = (ColorValueViewModel)this.DataContext;
      using (System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog())
      {
        dialog.Color = System.Drawing.Color.FromArgb(viewModel.Value.A, viewModel.Value.R, viewModel.Value.G, viewModel.Value.B);
        if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
          viewModel.Value = Color.FromArgb(dialog.Color.A, dialog.Color.R, dialog.Color.G, dialog.Color.B);
          this.ShowColor();
        }
      }
    }

    private void ShowColor()
    {
      Color color = ((ColorValueViewModel)this.DataContext).Value;
      this.Background = new SolidColorBrush(color);
      // The caption lists only red, green and blue, so pure red reads "255, 0, 0".
      this.Content = color.R + ", " + color.G + ", " + color.B;
    }

    #endregion
  }
}
