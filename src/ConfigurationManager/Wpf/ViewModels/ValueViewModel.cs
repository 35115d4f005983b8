using System.Collections.Generic;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf.ViewModels
{
  /// <summary>
  /// A configuration value of type T.
  /// </summary>
  public abstract class ValueViewModel<T> : ValueViewModelBase
  {
    #region Methods

    protected ValueViewModel(string name, string description)
      : base(name, description)
    {
    }

    /// <summary>
    /// Decides whether a new value is taken. Every value is taken unless a derived class limits it.
    /// </summary>
    protected virtual bool Accepts(T value)
    {
      return true;
    }

    #endregion

    #region Properties

    public T Value
    {
      get { return _value; }
      set
      {
        if (!EqualityComparer<T>.Default.Equals(_value, value) && this.Accepts(value))
        {
          _value = value;
          this.OnValueChanged();
        }
      }
    }

    #endregion

    #region Fields

    private T _value;

    #endregion
  }
}
