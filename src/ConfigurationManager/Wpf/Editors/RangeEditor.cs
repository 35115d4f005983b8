/*
 * Base for number editors: a subclass supplies TryParse, and Take writes Value only when the
 * parsed number lies within MinValue and MaxValue, both bounds inclusive. A change of Value calls
 * OnValueChanged from TextEditorBase, which shows the formatted value again.
 */
using System.Collections.Generic;
using System.Windows;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf.Editors
{
  /// <summary>
  /// A number editor. A number outside MinValue and MaxValue is not taken; a null limit leaves that
  /// side open.
  /// </summary>
  public abstract class RangeEditor<T> : TextEditorBase where T : struct
  {
    #region Dependency properties

    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(T), typeof(RangeEditor<T>), new PropertyMetadata(default(T), OnValueChanged));

    /// <summary>
    /// No default metadata is given, so both limits start as null, and a null limit leaves that
    /// side open.
    /// </summary>
    public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue", typeof(T?), typeof(RangeEditor<T>));

    public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(T?), typeof(RangeEditor<T>));

    #endregion

    #region Properties

    public T Value
    {
      get { return (T)this.GetValue(ValueProperty); }
      set { this.SetValue(ValueProperty, value); }
    }

    public T? MinValue
    {
      get { return (T?)this.GetValue(MinValueProperty); }
      set { this.SetValue(MinValueProperty, value); }
    }

    public T? MaxValue
    {
      get { return (T?)this.GetValue(MaxValueProperty); }
      set { this.SetValue(MaxValueProperty, value); }
    }

    #endregion

    #region Methods

    protected abstract bool TryParse(string text, out T value);

    protected override void Take(string text)
    {
      T value;
      // With MinValue 0 and MaxValue 10, "12" parses but fails the upper bound and "abc" fails to
      // parse, so Value keeps its old number in both cases; "10" equals the bound and is taken.
      if (this.TryParse(text, out value) &&
          (this.MinValue == null || Comparer<T>.Default.Compare(value, this.MinValue.Value) >= 0) &&
          (this.MaxValue == null || Comparer<T>.Default.Compare(value, this.MaxValue.Value) <= 0))
        this.Value = value;
    }

    protected override string FormatValue()
    {
      // The default ToString of long or decimal uses the current culture.
      return this.Value.ToString();
    }

    #endregion
  }
}
