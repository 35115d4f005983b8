namespace LORRIVEX.Utils.ConfigurationManager.Wpf.Editors
{
  /// <summary>
  /// Edits a decimal number within limits.
  /// </summary>
  public class DecimalEditor : RangeEditor<decimal>
  {
    protected override bool TryParse(string text, out decimal value)
    {
      return decimal.TryParse(text, out value);
    }
  }
}
