using System;
using System.ComponentModel;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf.ViewModels
{
  /// <summary>
  /// A named configuration value shown in one row of the PropertyControl.
  /// </summary>
  public abstract class ValueViewModelBase : INotifyPropertyChanged
  {
    #region Events

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raised whenever the value changes.
    /// </summary>
    public event EventHandler ValueChanged;

    #endregion

    #region Methods

    protected ValueViewModelBase(string name, string description)
    {
      this.Name = name;
      this.Description = description;
    }

    protected void OnValueChanged()
    {
      this.OnPropertyChanged("Value");
      if (this.ValueChanged != null)
        this.ValueChanged(this, EventArgs.Empty);
    }

    private void OnPropertyChanged(string name)
    {
      if (this.PropertyChanged != null)
        this.PropertyChanged(this, new PropertyChangedEventArgs(name));
    }

    #endregion

    #region Properties

    public string Name { get; private set; }

    public string Description { get; private set; }

    /// <summary>
    /// The row's selector rectangle is bound to this property and highlights the selected row.
    /// </summary>
    public bool IsSelected
    {
      get { return _isSelected; }
      set
      {
        if (_isSelected != value)
        {
          _isSelected = value;
          this.OnPropertyChanged("IsSelected");
        }
      }
    }

    #endregion

    #region Fields

    private bool _isSelected = false;

    #endregion
  }
}
