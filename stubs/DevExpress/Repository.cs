// Stand-in for the DevExpress WinForms DevExpress.XtraEditors.Repository and DevExpress.XtraEditors.Mask namespaces
// used by src/ConfigManager2, written from its callers. A repository item holds an editor's settings; every editor
// made from it (its own, or one from CreateEditor) shares the item as its Properties and follows its changes.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType
    {
        DateTime,
        RegEx
    }

    // The typing mask is kept as a value; editors use it to format dates and to check RegEx masks on validation.
    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }
        public CultureInfo Culture { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool _readOnly;

        // Raised when a setting that editors show changes.
        internal event EventHandler Changed;

        public event CancelEventHandler Validating;

        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public FormatInfo EditFormat { get; } = new FormatInfo();

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; OnChanged(); }
        }

        // A new standalone editor of this item's kind whose Properties is this item.
        public virtual BaseEdit CreateEditor()
        {
            return new TextEdit().Attach(this);
        }

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        internal void RaiseValidating(object sender, CancelEventArgs e)
        {
            Validating?.Invoke(sender, e);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            OnChanged();
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private bool _useSystemPasswordChar;

        public MaskProperties Mask { get; } = new MaskProperties();

        // The same typing mask as Mask.EditMask.
        public string EditMask
        {
            get { return Mask.EditMask; }
            set { Mask.EditMask = value; }
        }

        public bool UseSystemPasswordChar
        {
            get { return _useSystemPasswordChar; }
            set { _useSystemPasswordChar = value; OnChanged(); }
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        private bool _acceptsReturn = true;
        private ScrollBars _scrollBars = ScrollBars.Vertical;

        public bool AcceptsReturn
        {
            get { return _acceptsReturn; }
            set { _acceptsReturn = value; OnChanged(); }
        }

        public ScrollBars ScrollBars
        {
            get { return _scrollBars; }
            set { _scrollBars = value; OnChanged(); }
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorItemCollection<EditorButton>(OnChanged);
        }

        public event ButtonPressedEventHandler ButtonClick;

        public EditorItemCollection<EditorButton> Buttons { get; }

        public TextEditStyles TextEditStyle { get; set; }

        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e)
        {
            ButtonClick?.Invoke(sender, e);
        }

        public override BaseEdit CreateEditor()
        {
            return new ButtonEdit().Attach(this);
        }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        // Equal bounds (both 0 by default) mean no range.
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        public bool IsFloatValue { get; set; } = true;

        public override BaseEdit CreateEditor()
        {
            return new SpinEdit().Attach(this);
        }
    }

    public class RepositoryItemCalcEdit : RepositoryItemButtonEdit
    {
        public override BaseEdit CreateEditor()
        {
            return new CalcEdit().Attach(this);
        }
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        public DateTime MinValue { get; set; } = DateTime.MinValue;
        public DateTime MaxValue { get; set; } = DateTime.MaxValue;
        public bool HighlightHolidays { get; set; }
        public bool ShowToday { get; set; } = true;
        public bool ShowWeekNumbers { get; set; }

        public override BaseEdit CreateEditor()
        {
            return new DateEdit().Attach(this);
        }
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
        public override BaseEdit CreateEditor()
        {
            return new TimeEdit().Attach(this);
        }
    }

    public class RepositoryItemColorPickEdit : RepositoryItemButtonEdit
    {
        public override BaseEdit CreateEditor()
        {
            return new ColorPickEdit().Attach(this);
        }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox()
        {
            Items = new EditorItemCollection<object>(OnChanged);
        }

        public EditorItemCollection<object> Items { get; }

        public override BaseEdit CreateEditor()
        {
            return new ComboBoxEdit().Attach(this);
        }
    }

    // A fixed list of choices; the editor's value is the chosen item's Value.
    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public bool AllowGrayed { get; set; }

        public override BaseEdit CreateEditor()
        {
            return new CheckEdit().Attach(this);
        }
    }
}
