/*
 * Pairs a string Value with its list of choices; Values holds the caller's list itself, so later
 * changes to that list show here.
 */
using System.Collections.Generic;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf.ViewModels
{
  /// <summary>
  /// A value chosen among Values.
  /// </summary>
  public class ListValueViewModel : ValueViewModel<string>
  {
    #region Methods

    public ListValueViewModel(string name, string description, IList<string> values)
      : base(name, description)
    {
      this.Values = values;
    }

    #endregion

    #region Properties

    public IList<string> Values { get; private set; }

    #endregion
  }
}
