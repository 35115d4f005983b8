// Stand-in for the DevExpress WinForms DevExpress.XtraEditors, DevExpress.XtraEditors.Controls,
// DevExpress.XtraEditors.DXErrorProvider and DevExpress.XtraEditors.ViewInfo namespaces used by src/ConfigManager2,
// written from its callers. Each editor is a Control that hosts one plain WinForms control (a TextBox, CheckBox,
// ComboBox or Button), keeps a typed EditValue in step with it, and forwards its Validating, TextChanged, KeyPress
// and Click as its own. Validation also raises the Properties' Validating with the editor as sender.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Settings reach each editor from its repository item through OnPropertiesChanged, and values
    /// move through ParseText and SetValue into EditValue and back out through FormatValue and
    /// ShowValue, with Updating keeping the inner control's own change events from echoing. Several
    /// editors here are plain text boxes or buttons where the DevExpress ones show spin buttons,
    /// drop-downs or masks that act as the user types.
    /// </summary>
    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public object Value { get; set; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; }
    }

    public enum ButtonPredefines
    {
        Ellipsis,
        Combo,
        Glyph
    }

    public enum TextEditStyles
    {
        Standard,
        HideTextEditor,
        DisableTextEditor
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    /// <summary>
    /// Empty in this stub; in DevExpress these arguments carry the pressed Button, so a handler
    /// here cannot tell which of several buttons fired.
    /// </summary>
    public class ButtonPressedEventArgs : EventArgs
    {
    }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis)
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        /// <summary>
        /// This stub keeps only the kind and the image; DevExpress stores the caption, width,
        /// enabled and visible flags, left placement, shortcut, appearance, tool tip and tag on the
        /// button, so here they are dropped.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip,
            object tag, object superTip, bool enableImageTransparency) : this(kind)
        {
            Image = image;
        }

        public ButtonPredefines Kind { get; set; }
        public Image Image { get; set; }
    }

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem(object value)
        {
            Value = value;
        }

        public object Value { get; set; }

        public override string ToString()
        {
            return Convert.ToString(Value);
        }
    }

    // Items and buttons of a repository item; every change is reported to the item's editors.
    public class EditorItemCollection<T> : Collection<T>
    {
        private readonly Action _changed;

        internal EditorItemCollection(Action changed)
        {
            _changed = changed;
        }

        public void AddRange(IEnumerable items)
        {
            foreach (var item in items)
            {
                Items.Add((T)item);
            }
            _changed();
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            _changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _changed();
        }
    }
}

namespace DevExpress.XtraEditors
{
    public interface IStyleController
    {
    }

    public enum ImageLocation
    {
        MiddleLeft,
        MiddleCenter
    }

    public enum LabelAutoSizeMode
    {
        Vertical
    }

    public enum SplitFixedPanel
    {
        Panel2 = 2
    }

    public class XtraForm : Form
    {
    }

    public class XtraUserControl : UserControl
    {
        // Mono's Control.OnEnabledChanged calls the virtual Refresh(), which ConfigEditor overrides to rebuild its
        // tree: a dialog that disables the owning form would lose the tree's focus. A parent's change only repaints.
        protected override void OnParentEnabledChanged(EventArgs e)
        {
            Invalidate(true);
        }
    }

    public class SimpleButton : Button
    {
        public IStyleController StyleController { get; set; }
    }

    public class LabelControl : Label
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// Stored but never read in this stub; in DevExpress the Vertical mode grows the label's
        /// height to fit its wrapped text, while here the height stays as the layout sets it.
        /// </summary>
        public LabelAutoSizeMode AutoSizeMode { get; set; }
        public IStyleController StyleController { get; set; }

        public override Font Font
        {
            get { return Appearance.HasFont ? Appearance.Font : base.Font; }
            set { base.Font = value; }
        }

        // Wrapped text, including a last line that is cut off at the bottom (a plain Label drops such a line).
        protected override void OnPaint(PaintEventArgs e)
        {
            using (var brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
            {
                // Appearance.TextOptions and Appearance.BackColor are not consulted here, so text
                // is always drawn from the left; DevExpress honours HAlignment when UseTextOptions
                // is set.
                e.Graphics.DrawString(Text, Font, brush, new RectangleF(Padding.Left, Padding.Top,
                    ClientSize.Width - Padding.Horizontal, ClientSize.Height - Padding.Vertical));
            }
        }
    }

