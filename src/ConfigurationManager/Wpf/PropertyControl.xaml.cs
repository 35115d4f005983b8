/*
 * Shows a list of configuration items as editable rows in a WPF grid and writes the edited values
 * back into those items. LoadConfiguration picks a view model for each item by its data type, with
 * limits taken from the item's MinValue and MaxValue, and stores each item and view model pair in
 * _items; InitializeGrid then builds one row per pair, and CreateEditor supplies that row's
 * editor. SaveConfiguration turns each view model's value back into the item's Value string. The
 * mouse and keyboard focus handlers find the row under the pointer or the focused control and make
 * its view model the only selected one. Edits raise ValueChanged and set IsModified.
 */
using LORRIVEX.Utils.ConfigManager2;
using LORRIVEX.Utils.ConfigurationManager.Wpf.Controls;
using LORRIVEX.Utils.ConfigurationManager.Wpf.Converters;
using LORRIVEX.Utils.ConfigurationManager.Wpf.Editors;
using LORRIVEX.Utils.ConfigurationManager.Wpf.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf
{
  /// <summary>
  /// Interaction logic for PropertyControl.xaml
  /// </summary>
  public partial class PropertyControl : UserControl
  {
    #region events

    /// <summary>
    /// Raised through OnPropertyChanged; in this code that happens only when SelectedViewModel is
    /// assigned.
    /// </summary>
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region Methods

    public PropertyControl()
    {
      // Loads the markup. The named elements grid and uiDescription used throughout this class
      // come from it, so this must run before any other member touches them.
      InitializeComponent();
    }

    /// <summary>
    /// The setter also shows the view model's description in uiDescription, or empty text for null.
    /// It does not change any IsSelected flag; the mouse and focus handlers set those before
    /// assigning this property.
    /// </summary>
    public ValueViewModelBase SelectedViewModel
    {
      get { return _selectedViewModel; }
      set
      {
        _selectedViewModel = value;
        this.uiDescription.Text = _selectedViewModel != null ? _selectedViewModel.Description : "";

        this.OnPropertyChanged("SelectedViewModel");
      }
    }

    /// <summary>
    /// Replaces whatever is shown with the given items. Each item gets a view model, a ValueChanged
    /// subscription and an entry in _items, and the grid is rebuilt only once the whole loop has
    /// finished.
    /// </summary>
    public void LoadConfiguration(IEnumerable<ConfigurationItemInfo> configurationItems)
    {
      // Clearing first saves the current edits back into the previously loaded items before they
      // are dropped. The newly loaded items are not modified yet.
      this.ClearConfiguration();
      this.IsModified = false;

      foreach (ConfigurationItemInfo item in configurationItems)
      {
        ValueViewModelBase valuevm;
        // The view model class chosen here must match the cast in SaveConfiguration for the same
        // data type, and it also decides which editor CreateEditor builds.
        switch (item.DataType)
        {
          case DataTypes.BYTE:
          case DataTypes.WORD:
          case DataTypes.UINTEGER:
          case DataTypes.INTEGER:
            {
              long minValue;
              if (!long.TryParse(item.MinValue, out minValue))
                minValue = long.MinValue;
              long maxValue;
              if (!long.TryParse(item.MaxValue, out maxValue))
                maxValue = long.MaxValue;

              long minAllowed, maxAllowed;
              GetNumberMinMaxValues(item.DataType, out minAllowed, out maxAllowed);

              // Editor limits are the item's parsed MinValue/MaxValue, narrowed to the range of the
              // storage type and to the int range. A missing or unparsable limit falls back to
              // long.MinValue/long.MaxValue, which then becomes the type's limit, e.g. 0..255 for a
              // BYTE. For example, a MaxValue of "4294967295" becomes 2147483647.
              valuevm = new LongValueViewModel(item.DisplayName, item.Description, Math.Max(Math.Max(int.MinValue, minAllowed), minValue), Math.Min(Math.Min(int.MaxValue, maxAllowed), maxValue))
              {
                // Convert.ToInt64 accepts any boxed integer type, such as byte, ushort, uint or
                // int. The value is not clamped to the limits passed above.
                Value = Convert.ToInt64(item.GetObject())
              };
              break;
            }

          case DataTypes.DECIMAL:
            {
              decimal minValue;
              // Decimal limits are not narrowed by type. A missing or unparsable bound leaves the
              // full decimal range on that side.
              if (!Decimal.TryParse(item.MinValue, out minValue))
                minValue = Decimal.MinValue;
              decimal maxValue;
              if (!Decimal.TryParse(item.MaxValue, out maxValue))
                maxValue = Decimal.MaxValue;
              valuevm = new DecimalValueViewModel(item.DisplayName, item.Description, minValue, maxValue)
              {
                Value = (decimal)item.GetObject()
              };
            }
            break;

          case DataTypes.BOOLEAN:
            // Unboxing needs a boxed bool from GetObject.
            valuevm = new BoolValueViewModel(item.DisplayName, item.Description)
            {
              Value = (bool)item.GetObject()
            };
            break;

          case DataTypes.TEXT:
            {
              int maxValue;
              // MaxValue is parsed as an int and passed as the third argument. If it is missing or
              // unparsable, int.MaxValue is passed instead, and the ".*" pattern accepts any text.
              if (!Int32.TryParse(item.MaxValue, out maxValue))
                maxValue = Int32.MaxValue;

              valuevm = new StringValueViewModel(item.DisplayName, item.Description, maxValue, ".*")
              {
                Value = (string)item.GetObject()
              };
              break;
            }

          case DataTypes.HEXTEXT:
            {
              // Passes null instead of a number as the third argument. The pattern accepts hex
              // digits in either case, including the empty string.
              valuevm = new StringValueViewModel(item.DisplayName, item.Description, null, "^[0-9a-fA-F]*$")
              {
                Value = (string)item.GetObject()
              };
              break;
            }

          case DataTypes.NUMBER_STR:
            {
              // The pattern accepts only the decimal digits 0 to 9, or an empty string.
              valuevm = new StringValueViewModel(item.DisplayName, item.Description, null, "^[0-9]*$")
              {
                Value = (string)item.GetObject()
              };
              break;
            }

          case DataTypes.IPADDRESS:
            // Takes the item's raw Value string rather than the object from GetObject.
            valuevm = new IpAddressValueViewModel(item.DisplayName, item.Description)
            {
              Value = item.Value
            };
            break;

          case DataTypes.DATE:
            {
              DateTime minValue;
              // A null or unparsable bound means no limit on that side.
              if (!DateTime.TryParse(item.MinValue, out minValue) || item.MinValue == null)
                minValue = DateTime.MinValue;
              DateTime maxValue;
              if (!DateTime.TryParse(item.MaxValue, out maxValue) || item.MaxValue == null)
                maxValue = DateTime.MaxValue;

              DateTime newDate = (DateTime)item.GetObject();
              // The stored date is clamped into the limits before it reaches the editor. For
              // example, a value one day before MinValue starts out at MinValue, and
              // SaveConfiguration will later write that clamped value back even if nobody edits
              // it.
              if (newDate < minValue)
                newDate = minValue;
              if (newDate > maxValue)
                newDate = maxValue;

              valuevm = new DateValueViewModel(item.DisplayName, item.Description, minValue, maxValue)
              {
                Value = newDate
              };
              break;
            }

          case DataTypes.TIME:
            {
              valuevm = new TimeValueViewModel(item.DisplayName, item.Description)
              {
                Value = DateTime.MinValue + (TimeSpan)item.GetObject()
              };
              break;
            }

          case DataTypes.DATETIME:
            {
              DateTime minValue;
              // Same bound parsing and clamping as DATE, but the value keeps its time of day.
              if (!DateTime.TryParse(item.MinValue, out minValue) || item.MinValue == null)
                minValue = DateTime.MinValue;
              DateTime maxValue;
              if (!DateTime.TryParse(item.MaxValue, out maxValue) || item.MaxValue == null)
                maxValue = DateTime.MaxValue;

              DateTime newDate = (DateTime)item.GetObject();
              if (newDate < minValue)
                newDate = minValue;
              if (newDate > maxValue)
                newDate = maxValue;

              valuevm = new DateTimeValueViewModel(item.DisplayName, item.Description, minValue, maxValue)
              {
                Value = newDate
              };
              break;
            }

          case DataTypes.DAYS_SINCE:
            {
              // The stored date becomes a count of whole days after the fixed reference date in
              // the code. The cast to long truncates, so 36 hours after the reference gives 1, and
              // a date before the reference gives a negative count. The count is not clamped to
              // the minimum of 0.
              DateTime date = (DateTime)item.GetObject();
              TimeSpan deltaTime = date - new DateTime(2001, 1, 1);
              long days = (long)deltaTime.TotalDays;

              valuevm = new LongValueViewModel(item.DisplayName, item.Description, 0, null)
              {
                Value = days
              };

              break;
            }
          case DataTypes.SECS_SINCE:
            {
              // Same as DAYS_SINCE but counted in seconds, so 90.7 seconds after the reference
              // gives 90.
              DateTime date = (DateTime)item.GetObject();
              TimeSpan deltaTime = date - new DateTime(2001, 1, 1);
              long seconds = (long)deltaTime.TotalSeconds;

              valuevm = new LongValueViewModel(item.DisplayName, item.Description, 0, null)
              {
                Value = seconds
              };

              break;
            }

          case DataTypes.VALUE_LIST:
            // The choices offered come from item.Values, and the selected one starts at
            // item.Value.
            valuevm = new ListValueViewModel(item.DisplayName, item.Description, item.Values)
            {
              Value = item.Value
            };
            break;

          case DataTypes.PASSWORD:
            valuevm = new PasswordValueViewModel(item.DisplayName, item.Description)
            {
              Value = item.Value
            };
            break;

          case DataTypes.HEX_STR_PASSWORD:
            // Uses the same string view model as HEXTEXT, so CreateEditor gives it a StringEditor
            // rather than a password editor.
            valuevm = new StringValueViewModel(item.DisplayName, item.Description, null, "^[0-9a-fA-F]*$")
            {
              Value = item.Value
            };
            break;

          case DataTypes.FILEPATH:
            valuevm = new FilePathValueViewModel(item.DisplayName, item.Description)
            {
              Value = item.Value
            };
            break;

          case DataTypes.DIRPATH:
            valuevm = new DirectoryPathValueViewModel(item.DisplayName, item.Description)
            {
              Value = item.Value
            };
            break;

          case DataTypes.COLOR:
            // Unboxing needs a boxed System.Drawing.Color. Alpha, red, green and blue are copied
            // channel by channel into the WPF color.
            System.Drawing.Color color = (System.Drawing.Color)item.GetObject();
            System.Windows.Media.Color wpfColor = System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
            valuevm = new ColorValueViewModel(item.DisplayName, item.Description)
            {
              Value = wpfColor
            };
            break;
          case DataTypes.REGEXPRESSION:
            valuevm = new RegularExpressionValueViewModel(item.DisplayName, item.Description)
            {
              Value = item.Value
            };
            break;

          default:
            // Items already handled in this loop stay in _items with their handlers attached, but
            // the grid is not rebuilt because InitializeGrid is never reached.
            throw new NotImplementedException("Unknown data type");
        }

        // ClearConfiguration later removes this subscription with a newly created delegate. That
        // works because delegates with the same target and method compare equal.
        valuevm.ValueChanged += new System.EventHandler(this.ViewModel_ValueChanged);
        // Dictionary.Add throws ArgumentException if the same item object appears twice in the
        // input.
        this._items.Add(item, valuevm);
      }

      this.InitializeGrid();
    }

    /// <summary>
    /// Saves first, so the current editor values reach the items before they are dropped. It then
    /// clears the selection, which empties the description, detaches the handlers and empties both
    /// _items and the grid's children. IsModified and the grid's row definitions are left as they
    /// are; InitializeGrid clears the row definitions.
    /// </summary>
    public void ClearConfiguration()
    {
      this.SaveConfiguration();
      SelectedViewModel = null;

      foreach (KeyValuePair<ConfigurationItemInfo, ValueViewModelBase> pair in _items)
      {
        pair.Value.ValueChanged -= new System.EventHandler(this.ViewModel_ValueChanged);
      }
      _items.Clear();
      this.grid.Children.Clear();
    }

    /// <summary>
    /// Writes every item back, edited or not, as a string built from its view model's current
    /// value. With no items loaded it does nothing. Numbers, booleans and dates use ToString in the
    /// current culture; for example 42 becomes "42" and true becomes "True".
    /// </summary>
    public void SaveConfiguration()
    {
      foreach (KeyValuePair<ConfigurationItemInfo, ValueViewModelBase> pair in _items)
      {
        switch (pair.Key.DataType)
        {
          case DataTypes.BYTE:
          case DataTypes.WORD:
          case DataTypes.UINTEGER:
          case DataTypes.INTEGER:          
              // The `as` cast relies on LoadConfiguration having created a LongValueViewModel for
              // these types.
              pair.Key.Value = (pair.Value as LongValueViewModel).Value.ToString();
            break;

          case DataTypes.DECIMAL:
            pair.Key.Value = (pair.Value as DecimalValueViewModel).Value.ToString();
            break;

          case DataTypes.BOOLEAN:
            pair.Key.Value = (pair.Value as BoolValueViewModel).Value.ToString();
            break;

          case DataTypes.HEXTEXT:
          case DataTypes.TEXT:
          case DataTypes.NUMBER_STR:
          case DataTypes.HEX_STR_PASSWORD:
            pair.Key.Value = (pair.Value as StringValueViewModel).Value;
            break;

          case DataTypes.IPADDRESS:
            pair.Key.Value = (pair.Value as IpAddressValueViewModel).Value;
            break;

          case DataTypes.REGEXPRESSION:
            pair.Key.Value = (pair.Value as RegularExpressionValueViewModel).Value;
            break;

          case DataTypes.DATE:
            // Only the date is written, in the current culture's short date format.
            pair.Key.Value = (pair.Value as DateValueViewModel).Value.ToShortDateString();
            break;

          case DataTypes.TIME:
            // Only the time of day is written, in the current culture's short time format. The
            // DateTime.MinValue date part added during loading is therefore dropped.
            pair.Key.Value = (pair.Value as TimeValueViewModel).Value.ToShortTimeString();
            break;

          case DataTypes.DATETIME:
            // Both date and time are written, in the current culture's default DateTime format.
            pair.Key.Value = (pair.Value as DateTimeValueViewModel).Value.ToString();
            break;

          case DataTypes.DAYS_SINCE:
            // The day count itself is written, not a date.
            pair.Key.Value = (pair.Value as LongValueViewModel).Value.ToString();
            break;

          case DataTypes.SECS_SINCE:
            // The second count itself is written, not a date.
            pair.Key.Value = (pair.Value as LongValueViewModel).Value.ToString();
            break;

          case DataTypes.VALUE_LIST:
            pair.Key.Value = (pair.Value as ListValueViewModel).Value.ToString();
            break;

          case DataTypes.PASSWORD:
            pair.Key.Value = (pair.Value as PasswordValueViewModel).Value.ToString();
            break;

          case DataTypes.FILEPATH:
            pair.Key.Value = (pair.Value as FilePathValueViewModel).Value;
            break;

          case DataTypes.DIRPATH:
            pair.Key.Value = (pair.Value as DirectoryPathValueViewModel).Value;
            break;

          case DataTypes.COLOR:
            // Written as red, green and blue separated by ", ", so an orange of 255, 165, 0
            // becomes "255, 165, 0". Alpha is not written.
            pair.Key.Value = (pair.Value as ColorValueViewModel).Value.R + ", " + (pair.Value as ColorValueViewModel).Value.G + ", " + (pair.Value as ColorValueViewModel).Value.B;
            break;

          default:
            throw new NotImplementedException("Unknown data type");

        }
      }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Becomes true on any view model change and false in LoadConfiguration. SaveConfiguration and
    /// ClearConfiguration leave it unchanged.
    /// </summary>
    public bool IsModified { get; private set; }

    #endregion

    #region Events

    /// <summary>
    /// Raised after IsModified is set, with this control as sender. It does not say which item
    /// changed.
    /// </summary>
    public event EventHandler ValueChanged;

    #endregion Events

    #region Private methods

    /// <summary>
    /// Rebuilds all grid children and rows from _items. Each row's rectangle is added before that
    /// row's other elements, so it is drawn beneath them and spans all three columns as the row's
    /// background. The rectangle's Tag links the row back to its view model for the mouse and focus
    /// handlers.
    /// </summary>
    private void InitializeGrid()
    {
      // Add rows
      int rowIndex = 0;
      this.grid.Children.Clear();
      this.grid.RowDefinitions.Clear();

      foreach (KeyValuePair<ConfigurationItemInfo, ValueViewModelBase> pair in _items)
      {
        // Row for property
        this.grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(0, GridUnitType.Auto) });

        // Add rectangle
        Rectangle selector = new Rectangle();
        selector.StrokeThickness = 0;
        // The selector spans columns 0 to 2 of this row, so clicks anywhere in the row can reach
        // it in the hit test.
        selector.SetValue(Grid.RowProperty, rowIndex);
        selector.SetValue(Grid.ColumnProperty, 0);
        selector.SetValue(Grid.ColumnSpanProperty, 3);
        // The hit test and the focus handler read this Tag to learn which view model a row belongs
        // to.
        selector.Tag = pair.Value;
        this.grid.Children.Add(selector);

        // And bind it to IsSelected
        Binding binding = new Binding("IsSelected");
        binding.Mode = BindingMode.OneWay;
        binding.Source = pair.Value;
        binding.Converter = new SelectionToBrushConverter();
        // One-way, so the fill follows the view model's IsSelected through the converter and never
        // writes back to it.
        BindingOperations.SetBinding(selector, Rectangle.FillProperty, binding);

        // Border around first cell
        Border border1 = new Border();
        border1.BorderBrush = Brushes.Silver;
        border1.BorderThickness = new Thickness(0, 0, 0, 1);
        border1.SetValue(Grid.RowProperty, rowIndex);
        border1.SetValue(Grid.ColumnProperty, 0);
        this.grid.Children.Add(border1);

        // Add warning icon
        WarningIcon warning = new WarningIcon();
        warning.Width = 16;
        warning.Height = 16;
        warning.VerticalAlignment = VerticalAlignment.Center;
        warning.HorizontalAlignment = HorizontalAlignment.Center;
        warning.SetValue(Grid.RowProperty, rowIndex);
        // No column is set, so the icon sits in column 0, and it starts hidden.
        warning.Visibility = Visibility.Hidden;
        this.grid.Children.Add(warning);

        // Border around second cell
        Border border2 = new Border();
        border2.BorderBrush = Brushes.Silver;
        border2.BorderThickness = new Thickness(0, 0, 1, 1);
        border2.SetValue(Grid.RowProperty, rowIndex);
        border2.SetValue(Grid.ColumnProperty, 1);
        this.grid.Children.Add(border2);

        // Property name
        TextBlock propertyName = new TextBlock();
        propertyName.Text = pair.Value.Name;
        propertyName.VerticalAlignment = VerticalAlignment.Center;
        propertyName.Margin = new Thickness(3, 3, 10, 3);
        border2.Child = propertyName;

        // Border around third cell
        Border border3 = new Border();
        border3.BorderBrush = Brushes.Silver;
        border3.BorderThickness = new Thickness(0, 0, 0, 1);
        border3.SetValue(Grid.RowProperty, rowIndex);
        border3.SetValue(Grid.ColumnProperty, 2);
        this.grid.Children.Add(border3);

        // And the value editor control
        Control valueEditor = CreateEditor(pair.Value);
        valueEditor.DataContext = pair.Value;
        border3.Child = valueEditor;

        rowIndex++;
      }

      // Add row that eats the remaining space
      this.grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(0, GridUnitType.Star) });
    }

    /// <summary>
    /// A preview (tunnelling) handler, so it runs before the editor under the pointer handles the
    /// click. The selection changes only if the clicked element lies inside the grid and the hit
    /// test finds a tagged rectangle; otherwise the current selection is kept.
    /// </summary>
    private void UserControl_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      // Measured relative to this control, which is the same space the hit test below uses.
      var mousePosition = System.Windows.Input.Mouse.GetPosition(this);
      ValueViewModelBase selectedViewModel = null;
      DependencyObject possiblyPartOfGrid = Mouse.DirectlyOver as DependencyObject;
      if (this.IsControlPartOfEditorGrid(possiblyPartOfGrid))
      {
        DependencyObject gridParent = GetRootParent(possiblyPartOfGrid);
        DependencyObject userControlParent = GetRootParent(this);

        // The two roots match only when the clicked element and this control share the same visual
        // tree.
        if (gridParent == userControlParent)
        {
          // Perform hit test
          HitTestResultCallback callback = delegate(HitTestResult result)
          {
            // Editors and borders lie above the rectangle, so hits on them return Continue and the
            // test goes on down to the rectangle underneath. It stops at the first rectangle that
            // carries a view model.
            HitTestResultBehavior retVal = HitTestResultBehavior.Continue;
            Rectangle rectangle = result.VisualHit as Rectangle;
            if (rectangle != null)
            {
              selectedViewModel = rectangle.Tag as ValueViewModelBase;
              if (selectedViewModel != null)
                retVal = HitTestResultBehavior.Stop;
            }
            return retVal;
          };
          VisualTreeHelper.HitTest(this, null, callback, new PointHitTestParameters(mousePosition));

          if (selectedViewModel != null)
          {
            // Leaves exactly one view model with IsSelected set, and makes it the selected view
            // model.
            foreach (KeyValuePair<ConfigurationItemInfo, ValueViewModelBase> pair in _items)
            {
              if (pair.Value == selectedViewModel)
              {
                pair.Value.IsSelected = true;
                this.SelectedViewModel = pair.Value;
              }
              else
              {
                pair.Value.IsSelected = false;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// When keyboard focus moves into the grid, for example by tabbing, this selects the row whose
    /// rectangle contains the centre of the newly focused element. This keeps the selection in step
    /// with keyboard navigation as well as with clicks.
    /// </summary>
    private void UserControl_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
      UIElement newfocus = e.NewFocus as UIElement;
      if (this.IsControlPartOfEditorGrid(newfocus))
      {
        DependencyObject gridParent = GetRootParent(newfocus);
        DependencyObject userControlParent = GetRootParent(this);
        if (gridParent == userControlParent)
        {
          // Get center of control in parent coordinates
          System.Windows.Point center = new System.Windows.Point(newfocus.RenderSize.Width / 2.0, newfocus.RenderSize.Height / 2.0);
          center = newfocus.TranslatePoint(center, this);

          // Find selector rectangle, that contains the center
          foreach (UIElement uiElem in this.grid.Children)
          {
            Rectangle rectangle = uiElem as Rectangle;
            if (rectangle != null)
            {
              System.Windows.Point topleft = new System.Windows.Point(0, 0);
              // Each rectangle's bounds are built from its two translated corners, so both points
              // and rectangles are measured in the same coordinate space.
              topleft = rectangle.TranslatePoint(topleft, this);
              System.Windows.Point bottomright = new System.Windows.Point(rectangle.RenderSize.Width, rectangle.RenderSize.Height);
              bottomright = rectangle.TranslatePoint(bottomright, this);
              System.Windows.Size size = new System.Windows.Size(bottomright.X - topleft.X, bottomright.Y - topleft.Y);
              System.Windows.Rect bounds = new System.Windows.Rect(topleft, size);

              if (bounds.Contains(center))
              {
                ValueViewModelBase selectedViewModel = rectangle.Tag as ValueViewModelBase;
                if (selectedViewModel != null)
                {
                  foreach (KeyValuePair<ConfigurationItemInfo, ValueViewModelBase> pair in _items)
                  {
                    if (pair.Value == selectedViewModel)
                    {
                      pair.Value.IsSelected = true;
                      this.SelectedViewModel = pair.Value;
                    }
                    else
                    {
                      pair.Value.IsSelected = false;
                    }
                  }
                  // The first rectangle that contains the centre and carries a view model wins,
                  // and the search stops there.
                  break;
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Walks up visual parents to the topmost ancestor. If the element has no visual parent, it
    /// returns null.
    /// </summary>
    private DependencyObject GetRootParent(DependencyObject element)
    {
      var parent = VisualTreeHelper.GetParent(element);
      DependencyObject root = parent;

      while (parent != null)
      {
        root = parent;
        parent = VisualTreeHelper.GetParent(parent);
      }
      return root;
    }

    /// <summary>
    /// Gives the value range of each integer storage type, for example 0 to 65535 for WORD. Any
    /// other type gets the full long range. The caller narrows this further to the int range, so
    /// UINTEGER's 4294967295 ends up as 2147483647.
    /// </summary>
    private void GetNumberMinMaxValues(DataTypes dataType, out long min, out long max)
    {
      switch (dataType)
      {
        case DataTypes.UINTEGER:
          min = 0;
          max = uint.MaxValue;
          break;
        case DataTypes.BYTE:
          min = 0;
          max = byte.MaxValue;
          break;
        case DataTypes.WORD:
          min = 0;
          max = ushort.MaxValue;
          break;
        case DataTypes.INTEGER:
          min = int.MinValue;
          max = int.MaxValue;
          break;
        default:
          min = long.MinValue;
          max = long.MaxValue;
          break;
      }
    }

    /// <summary>
    /// The `is` tests run in order and the first match wins. Only the long, decimal, date, time,
    /// date-and-time and IP address editors get explicit bindings here; the others rely on the
    /// DataContext set at the end. An unknown view model type throws.
    /// </summary>
    private Control CreateEditor(ValueViewModelBase viewModel)
    {
      Control retVal;
      if (viewModel is LongValueViewModel)
      {
        retVal = new LongEditor();
        Binding binding = new Binding("Value");
        binding.Mode = BindingMode.TwoWay;
        binding.Source = viewModel;
        BindingOperations.SetBinding(retVal, LongEditor.ValueProperty, binding);

        binding = new Binding("MinValue");
        binding.Mode = BindingMode.OneWay;
        binding.Source = viewModel;
        BindingOperations.SetBinding(retVal, LongEditor.MinValueProperty, binding);

        binding = new Binding("MaxValue");
        binding.Mode = BindingMode.OneWay;
        binding.Source = viewModel;
        BindingOperations.SetBinding(retVal, LongEditor.MaxValueProperty, binding);
      }
      else if (viewModel is BoolValueViewModel)
      {
        retVal = new BoolEditor();
      }
      else if (viewModel is DecimalValueViewModel)
      {
        retVal = new DecimalEditor();
        Binding binding = new Binding("Value");
        binding.Mode = BindingMode.TwoWay;
        binding.Source = viewModel;
        BindingOperations.SetBinding(retVal, DecimalEditor.ValueProperty, binding);

        binding = new Binding("MinValue");
        binding.Mode = BindingMode.OneWay;
        binding.Source = viewModel;
        BindingOperations.SetBinding(retVal, DecimalEditor.MinValueProperty, binding);

        binding = new Binding("MaxValue");
        binding.Mode = BindingMode.OneWay;
        binding.Source = viewModel;
        BindingOperations.SetBinding(retVal, DecimalEditor.MaxValueProperty, binding);
      }
      else if (viewModel is ListValueViewModel)
      {
        retVal = new ListValueEditor();
      }
      else if (viewModel is StringValueViewModel)
      {
        retVal = new StringEditor();
      }
      else if (viewModel is DateValueViewModel)
      {
        retVal = new DateTimeEditor();
        (retVal as DateTimeEditor).MaskType = MaskType.Date;
        Binding binding = new Binding("Value");
        binding.Mode = BindingMode.TwoWay;
        binding.Source = viewModel;
        BindingOperations.SetBinding(retVal, DateTimeEditor.ValueProperty, binding);
      }
      else if (viewModel is TimeValueViewModel)
      {
        retVal = new DateTimeEditor();
        (retVal as DateTimeEditor).MaskType = MaskType.Time;
        Binding binding = new Binding("Value");
        binding.Mode = BindingMode.TwoWay;
        binding.Source = viewModel;
        BindingOperations.SetBinding(retVal, DateTimeEditor.ValueProperty, binding);
      }
      else if (viewModel is DateTimeValueViewModel)
      {
        retVal = new DateTimeEditor();
        Binding binding = new Binding("Value");
        binding.Mode = BindingMode.TwoWay;
        binding.Source = viewModel;
        BindingOperations.SetBinding(retVal, DateTimeEditor.ValueProperty, binding);
      }
      else if (viewModel is PasswordValueViewModel)
      {
        retVal = new PasswordEditor();
      }
      else if (viewModel is FilePathValueViewModel)
      {
        retVal = new FilePathEditor();
      }
      else if (viewModel is DirectoryPathValueViewModel)
      {
        retVal = new DirectoryPathEditor();
      }
      else if (viewModel is ColorValueViewModel)
      {
        retVal = new ColorEditor();
      }
      else if (viewModel is RegularExpressionValueViewModel)
      {
        retVal = new RegexEditor();
      }
      else if (viewModel is IpAddressValueViewModel)
      {
        retVal = new IpAddressTextBox();
        // The text box is made borderless and transparent so it blends into the row, and its Text
        // is bound two-way to the view model's Value string.
        retVal.BorderThickness = new Thickness(0);
        retVal.Background = Brushes.Transparent;
        Binding binding = new Binding("Value");
        binding.Mode = BindingMode.TwoWay;
        binding.Source = viewModel;
        BindingOperations.SetBinding(retVal, TextBox.TextProperty, binding);
      }
      else
      {
        throw new NotImplementedException("Editor for value of type " + viewModel.GetType().ToString() + " not implemented");
      }

      retVal.DataContext = viewModel;
      return retVal;
    }

    /// <summary>
    /// Walks visual parents from the given element upward and returns true once it reaches grid,
    /// including when the element is grid itself. Returns false for null or when the top of the
    /// tree is reached first.
    /// </summary>
    private bool IsControlPartOfEditorGrid(DependencyObject control)
    {
      bool retVal = false;
      if (control != null)
      {
        while (control != null)
        {
          if (control == this.grid)
          {
            retVal = true;
            break;
          }
          else
          {
            control = VisualTreeHelper.GetParent(control);
          }
        }
      }
      return retVal;
    }

    /// <summary>
    /// Does nothing when no handler is attached.
    /// </summary>
    private void OnPropertyChanged(string name)
    {
      if (PropertyChanged != null)
        this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
    }

    /// <summary>
    /// Shared by every view model's ValueChanged. The sender is ignored, so listeners learn only
    /// that something changed.
    /// </summary>
    private void ViewModel_ValueChanged(object sender, EventArgs e)
    {
      // Any edit marks the control as modified. Loading a configuration sets it back to false.
      IsModified = true;
      if (this.ValueChanged != null)
        this.ValueChanged(this, EventArgs.Empty);
    }

    #endregion

    #region Fields

    /// <summary>
    /// Holds each loaded item and its view model, and with them the ValueChanged subscriptions. It
    /// is filled in LoadConfiguration and emptied in ClearConfiguration. InitializeGrid,
    /// SaveConfiguration and the selection handlers all enumerate it.
    /// </summary>
    private Dictionary<ConfigurationItemInfo, ValueViewModelBase> _items = new Dictionary<ConfigurationItemInfo, ValueViewModelBase>();

    /// <summary>
    /// Backing field for SelectedViewModel; null when no row is selected.
    /// </summary>
    private ValueViewModelBase _selectedViewModel = null;

    #endregion

  }
}
