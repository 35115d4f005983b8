// Stand-in for the DevExpress WinForms DevExpress.XtraVerticalGrid, .Rows and .Events namespaces used by
// src/ConfigManager2, written from its callers. The grid shows one record: a scrolling table with one line per
// editor row, its caption on the left and, on the right, an editor made by the row's RowEdit (a TextBox when it has
// none). A value the user changes is committed when its editor is left or CloseEditor is called: the row's Value
// takes the editor's EditValue and CellValueChanged is raised.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
    public enum LayoutViewStyle
    {
        SingleRecordView
    }

    public class VGridHitInfo
    {
        public VGridHitInfo(BaseRow row)
        {
            Row = row;
        }

        public BaseRow Row { get; }
    }

    public class VGridViewInfo
    {
        public VGridViewRects RC { get; } = new VGridViewRects();
    }

    public class VGridViewRects
    {
        // The rows have no expand buttons, so the size is kept but not used.
        public Size treeButSize;
    }

    public class VGridRows : IEnumerable<BaseRow>
    {
        private readonly List<BaseRow> _rows = new List<BaseRow>();
        private readonly VGridControl _grid;

        internal VGridRows(VGridControl grid)
        {
            _grid = grid;
        }

        public int Count
        {
            get { return _rows.Count; }
        }

        public BaseRow this[int index]
        {
            get { return _rows[index]; }
        }

        public void Add(BaseRow row)
        {
            _rows.Add(row);
            _grid.LayoutChanged();
        }

        // A pending edit is committed first; the focused row is cleared.
        public void Clear()
        {
            _grid.CloseEditor();
            _rows.Clear();
            _grid.FocusedRow = null;
            _grid.LayoutChanged();
        }

        public IEnumerator<BaseRow> GetEnumerator()
        {
            return _rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class VGridControl : Control, ISupportInitialize
    {
        // The borderless table fills the grid, so both share client coordinates.
        private readonly TableLayoutPanel _table = new TableLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, ColumnCount = 2 };
        private BaseRow _focusedRow;
        private EditorRow _pendingRow;
        private int _updateCount;
        private Font _boldFont;

        public VGridControl()
        {
            Rows = new VGridRows(this);
            Controls.Add(_table);
            ForwardMouse(_table);
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event CustomDrawRowHeaderCellEventHandler CustomDrawRowHeaderCell;
        public event CellValueChangedEventHandler CellValueChanged;
        public event PopupMenuShowingEventHandler PopupMenuShowing;

        public VGridRows Rows { get; }
        public VGridViewInfo ViewInfo { get; } = new VGridViewInfo();
        public LayoutViewStyle LayoutStyle { get; set; }
        public int FocusedRecord { get; set; }

        // Caption and editor columns share the width in the ratio RowHeaderWidth : RecordWidth.
        public int RecordWidth { get; set; } = 100;
        public int RowHeaderWidth { get; set; } = 100;
        public int RowHeaderWidthChangeStep { get; set; }

        // The focused row's caption is bold.
        public BaseRow FocusedRow
        {
            get { return _focusedRow; }
            set
            {
                if (value == _focusedRow)
                    return;
                BaseRow oldRow = _focusedRow;
                _focusedRow = value;
                if (_boldFont == null)
                    _boldFont = new Font(Font, FontStyle.Bold);
                foreach (BaseRow row in Rows.Where(r => r.Header != null))
                    row.Header.Font = row == value ? _boldFont : Font;
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(value, oldRow));
            }
        }

        public void BeginUpdate()
        {
            _updateCount++;
        }

        public void EndUpdate()
        {
            _updateCount = Math.Max(0, _updateCount - 1);
            LayoutChanged();
        }

        void ISupportInitialize.BeginInit()
        {
            BeginUpdate();
        }

        void ISupportInitialize.EndInit()
        {
            EndUpdate();
        }

        // Commits the value the user changed in an editor that is still open, unless the editor's validation
        // refuses it.
        public void CloseEditor()
        {
            if (_pendingRow != null && (!(_pendingRow.Editor is BaseEdit edit) || edit.DoValidate()))
                Commit(_pendingRow);
        }

        public VGridHitInfo CalcHitInfo(Point point)
        {
            return new VGridHitInfo(Rows.FirstOrDefault(r => r.Header != null && point.Y >= r.Header.Top && point.Y <= r.Header.Bottom));
        }

        // Builds the caption and editor of every row again (after the last EndUpdate).
        public void LayoutChanged()
        {
            if (_updateCount > 0)
                return;
            CloseEditor();
            _table.SuspendLayout();
            foreach (Control control in _table.Controls.Cast<Control>().ToArray())
                control.Dispose();
            _table.ColumnStyles.Clear();
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, RowHeaderWidth));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, RecordWidth));
            _table.RowStyles.Clear();
            int line = 0;
            foreach (EditorRow row in Rows.OfType<EditorRow>())
            {
                _table.RowStyles.Add(new RowStyle(SizeType.Absolute, Font.Height + 10));
                row.Header = new Label { Text = row.Properties.Caption, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true, Margin = new Padding(0, 0, 1, 1) };
                row.Header.Font = row == _focusedRow ? _boldFont : Font;
                row.Editor = CreateEditor(row);
                row.Editor.Dock = DockStyle.Fill;
                // The editor's cell keeps room on its right for an error icon placed beside the editor.
                Panel cell = new Panel { Dock = DockStyle.Fill, Margin = new Padding(0, 0, 0, 1), Padding = new Padding(0, 0, 18, 0) };
                cell.Controls.Add(row.Editor);
                ForwardMouse(row.Header);
                ForwardMouse(cell);
                ForwardMouse(row.Editor);
                _table.Controls.Add(row.Header, 0, line);
                _table.Controls.Add(cell, 1, line++);
                Decorate(row);
            }
            // The last line takes up the rest of the height.
            _table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            _table.RowCount = line + 1;
            _table.ResumeLayout();
        }

        private Control CreateEditor(EditorRow row)
        {
            RowProperties properties = row.Properties;
            Control editor;
            if (properties.RowEdit == null)
            {
                editor = new TextBox { Text = Convert.ToString(properties.Value), ReadOnly = properties.ReadOnly };
                editor.TextChanged += (s, e) => _pendingRow = row;
            }
            else
            {
                if (properties.ReadOnly)
                    properties.RowEdit.ReadOnly = true;
                BaseEdit edit = properties.RowEdit.CreateEditor();
                edit.EditValue = properties.Value;
                edit.EditValueChanged += (s, e) => _pendingRow = row;
                editor = edit;
            }
            editor.Enter += (s, e) => FocusedRow = row;
            // An editor may leave validation to the inner control that takes its focus.
            foreach (Control part in editor.Controls.Cast<Control>().Append(editor))
                part.Validated += (s, e) => { if (_pendingRow == row) Commit(row); };
            return editor;
        }

        private void Commit(EditorRow row)
        {
            _pendingRow = null;
            BaseEdit edit = row.Editor as BaseEdit;
            object value = edit != null ? edit.EditValue : row.Editor.Text;
            if (row.Properties.ReadOnly || Equals(value, row.Properties.Value))
                return;
            row.Properties.Value = value;
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(row, value));
            Decorate(row);
        }

        // Paints the caption background CustomDrawRowHeaderCell gives in BackColor2.
        private void Decorate(BaseRow row)
        {
            if (row.Header == null)
                return;
            CustomDrawRowHeaderCellEventArgs args = new CustomDrawRowHeaderCellEventArgs(row, new AppearanceObject { BackColor = BackColor });
            CustomDrawRowHeaderCell?.Invoke(this, args);
            row.Header.BackColor = args.Appearance.BackColor2.IsEmpty ? args.Appearance.BackColor : args.Appearance.BackColor2;
        }

        private void ForwardMouse(Control control)
        {
            control.MouseClick += (s, e) => Forward(control, e, false);
            control.MouseDoubleClick += (s, e) => Forward(control, e, true);
        }

        // Raises the grid's MouseClick or MouseDoubleClick in grid coordinates. A left click on a caption focuses
        // the row's editor; a right click raises PopupMenuShowing and shows the menu's items.
        private void Forward(Control control, MouseEventArgs e, bool doubleClick)
        {
            Point point = e.Location;
            for (Control part = control; part != _table; part = part.Parent)
                point.Offset(part.Location);
            MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks, point.X, point.Y, e.Delta);
            if (doubleClick)
            {
                OnMouseDoubleClick(args);
                return;
            }
            EditorRow row = CalcHitInfo(point).Row as EditorRow;
            if (e.Button == MouseButtons.Left && row != null && control == row.Header)
            {
                FocusedRow = row;
                row.Editor.Focus();
            }
            OnMouseClick(args);
            if (e.Button == MouseButtons.Right)
            {
                DXPopupMenu menu = new DXPopupMenu();
                PopupMenuShowing?.Invoke(this, new PopupMenuShowingEventArgs(menu, row));
                menu.ShowAt(this, point);
            }
        }
    }
}

