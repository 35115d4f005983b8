namespace LORRIVEX.Utils.ConfigurationManager.Wpf.Editors
{
  /// <summary>
  /// Edits a whole number within limits.
  /// </summary>
  public class LongEditor : RangeEditor<long>
  {
    protected override bool TryParse(string text, out long value)
    {
      return long.TryParse(text, out value);
    }
  }
}
