using LORRIVEX.Utils.ConfigurationManager.Wpf.ViewModels;
using System.Text.RegularExpressions;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf.Editors
{
  /// <summary>
  /// Edits the text of the StringValueViewModel in its DataContext. Text longer than the view
  /// model's MaxLength or not matching its Pattern is not taken.
  /// </summary>
  public class StringEditor : TextEditorBase
  {
    protected override void Take(string text)
    {
      StringValueViewModel viewModel = (StringValueViewModel)this.DataContext;
      if ((viewModel.MaxLength == null || text.Length <= viewModel.MaxLength) && Regex.IsMatch(text, viewModel.Pattern))
        viewModel.Value = text;
    }

    protected override string FormatValue()
    {
      return ((StringValueViewModel)this.DataContext).Value;
    }
  }
}
