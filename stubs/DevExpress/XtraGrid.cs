// Stand-in for the DevExpress WinForms DevExpress.XtraGrid, DevExpress.XtraGrid.Columns, DevExpress.XtraGrid.Views.Base,
// DevExpress.XtraGrid.Views.Grid and DevExpress.Data namespaces used by src/ConfigManager2, written from its callers.
// The grid is a scrolling panel with one row per item of the bound list; each visible column shows the value of its
// FieldName property, in an editor made by its ColumnEdit item when it has one, otherwise in a label.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.Data
{
    public enum UnboundColumnType
    {
        String
    }
}

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Each cell here is its own child control, an editor made by ColumnEdit.CreateEditor or a
    /// Label, and no column headers, group panel or row indicator are drawn whatever OptionsView
    /// says; the real GridControl paints its cells and headers itself and opens an editor only for
    /// the cell being edited.
    /// </summary>
    public class GridControl : Panel, ISupportInitialize
    {
        private const int RowHeight = 22;
        private readonly List<Control> _cells = new List<Control>();
        private object _dataSource;
        private BaseView _mainView;

        public GridControl()
        {
            AutoScroll = true;
            BorderStyle = BorderStyle.FixedSingle;
        }

        public BaseView MainView
        {
            get { return _mainView; }
            set
            {
                _mainView = value;
                if (value != null)
                {
                    value.GridControl = this;
                }
                RefreshRows();
            }
        }

        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        /// <summary>The list shown; an IBindingList is followed through its ListChanged event.</summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                var old = _dataSource as IBindingList;
                if (old != null)
                {
                    old.ListChanged -= OnListChanged;
                }
                _dataSource = value;
                var list = value as IBindingList;
                if (list != null)
                {
                    list.ListChanged += OnListChanged;
                }
                RefreshRows();
            }
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            RefreshRows();
        }

        /// <summary>Shows the current rows, reusing the cells already made and dropping the surplus.</summary>
        internal void RefreshRows()
        {
            var view = _mainView as GridView;
            var columns = view == null ? new List<GridColumn>()
                : view.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            // Only an IEnumerable source gives rows here, so a DataTable, which the real grid
            // accepts as an IListSource, shows none. Values are read by reflection, so fields
            // exposed only through type descriptors come out empty.
            var rows = (_dataSource as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
            var count = rows.Count * columns.Count;
            while (_cells.Count > count)
            {
                // The removed cell may be the one whose button is being handled, so it is only taken out here.
                Controls.Remove(_cells[_cells.Count - 1]);
                _cells.RemoveAt(_cells.Count - 1);
            }
            for (var i = 0; i < count; i++)
            {
                var column = columns[i % columns.Count];
                if (i == _cells.Count)
                {
                    _cells.Add(column.ColumnEdit != null ? column.ColumnEdit.CreateEditor() : (Control)new Label());
                    Controls.Add(_cells[i]);
                }
                var row = rows[i / columns.Count];
                var value = row?.GetType().GetProperty(column.FieldName ?? string.Empty)?.GetValue(row, null);
                // Text typed into a cell editor is never written back to the row object, whereas
                // the real grid posts edited values to the data source.
                _cells[i].Text = value?.ToString() ?? string.Empty;
                _cells[i].Enabled = !view.OptionsBehavior.ReadOnly;
            }
            PlaceCells(columns.Count);
        }

        private void PlaceCells(int columnCount)
        {
            if (columnCount == 0)
            {
                return;
            }
            var width = ClientSize.Width / columnCount;
            for (var i = 0; i < _cells.Count; i++)
            {
                _cells[i].Bounds = new Rectangle(i % columnCount * width + AutoScrollPosition.X,
                    i / columnCount * RowHeight + AutoScrollPosition.Y, width, RowHeight);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            var view = _mainView as GridView;
            PlaceCells(view == null ? 0 : view.Columns.Count(c => c.Visible));
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum
    {
        ShowAlways
    }

    public class BaseView : ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridViewOptionsView
    {
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
    }

    public class GridViewOptionsBehavior
    {
        private readonly GridView _view;
        private bool _readOnly;

        internal GridViewOptionsBehavior(GridView view)
        {
            _view = view;
        }

        /// <summary>Read-only rows have their cells disabled, so neither their text nor their buttons can be used.</summary>
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                _view.GridControl?.RefreshRows();
            }
        }
    }

    public class GridView : BaseView
    {
        public GridView()
        {
            OptionsBehavior = new GridViewOptionsBehavior(this);
        }

        public List<GridColumn> Columns { get; } = new List<GridColumn>();
        public GridViewOptionsView OptionsView { get; } = new GridViewOptionsView();
        public GridViewOptionsBehavior OptionsBehavior { get; }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public DevExpress.Utils.DefaultBoolean AllowGroup { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowMerge { get; set; }
        public bool AllowMove { get; set; } = true;
        public bool AllowShowHide { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool ShowCaption { get; set; } = true;
    }

    public class OptionsColumnFilter
    {
        public bool AllowAutoFilter { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
    }

    public class GridColumn
    {
        public DevExpress.Utils.AppearanceObject AppearanceCell { get; } = new DevExpress.Utils.AppearanceObject();
        public string Caption { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        public bool Visible { get; set; } = true;
        public int VisibleIndex { get; set; }
    }
}