    // Two panels with a splitter. SplitterPosition is the size of the fixed panel (Panel1 unless Panel2 is fixed);
    // Horizontal puts the panels side by side.
    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        private readonly bool _ready;
        private int _position = 100;
        private SplitFixedPanel _fixedPanel;

        public SplitContainerControl()
        {
            SplitterMoved += (s, e) => _position = _fixedPanel == SplitFixedPanel.Panel2 ? Extent - SplitterDistance - SplitterWidth : SplitterDistance;
            _ready = true;
        }

        public int SplitterPosition
        {
            get { return _position; }
            set { _position = value; Apply(); }
        }

        public new SplitFixedPanel FixedPanel
        {
            get { return _fixedPanel; }
            set { _fixedPanel = value; base.FixedPanel = (System.Windows.Forms.FixedPanel)(int)value; Apply(); }
        }

        public bool Horizontal
        {
            get { return Orientation == Orientation.Vertical; }
            set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; Apply(); }
        }

        private int Extent
        {
            get { return Orientation == Orientation.Vertical ? Width : Height; }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Apply();
        }

        private void Apply()
        {
            var distance = _fixedPanel == SplitFixedPanel.Panel2 ? Extent - _position - SplitterWidth : _position;
            if (_ready && distance >= Panel1MinSize && distance <= Extent - Panel2MinSize - SplitterWidth)
            {
                SplitterDistance = distance;
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    // An editor: hosts the inner control that shows and takes its value.
    public class BaseEdit : Control
    {
        internal readonly Control Inner;
        internal bool Updating;
        private RepositoryItem _properties;
        private object _editValue;
        private string _errorText = string.Empty;
        private ErrorProvider _errorProvider;
        private bool _validating;

        protected BaseEdit(Control inner)
        {
            // Only the inner control takes the focus: Tab goes straight to it, and passing the focus on from the
            // editor itself validates nothing.
            TabStop = false;
            CausesValidation = false;
            Inner = inner;
            inner.Dock = DockStyle.Fill;
            Controls.Add(inner);
            inner.Validating += (s, e) => RaiseValidating(e);
            inner.KeyPress += (s, e) => OnKeyPress(e);
            inner.Click += (s, e) => OnClick(e);
            inner.TextChanged += (s, e) =>
            {
                if (!Updating)
                {
                    OnInnerEdited();
                }
                OnTextChanged(e);
            };
        }

        public event EventHandler EditValueChanged;

        public RepositoryItem Properties
        {
            get
            {
                if (_properties == null)
                {
                    Attach(CreateRepositoryItem());
                }
                return _properties;
            }
        }

        public IStyleController StyleController { get; set; }

        public object EditValue
        {
            get { return _editValue; }
            set { SetValue(value); ShowValue(); }
        }

        public override string Text
        {
            get { return Inner == null ? string.Empty : Inner.Text; }
            set
            {
                if (Inner != null)
                {
                    Inner.Text = value;
                }
            }
        }

        // Shown beside the editor while not empty; cleared when the editor validates again.
        public string ErrorText
        {
            get { return _errorText; }
            set
            {
                _errorText = value ?? string.Empty;
                if (_errorProvider == null && _errorText.Length > 0)
                {
                    _errorProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
                }
                _errorProvider?.SetError(this, _errorText);
            }
        }

        protected override Size DefaultSize
        {
            get { return new Size(100, 20); }
        }

        internal BaseEdit Attach(RepositoryItem item)
        {
            if (_properties != null)
            {
                _properties.Changed -= PropertiesChanged;
            }
            _properties = item;
            item.Changed += PropertiesChanged;
            OnPropertiesChanged();
            return this;
        }

        // Runs the editor's validation as when focus leaves it; false when it was cancelled.
        internal bool DoValidate()
        {
            var e = new CancelEventArgs();
            RaiseValidating(e);
            return !e.Cancel;
        }

        internal virtual RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItem();
        }

        internal virtual void OnPropertiesChanged()
        {
        }

        internal virtual string FormatValue(object value)
        {
            return Convert.ToString(value);
        }

        internal virtual object ParseText(string text)
        {
            return text;
        }

        // The editor's own check of its value, before the handlers of Validating run.
        internal virtual void CheckValue(CancelEventArgs e)
        {
        }

        internal virtual void OnInnerEdited()
        {
            SetValue(ParseText(Inner.Text));
        }

        internal virtual void ShowValue()
        {
            Updating = true;
            try
            {
                Inner.Text = FormatValue(_editValue);
            }
            finally
            {
                Updating = false;
            }
        }

        internal void SetValue(object value)
        {
            if (!Equals(_editValue, value))
            {
                _editValue = value;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (_properties == null)
            {
                Attach(CreateRepositoryItem());
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Inner.Focus();
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            // The inner control's validation stands for the editor's, so a second one from the framework is ignored.
            if (!_validating)
            {
                return;
            }
            ErrorText = string.Empty;
            CheckValue(e);
            if (!e.Cancel)
            {
                Properties.RaiseValidating(this, e);
                base.OnValidating(e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_properties != null)
                {
                    _properties.Changed -= PropertiesChanged;
                }
                _errorProvider?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void RaiseValidating(CancelEventArgs e)
        {
            _validating = true;
            try
            {
                OnValidating(e);
            }
            finally
            {
                _validating = false;
            }
        }

        private void PropertiesChanged(object sender, EventArgs e)
        {
            OnPropertiesChanged();
        }

        internal static bool IsNumber(object value)
        {
            var code = Convert.GetTypeCode(value);
            return code >= TypeCode.SByte && code <= TypeCode.Decimal;
        }

        // Dates show with the mask when DateTime.Parse reads the result back, otherwise with the culture's pattern.
        internal static string FormatDate(DateTime value, MaskProperties mask, string fallback)
        {
            DateTime back;
            if (!string.IsNullOrEmpty(mask.EditMask))
            {
                try
                {
                    var text = value.ToString(mask.EditMask, mask.Culture ?? CultureInfo.CurrentCulture);
                    if (DateTime.TryParse(text, out back) && back.Date == value.Date)
                    {
                        return text;
                    }
                }
                catch (FormatException)
                {
                }
            }
            return value.ToString(fallback);
        }

        internal static string FormatNumber(object value, bool isFloat, CultureInfo culture)
        {
            var number = Convert.ToDecimal(value, culture);
            return (isFloat ? number : decimal.Truncate(number)).ToString(culture);
        }

        internal static object ParseNumber(string text, CultureInfo culture)
        {
            decimal value;
            return decimal.TryParse(text, NumberStyles.Number, culture, out value) ? value : text.Length == 0 ? null : (object)text;
        }

        internal static object ParseDate(string text, string mask, CultureInfo culture)
        {
            DateTime value;
            TimeSpan time;
            if (!string.IsNullOrEmpty(mask) && DateTime.TryParseExact(text, mask, culture, DateTimeStyles.None, out value))
            {
                return value;
            }
            if (DateTime.TryParse(text, culture, DateTimeStyles.None, out value))
            {
                return value;
            }
            if (TimeSpan.TryParse(text, out time))
            {
                return DateTime.Today + time;
            }
            return text.Length == 0 ? null : text;
        }
    }

    // A plain text box; its value is the text. A RegEx mask is checked when the editor validates.
    public class TextEdit : BaseEdit
    {
        public TextEdit() : base(new TextBox())
        {
        }

        public new RepositoryItemTextEdit Properties
        {
            get { return (RepositoryItemTextEdit)base.Properties; }
        }

        internal TextBox Box
        {
            get { return (TextBox)Inner; }
        }

        internal MaskProperties Mask
        {
            get { return (base.Properties as RepositoryItemTextEdit)?.Mask ?? new MaskProperties(); }
        }

        internal CultureInfo Culture
        {
            get { return Mask.Culture ?? CultureInfo.CurrentCulture; }
        }

        internal override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemTextEdit();
        }

        internal override void OnPropertiesChanged()
        {
            Box.ReadOnly = base.Properties.ReadOnly;
            Box.UseSystemPasswordChar = (base.Properties as RepositoryItemTextEdit)?.UseSystemPasswordChar == true;
        }

        /// <summary>
        /// The RegEx mask is matched against the whole text only at validation; DevExpress masks
        /// filter keystrokes as the user types, so here a text that does not match can be typed and
        /// is refused only when focus leaves.
        /// </summary>
        internal override void CheckValue(CancelEventArgs e)
        {
            if (Mask.MaskType != MaskType.RegEx || string.IsNullOrEmpty(Mask.EditMask) || Text.Length == 0)
            {
                return;
            }
            try
            {
                e.Cancel = !Regex.IsMatch(Text, "^(?:" + Mask.EditMask + ")$");
            }
            catch (ArgumentException)
            {
            }
            if (e.Cancel)
            {
                ErrorText = "The value does not have the expected format.";
            }
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Box.Multiline = true;
        }

        public new RepositoryItemMemoEdit Properties
        {
            get { return (RepositoryItemMemoEdit)base.Properties; }
        }

        protected override Size DefaultSize
        {
            get { return new Size(100, 60); }
        }

        public DevExpress.XtraEditors.ViewInfo.MemoEditViewInfo GetViewInfo()
        {
            return new DevExpress.XtraEditors.ViewInfo.MemoEditViewInfo(this);
        }

        internal override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemMemoEdit();
        }

        internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            var item = base.Properties as RepositoryItemMemoEdit;
            if (item != null)
            {
                Box.AcceptsReturn = item.AcceptsReturn;
                if (Box.ScrollBars != item.ScrollBars)
                {
                    Box.ScrollBars = item.ScrollBars;
                }
            }
        }
    }

    // A text box with the item's buttons at its right (one "..." button when the item has none). Pressing a button
    // is a Click on the editor and, unless it is read-only, raises ButtonClick of the editor and of its Properties.
    public class ButtonEdit : TextEdit
    {
        private readonly List<Control> _buttonControls = new List<Control>();
        private EditorButton[] _shown = new EditorButton[0];
        private EditorButton _defaultButton;

        public event ButtonPressedEventHandler ButtonClick;

        public new RepositoryItemButtonEdit Properties
        {
            get { return (RepositoryItemButtonEdit)base.Properties; }
        }

        internal virtual ButtonPredefines DefaultKind
        {
            get { return ButtonPredefines.Ellipsis; }
        }

        internal override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemButtonEdit();
        }

        /// <summary>
        /// TextEditStyle of the item is never read here, so the text box stays visible and
        /// editable; in DevExpress HideTextEditor hides it and DisableTextEditor stops typing.
        /// </summary>
        internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            var item = base.Properties as RepositoryItemButtonEdit;
            var buttons = item != null && item.Buttons.Count > 0
                ? item.Buttons.ToArray()
                : new[] { _defaultButton ?? (_defaultButton = new EditorButton(DefaultKind)) };
            if (buttons.SequenceEqual(_shown))
            {
                return;
            }
            foreach (var control in _buttonControls)
            {
                Controls.Remove(control);
                control.Dispose();
            }
            _buttonControls.Clear();
            foreach (var button in buttons)
            {
                var control = new Button
                {
                    TabStop = false,
                    CausesValidation = false,
                    Dock = DockStyle.Right,
                    Width = 22,
                    Image = button.Image,
                    Text = button.Image != null ? string.Empty
                        : button.Kind == ButtonPredefines.Combo ? "\u25BC" : "..."
                };
                control.Click += (s, e) =>
                {
                    if (ContainsFocus)
                    {
                        Box.Focus();
                    }
                    Press();
                };
                _buttonControls.Add(control);
                Controls.Add(control);
            }
            Box.BringToFront();
            _shown = buttons;
        }

        internal virtual void Press()
        {
            OnClick(EventArgs.Empty);
            if (!base.Properties.ReadOnly)
            {
                var e = new ButtonPressedEventArgs();
                (base.Properties as RepositoryItemButtonEdit)?.RaiseButtonClick(this, e);
                ButtonClick?.Invoke(this, e);
            }
        }
    }

    // A date in a text box; its button drops down a calendar. The value is a DateTime kept within MinValue..MaxValue.
    public class DateEdit : ButtonEdit
    {
        public new RepositoryItemDateEdit Properties
        {
            get { return (RepositoryItemDateEdit)base.Properties; }
        }

        internal override ButtonPredefines DefaultKind
        {
            get { return ButtonPredefines.Combo; }
        }

        internal override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemDateEdit();
        }

        internal override string FormatValue(object value)
        {
            var mask = Mask.EditMask ?? string.Empty;
            return value is DateTime
                ? FormatDate((DateTime)value, Mask, mask.IndexOfAny(new[] { 'H', 'h' }) >= 0 || mask == "g" ? "G" : "d")
                : base.FormatValue(value);
        }

        internal override object ParseText(string text)
        {
            return ParseDate(text, Mask.EditMask, Culture);
        }

        internal override void CheckValue(CancelEventArgs e)
        {
            base.CheckValue(e);
            var item = base.Properties as RepositoryItemDateEdit;
            if (EditValue is DateTime && item != null)
            {
                var value = (DateTime)EditValue;
                EditValue = value < item.MinValue ? item.MinValue : value > item.MaxValue ? item.MaxValue : value;
            }
        }

        internal override void Press()
        {
            OnClick(EventArgs.Empty);
            if (base.Properties.ReadOnly)
            {
                return;
            }
            var calendar = new MonthCalendar { MaxSelectionCount = 1 };
            var current = EditValue as DateTime?;
            if (current >= calendar.MinDate && current <= calendar.MaxDate)
            {
                calendar.SetDate(current.Value);
            }
            var dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            dropDown.Items.Add(new ToolStripControlHost(calendar) { Margin = Padding.Empty, Padding = Padding.Empty });
            calendar.DateSelected += (s, e) =>
            {
                EditValue = e.Start.Date + (current.HasValue ? current.Value.TimeOfDay : TimeSpan.Zero);
                dropDown.Close();
            };
            dropDown.Closed += (s, e) => dropDown.Dispose();
            dropDown.Show(this, 0, Height);
        }
    }

    // A time of day as text in the mask's pattern (HH:mm:ss by default); the value is a DateTime.
    public class TimeEdit : TextEdit
    {
        public new RepositoryItemTimeEdit Properties
        {
            get { return (RepositoryItemTimeEdit)base.Properties; }
        }

        private string Pattern
        {
            get { return string.IsNullOrEmpty(Mask.EditMask) ? "HH:mm:ss" : Mask.EditMask; }
        }

        /// <summary>
        /// DevExpress's TimeEdit shows spin buttons to step the time; this stub derives from
        /// TextEdit, so it is a plain text box and any Buttons on its RepositoryItemTimeEdit are
        /// never shown.
        /// </summary>
        internal override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemTimeEdit();
        }

        internal override string FormatValue(object value)
        {
            if (value is TimeSpan)
            {
                value = DateTime.Today + (TimeSpan)value;
            }
            return value is DateTime ? ((DateTime)value).ToString(Pattern) : base.FormatValue(value);
        }

        internal override object ParseText(string text)
        {
            return ParseDate(text, Pattern, CultureInfo.CurrentCulture);
        }
    }

    // A number as plain digits (no group separators); the value is a decimal.
    public class CalcEdit : TextEdit
    {
        /// <summary>
        /// DevExpress's CalcEdit drops down a calculator from a button; this stub derives from
        /// TextEdit, so the Buttons of its RepositoryItemCalcEdit are never shown and only typed
        /// numbers are taken.
        /// </summary>
        internal override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemCalcEdit();
        }

        internal override string FormatValue(object value)
        {
            return IsNumber(value) ? FormatNumber(value, true, Culture) : base.FormatValue(value);
        }

        internal override object ParseText(string text)
        {
            return ParseNumber(text, Culture);
        }
    }

    // A number typed with digits or stepped with the Up and Down keys, kept within MinValue..MaxValue when they
    // differ, and whole unless IsFloatValue.
    public class SpinEdit : TextEdit
    {
        /// <summary>
        /// DevExpress shows up and down spin buttons and steps by the item's Increment; this stub
        /// shows no buttons and steps by exactly 1, from the Up and Down keys only.
        /// </summary>
        public SpinEdit()
        {
            Box.KeyPress += (s, e) =>
            {
                var separator = Culture.NumberFormat.NumberDecimalSeparator;
                e.Handled = !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '-'
                    && !(Properties.IsFloatValue && separator.IndexOf(e.KeyChar) >= 0);
            };
            Box.KeyDown += (s, e) =>
            {
                if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && !Properties.ReadOnly)
                {
                    EditValue = Limit((IsNumber(EditValue) ? Convert.ToDecimal(EditValue) : 0) + (e.KeyCode == Keys.Up ? 1 : -1));
                    e.Handled = true;
                }
            };
        }

        public new RepositoryItemSpinEdit Properties
        {
            get { return (RepositoryItemSpinEdit)base.Properties; }
        }

        internal override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemSpinEdit();
        }

        internal override string FormatValue(object value)
        {
            return IsNumber(value) ? FormatNumber(value, Properties.IsFloatValue, Culture) : base.FormatValue(value);
        }

        internal override object ParseText(string text)
        {
            return ParseNumber(text, Culture);
        }

        internal override void CheckValue(CancelEventArgs e)
        {
            if (IsNumber(EditValue))
            {
                EditValue = Limit(Convert.ToDecimal(EditValue));
            }
        }

        private decimal Limit(decimal value)
        {
            var item = Properties;
            if (!item.IsFloatValue)
            {
                value = decimal.Round(value);
            }
            if (item.MinValue < item.MaxValue)
            {
                value = Math.Min(Math.Max(value, item.MinValue), item.MaxValue);
            }
            return value;
        }
    }

    // A check box; the value is a bool. Text is the caption.
    public class CheckEdit : BaseEdit
    {
        public CheckEdit() : base(new CheckBox())
        {
            Box.CheckedChanged += (s, e) =>
            {
                if (!Updating)
                {
                    SetValue(Box.Checked);
                }
            };
            EditValue = false;
        }

        public new RepositoryItemCheckEdit Properties
        {
            get { return (RepositoryItemCheckEdit)base.Properties; }
        }

        private CheckBox Box
        {
            get { return (CheckBox)Inner; }
        }

        internal override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemCheckEdit();
        }

        /// <summary>
        /// AllowGrayed is never read in this stub, so the box has only checked and unchecked; in
        /// DevExpress it allows a third, grayed state.
        /// </summary>
        internal override void OnPropertiesChanged()
        {
            Box.AutoCheck = !base.Properties.ReadOnly;
        }

        internal override void OnInnerEdited()
        {
        }

        internal override void ShowValue()
        {
            bool value;
            Updating = true;
            Box.Checked = EditValue is bool ? (bool)EditValue : bool.TryParse(Convert.ToString(EditValue), out value) && value;
            Updating = false;
        }
    }

    // A button painted in the chosen colour that opens a colour dialog; the value is a Color.
    public class ColorPickEdit : BaseEdit
    {
        /// <summary>
        /// DevExpress's ColorPickEdit is an edit box that drops down colour palettes; this stub is
        /// a single button whose click opens the standard WinForms ColorDialog, and no colour can
        /// be typed.
        /// </summary>
        public ColorPickEdit() : base(new Button())
        {
            Inner.Click += (s, e) =>
            {
                if (Properties.ReadOnly)
                {
                    return;
                }
                using (var dialog = new ColorDialog { FullOpen = true, Color = EditValue is Color ? (Color)EditValue : Color.White })
                {
                    if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                    {
                        EditValue = dialog.Color;
                    }
                }
            };
        }

        internal override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemColorPickEdit();
        }

        internal override void OnInnerEdited()
        {
        }

        internal override void ShowValue()
        {
            var color = EditValue is Color ? (Color)EditValue : Color.Empty;
            Updating = true;
            Inner.BackColor = color.IsEmpty ? SystemColors.Control : Color.FromArgb(255, color);
            Inner.ForeColor = color.IsEmpty || color.GetBrightness() > 0.5 ? Color.Black : Color.White;
            Inner.Text = color.IsEmpty ? string.Empty : color.IsNamedColor ? color.Name : color.R + "," + color.G + "," + color.B;
            Updating = false;
        }
    }

    // A drop-down list of the item's Items. Setting Text or EditValue selects the item with that text or value;
    // SelectedValueChanged tells of a pick by the user.
    public class ComboBoxEdit : BaseEdit
    {
        /// <summary>
        /// DropDownList style lets the user pick only listed items; DevExpress's ComboBoxEdit takes
        /// typed text by default, and this stub never reads TextEditStyle to choose between the
        /// two.
        /// </summary>
        public ComboBoxEdit() : base(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList })
        {
            Box.SelectedIndexChanged += (s, e) =>
            {
                if (!Updating)
                {
                    OnInnerEdited();
                    if (Text.Length > 0)
                    {
                        SelectedValueChanged?.Invoke(this, EventArgs.Empty);
                    }
                }
            };
        }

        public event EventHandler SelectedValueChanged;

        public new RepositoryItemComboBox Properties
        {
            get { return (RepositoryItemComboBox)base.Properties; }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                var index = IndexOf(value);
                EditValue = index >= 0 ? ValueOf(Box.Items[index]) : null;
            }
        }

        private ComboBox Box
        {
            get { return (ComboBox)Inner; }
        }

        internal override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemComboBox();
        }

        internal override void OnPropertiesChanged()
        {
            Box.Enabled = !base.Properties.ReadOnly;
            var item = base.Properties as RepositoryItemComboBox;
            if (item == null)
            {
                return;
            }
            Updating = true;
            try
            {
                if (!Box.Items.Cast<object>().SequenceEqual(item.Items))
                {
                    Box.Items.Clear();
                    Box.Items.AddRange(item.Items.ToArray());
                }
            }
            finally
            {
                Updating = false;
            }
            ShowValue();
        }

        internal override void OnInnerEdited()
        {
            SetValue(Box.SelectedIndex >= 0 ? ValueOf(Box.SelectedItem) : Box.Text);
        }

        internal override void ShowValue()
        {
            var index = IndexOf(EditValue);
            Updating = true;
            try
            {
                Box.SelectedIndex = index;
            }
            finally
            {
                Updating = false;
            }
        }

        private static object ValueOf(object item)
        {
            return item is ImageComboBoxItem ? ((ImageComboBoxItem)item).Value : item;
        }

        private int IndexOf(object value)
        {
            for (var i = 0; value != null && i < Box.Items.Count; i++)
            {
                if (Equals(ValueOf(Box.Items[i]), value) || Box.Items[i].ToString() == value.ToString())
                {
                    return i;
                }
            }
            return -1;
        }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    public interface IHeightAdaptable
    {
        int CalcHeight(GraphicsCache cache, int width);
    }

    // Measures a memo editor: the text box bounds, the client area and the height its text needs at a width.
    public class MemoEditViewInfo : IHeightAdaptable
    {
        private readonly MemoEdit _edit;

        internal MemoEditViewInfo(MemoEdit edit)
        {
            _edit = edit;
        }

        public Rectangle MaskBoxRect
        {
            get { return _edit.Box.Bounds; }
        }

        public Rectangle ClientRect
        {
            get { return _edit.ClientRectangle; }
        }

        public BorderPainter BorderPainter { get; } = new BorderPainter();

        public int CalcHeight(GraphicsCache cache, int width)
        {
            return TextRenderer.MeasureText(cache.Graphics, _edit.Text + " ", _edit.Box.Font, new Size(Math.Max(width, 1), int.MaxValue),
                TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl).Height;
        }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    // Shows errors beside controls (through a WinForms ErrorProvider) and remembers which controls have one.
    public class DXErrorProvider : Component, ISupportInitialize
    {
        private readonly ErrorProvider _provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        private readonly Dictionary<Control, string> _errors = new Dictionary<Control, string>();

        public ContainerControl ContainerControl
        {
            get { return _provider.ContainerControl; }
            set { _provider.ContainerControl = value; }
        }

        public bool HasErrors
        {
            get { return _errors.Values.Any(text => text.Length > 0); }
        }

        public void SetError(Control control, string errorText)
        {
            _errors[control] = errorText ?? string.Empty;
            _provider.SetError(control, errorText ?? string.Empty);
        }

        public void ClearErrors()
        {
            _errors.Clear();
            _provider.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _provider.Dispose();
            }
            base.Dispose(disposing);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