namespace DevExpress.XtraVerticalGrid.Rows
{
    public class BaseRow
    {
        internal Label Header;
        internal Control Editor;

        public object Tag { get; set; }
    }

    public class EditorRow : BaseRow
    {
        public EditorRow(string fieldName)
        {
            Properties = new RowProperties { Caption = fieldName };
        }

        public RowProperties Properties { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class RowProperties
    {
        public string Caption { get; set; }
        public object Value { get; set; }
        public bool ReadOnly { get; set; }
        public RepositoryItem RowEdit { get; set; }
    }
}

namespace DevExpress.XtraVerticalGrid.Events
{
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
    public delegate void CustomDrawRowHeaderCellEventHandler(object sender, CustomDrawRowHeaderCellEventArgs e);
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(BaseRow row, BaseRow oldRow)
        {
            Row = row;
        }

        public BaseRow Row { get; }
    }

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(BaseRow row, object value)
        {
            Row = row;
            Value = value;
        }

        public BaseRow Row { get; }
        public object Value { get; }
    }

    public class CustomDrawRowHeaderCellEventArgs : EventArgs
    {
        public CustomDrawRowHeaderCellEventArgs(BaseRow row, AppearanceObject appearance)
        {
            Row = row;
            Appearance = appearance;
        }

        public BaseRow Row { get; }
        public AppearanceObject Appearance { get; }
    }

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(DXPopupMenu menu, BaseRow row)
        {
            Menu = menu;
            Row = row;
        }

        public DXPopupMenu Menu { get; }
        public BaseRow Row { get; }
    }
}
