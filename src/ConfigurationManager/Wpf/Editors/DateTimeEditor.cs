using System;
using System.Windows;
using System.Windows.Data;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf.Editors
{
  /// <summary>
  /// Edits the date, the time or both of a DateTime, as chosen by MaskType, in the current
  /// culture's formats.
  /// </summary>
  public class DateTimeEditor : TextEditorBase
  {
    #region Dependency properties

    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(DateTime), typeof(DateTimeEditor), new PropertyMetadata(DateTime.MinValue, OnValueChanged));

    #endregion

    #region Properties

    public DateTime Value
    {
      get { return (DateTime)this.GetValue(ValueProperty); }
      set { this.SetValue(ValueProperty, value); }
    }

    public MaskType MaskType { get; set; }

    #endregion

    #region Methods

    protected override void Take(string text)
    {
      DateTime value;
      if (DateTime.TryParse(text, out value))
      {
        if (this.MaskType == MaskType.Date)
          value = value.Date;
        else if (this.MaskType == MaskType.Time)
          value = this.Value.Date + value.TimeOfDay;
        this.Value = value;

        // The view model does not take a value outside its limits; the editor then goes back to the
        // view model's value.
        BindingExpression binding = this.GetBindingExpression(ValueProperty);
        if (binding != null)
          binding.UpdateTarget();
      }
    }

    protected override string FormatValue()
    {
      if (this.MaskType == MaskType.Date)
        return this.Value.ToString("d");
      if (this.MaskType == MaskType.Time)
        return this.Value.ToString("t");
      return this.Value.ToString("G");
    }

    #endregion
  }
}
