using LORRIVEX.Utils.ConfigurationManager.Wpf.ViewModels;
using System;
using System.Text.RegularExpressions;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf.Editors
{
  /// <summary>
  /// Edits the pattern of the RegularExpressionValueViewModel in its DataContext. A pattern that is
  /// not a valid regular expression is not taken.
  /// </summary>
  public class RegexEditor : TextEditorBase
  {
    protected override void Take(string text)
    {
      try
      {
        new Regex(text);
      }
      catch (ArgumentException)
      {
        return;
      }
      ((RegularExpressionValueViewModel)this.DataContext).Value = text;
    }

    protected override string FormatValue()
    {
      return ((RegularExpressionValueViewModel)this.DataContext).Value;
    }
  }
}
