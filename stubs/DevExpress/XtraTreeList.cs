// Stand-in for the DevExpress WinForms DevExpress.XtraTreeList, .Columns, .Menu, .Nodes and .Nodes.Operations
// namespaces used by src/ConfigManager2, written from its callers. The TreeList holds its own tree of nodes (the
// first value of a node is its text) and shows it in an inner TreeView, rebuilt after each change of structure
// (or once at the end of an update). User actions on the TreeView become the TreeList's focus, check, collapse,
// popup-menu and double-click events; values set by code raise only the focus event.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace DevExpress.XtraTreeList
{
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public delegate void CheckNodeEventHandler(object sender, CheckNodeEventArgs e);
    public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);
    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; }
    }

    public class CheckNodeEventArgs : NodeEventArgs
    {
        public CheckNodeEventArgs(TreeListNode node, CheckState prevState, CheckState state) : base(node)
        {
            PrevState = prevState;
            State = state;
        }

        public CheckState PrevState { get; }
        public CheckState State { get; set; }
    }

    public class BeforeCollapseEventArgs : NodeEventArgs
    {
        public BeforeCollapseEventArgs(TreeListNode node) : base(node)
        {
        }

        public bool CanCollapse { get; set; } = true;
    }

    public class CustomDrawNodeCellEventArgs : NodeEventArgs
    {
        public CustomDrawNodeCellEventArgs(TreeListNode node, AppearanceObject appearance) : base(node)
        {
            Appearance = appearance;
        }

        public AppearanceObject Appearance { get; }
    }

    public class CellValueChangedEventArgs : NodeEventArgs
    {
        public CellValueChangedEventArgs(TreeListNode node, object value) : base(node)
        {
            Value = value;
        }

        public object Value { get; }
    }

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(DXPopupMenu menu, Point point)
        {
            Menu = menu;
            Point = point;
        }

        public DXPopupMenu Menu { get; }
        public Point Point { get; }
    }

    public class TreeListHitInfo
    {
        public TreeListHitInfo(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; }
    }

    public enum LineStyle
    {
        None
    }

    public class TreeListOptionsView
    {
        private readonly TreeList _treeList;
        private bool _showCheckBoxes;

        internal TreeListOptionsView(TreeList treeList)
        {
            _treeList = treeList;
        }

        public bool ShowCheckBoxes
        {
            get { return _showCheckBoxes; }
            set { _showCheckBoxes = value; _treeList.Rebuild(); }
        }

        // Read when the view is rebuilt: false hides the expand buttons.
        public bool ShowButtons { get; set; } = true;
        /// <summary>
        /// ShowColumns, ShowHorzLines, ShowIndicator and ShowVertLines are stored but never read,
        /// so they change nothing in the view, unlike DevExpress, where they show or hide the
        /// column headers, the grid lines and the indicator column.
        /// </summary>
        public bool ShowColumns { get; set; }
        public bool ShowHorzLines { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ShowVertLines { get; set; }
    }

    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; }
    }

    public class TreeListOptionsMenu
    {
        /// <summary>
        /// EnableFooterMenu is stored only and no footer menu exists here, unlike DevExpress, where
        /// it turns the footer's popup menu on or off.
        /// </summary>
        public bool EnableFooterMenu { get; set; }
    }

    public class TreeListOptionsPrint
    {
        /// <summary>
        /// These print options are stored only and nothing here prints, unlike DevExpress, where
        /// they shape the printed tree.
        /// </summary>
        public bool PrintHorzLines { get; set; }
        public bool PrintPageHeader { get; set; }
        public bool PrintVertLines { get; set; }
    }

    public class TreeListOptionsSelection
    {
        /// <summary>
        /// These selection options are stored but never read, so they change nothing, unlike
        /// DevExpress, where they change how the focused cell and the selection are drawn.
        /// </summary>
        public bool EnableAppearanceFocusedCell { get; set; }
        public bool UseIndicatorForSelection { get; set; }
    }

    // Visits every node of the tree, parents before their children.
    public class TreeListNodesIterator
    {
        private readonly TreeList _treeList;

        internal TreeListNodesIterator(TreeList treeList)
        {
            _treeList = treeList;
        }

        public void DoOperation(Action<TreeListNode> operation)
        {
            Visit(_treeList.Nodes, operation);
        }

        public void DoOperation(TreeListOperation operation)
        {
            DoOperation(operation.Execute);
        }

        private static void Visit(TreeListNodes nodes, Action<TreeListNode> operation)
        {
            foreach (TreeListNode node in nodes.List.ToArray())
            {
                operation(node);
                Visit(node.Nodes, operation);
            }
        }
    }

    public class TreeList : Control, ISupportInitialize
    {
        private readonly TreeView _view = new TreeView { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, HideSelection = false };
        private TreeListNode _focusedNode;
        private int _updateCount;
        private int _topIndex = -1;
        private bool _quiet;

        public TreeList()
        {
            Nodes = new TreeListNodes(this);
            NodesIterator = new TreeListNodesIterator(this);
            OptionsView = new TreeListOptionsView(this);
            Controls.Add(_view);
            // The borderless TreeView fills the TreeList, so both share client coordinates.
            _view.AfterSelect += (s, e) => { if (!_quiet) FocusedNode = (TreeListNode)e.Node.Tag; };
            _view.AfterCheck += (s, e) => { if (!_quiet) UserCheck((TreeListNode)e.Node.Tag, e.Node.Checked); };
            _view.AfterExpand += (s, e) => { if (!_quiet) ((TreeListNode)e.Node.Tag).Expanded = true; };
            _view.AfterCollapse += (s, e) => { if (!_quiet) ((TreeListNode)e.Node.Tag).Expanded = false; };
            _view.BeforeCollapse += (s, e) =>
            {
                if (_quiet)
                    return;
                BeforeCollapseEventArgs args = new BeforeCollapseEventArgs((TreeListNode)e.Node.Tag);
                BeforeCollapse?.Invoke(this, args);
                e.Cancel = !args.CanCollapse;
            };
            _view.NodeMouseClick += (s, e) =>
            {
                if (e.Button != MouseButtons.Right)
                    return;
                TreeListNodeMenu menu = new TreeListNodeMenu((TreeListNode)e.Node.Tag);
                PopupMenuShowing?.Invoke(this, new PopupMenuShowingEventArgs(menu, e.Location));
                menu.ShowAt(_view, e.Location);
            };
            _view.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
        }

        public event BeforeCollapseEventHandler BeforeCollapse;
        public event NodeEventHandler AfterFocusNode;
        public event CheckNodeEventHandler BeforeCheckNode;
        public event NodeEventHandler AfterCheckNode;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
#pragma warning disable CS0067 // Never raised: nodes are not edited in place (OptionsBehavior.Editable is kept only).
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event CellValueChangedEventHandler CellValueChanged;
#pragma warning restore CS0067

        public TreeListNodes Nodes { get; }
        public TreeListColumnCollection Columns { get; } = new TreeListColumnCollection();
        public TreeListNodesIterator NodesIterator { get; }
        public TreeListOptionsView OptionsView { get; }
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsPrint OptionsPrint { get; } = new TreeListOptionsPrint();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        /// <summary>
        /// LookAndFeel is never applied to the inner TreeView, so it changes nothing, unlike
        /// DevExpress, where it sets the skin the TreeList is painted with.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        /// <summary>
        /// TreeLineStyle is stored but never read, and the inner TreeView keeps its default lines
        /// between nodes, so setting None hides no lines here, unlike DevExpress, whose TreeList
        /// draws its tree lines in the chosen style.
        /// </summary>
        public LineStyle TreeLineStyle { get; set; }

        public ImageList SelectImageList
        {
            get { return _view.ImageList; }
            set { _view.ImageList = value; }
        }

        // Setting a node that is not (or no longer) in this tree changes nothing.
        public TreeListNode FocusedNode
        {
            get { return _focusedNode; }
            set
            {
                if (value == _focusedNode || (value != null && !Contains(value)))
                    return;
                _focusedNode = value;
                if (_updateCount == 0)
                    Quiet(() => _view.SelectedNode = value?.ViewNode);
                AfterFocusNode?.Invoke(this, new NodeEventArgs(value));
            }
        }

        // The selection is the focused node.
        public IList<TreeListNode> Selection
        {
            // The selection holds at most the focused node, unlike DevExpress, where it can hold
            // several selected nodes.
            get { return _focusedNode == null ? new TreeListNode[0] : new[] { _focusedNode }; }
        }

        // Index of the first shown node among the nodes whose parents are expanded.
        public int TopVisibleNodeIndex
        {
            get { return _view.TopNode == null ? 0 : Math.Max(0, VisibleNodes().IndexOf((TreeListNode)_view.TopNode.Tag)); }
            set
            {
                _topIndex = value;
                if (_updateCount == 0)
                    ApplyTopIndex();
            }
        }

        public TreeListNode AppendNode(object[] values, TreeListNode parent, object tag)
        {
            TreeListNode node = new TreeListNode(this, parent, values, tag);
            (parent == null ? Nodes : parent.Nodes).List.Add(node);
            StructureChanged();
            return node;
        }

        public void DeleteNode(TreeListNode node)
        {
            (node.ParentNode == null ? Nodes : node.ParentNode.Nodes).List.Remove(node);
            StructureChanged();
        }

        public void ExpandAll()
        {
            NodesIterator.DoOperation(node => node.Expanded = true);
            Rebuild();
        }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            return new TreeListHitInfo(_view.GetNodeAt(point)?.Tag as TreeListNode);
        }

        public void BeginUpdate()
        {
            _updateCount++;
        }

        public void EndUpdate()
        {
            _updateCount = Math.Max(0, _updateCount - 1);
            Rebuild();
        }

        public void BeginUnboundLoad()
        {
            BeginUpdate();
        }

        public void EndUnboundLoad()
        {
            EndUpdate();
        }

        void ISupportInitialize.BeginInit()
        {
            BeginUpdate();
        }

        void ISupportInitialize.EndInit()
        {
            EndUpdate();
        }

        // Raises CustomDrawNodeCell again for every node.
        public override void Refresh()
        {
            NodesIterator.DoOperation(Decorate);
            base.Refresh();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _view.Focus();
        }

        // A focused node that left the tree loses the focus; a tree without a focused node focuses its first node.
        internal void StructureChanged()
        {
            if (_focusedNode != null && !Contains(_focusedNode))
                _focusedNode = null;
            Rebuild();
            if (_focusedNode == null && Nodes.Count > 0)
                FocusedNode = Nodes[0];
        }

        internal void Rebuild()
        {
            if (_updateCount > 0)
                return;
            Quiet(() =>
            {
                _view.BeginUpdate();
                _view.CheckBoxes = OptionsView.ShowCheckBoxes;
                _view.ShowPlusMinus = _view.ShowRootLines = OptionsView.ShowButtons;
                _view.Nodes.Clear();
                foreach (TreeListNode node in Nodes)
                    _view.Nodes.Add(Build(node));
                NodesIterator.DoOperation(node => { if (node.Expanded) node.ViewNode.Expand(); });
                _view.SelectedNode = _focusedNode?.ViewNode;
                _view.EndUpdate();
                ApplyTopIndex();
            });
        }

        // Copies the node's text, images and check state to its TreeView node, and paints the background
        // CustomDrawNodeCell gives it in BackColor2.
        internal void Decorate(TreeListNode node)
        {
            TreeNode viewNode = node.ViewNode;
            if (viewNode == null)
                return;
            Quiet(() =>
            {
                viewNode.Text = node.Text;
                viewNode.ImageIndex = node.ImageIndex;
                viewNode.SelectedImageIndex = node.SelectImageIndex < 0 ? node.ImageIndex : node.SelectImageIndex;
                viewNode.Checked = node.Checked;
                CustomDrawNodeCellEventArgs args = new CustomDrawNodeCellEventArgs(node, new AppearanceObject { BackColor = _view.BackColor });
                CustomDrawNodeCell?.Invoke(this, args);
                viewNode.BackColor = args.Appearance.BackColor2 == args.Appearance.BackColor ? Color.Empty : args.Appearance.BackColor2;
            });
        }

        private TreeNode Build(TreeListNode node)
        {
            node.ViewNode = new TreeNode { Tag = node };
            Decorate(node);
            foreach (TreeListNode child in node.Nodes)
                node.ViewNode.Nodes.Add(Build(child));
            return node.ViewNode;
        }

        // A user click on a check box: the handler of BeforeCheckNode may change the new state.
        private void UserCheck(TreeListNode node, bool isChecked)
        {
            CheckNodeEventArgs args = new CheckNodeEventArgs(node, node.CheckState, isChecked ? CheckState.Checked : CheckState.Unchecked);
            BeforeCheckNode?.Invoke(this, args);
            node.CheckState = args.State;
            AfterCheckNode?.Invoke(this, new NodeEventArgs(node));
        }

        private bool Contains(TreeListNode node)
        {
            return node.TreeList == this && (node.ParentNode == null ? Nodes.List.Contains(node) : node.ParentNode.Nodes.List.Contains(node) && Contains(node.ParentNode));
        }

        private List<TreeListNode> VisibleNodes()
        {
            List<TreeListNode> list = new List<TreeListNode>();
            Action<TreeListNodes> add = null;
            add = nodes =>
            {
                foreach (TreeListNode node in nodes)
                {
                    list.Add(node);
                    if (node.Expanded)
                        add(node.Nodes);
                }
            };
            add(Nodes);
            return list;
        }

        private void ApplyTopIndex()
        {
            List<TreeListNode> visible = VisibleNodes();
            if (_topIndex >= 0 && _topIndex < visible.Count && visible[_topIndex].ViewNode != null)
                _view.TopNode = visible[_topIndex].ViewNode;
            _topIndex = -1;
        }

        // Runs a change of the TreeView without turning the TreeView's events into TreeList events.
        private void Quiet(Action action)
        {
            bool quiet = _quiet;
            _quiet = true;
            try
            {
                action();
            }
            finally
            {
                _quiet = quiet;
            }
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        /// <summary>
        /// The properties of a column are stored only and no columns are drawn, unlike DevExpress,
        /// which shows a cell for each visible column; only the first value of a node is shown
        /// here, as its text.
        /// </summary>
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public int MinWidth { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
    }

    public class TreeListColumnCollection : List<TreeListColumn>
    {
        public TreeListColumn Add()
        {
            TreeListColumn column = new TreeListColumn();
            Add(column);
            return column;
        }
    }
}

namespace DevExpress.XtraTreeList.Menu
{
    // The popup menu of a node.
    public class TreeListNodeMenu : DXPopupMenu
    {
        public TreeListNodeMenu(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNodes : IEnumerable
    {
        internal readonly List<TreeListNode> List = new List<TreeListNode>();
        private readonly TreeList _treeList;

        internal TreeListNodes(TreeList treeList)
        {
            _treeList = treeList;
        }

        public int Count
        {
            get { return List.Count; }
        }

        public TreeListNode this[int index]
        {
            get { return List[index]; }
        }

        public void Clear()
        {
            List.Clear();
            _treeList.StructureChanged();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return List.GetEnumerator();
        }
    }

    public class TreeListNode
    {
        private object[] _values;
        private int _imageIndex = -1;
        private int _selectImageIndex = -1;
        private CheckState _checkState;
        internal readonly TreeList TreeList;
        internal TreeNode ViewNode;
        internal bool Expanded;

        internal TreeListNode(TreeList treeList, TreeListNode parent, object[] values, object tag)
        {
            TreeList = treeList;
            ParentNode = parent;
            _values = values ?? new object[0];
            Tag = tag;
            Nodes = new TreeListNodes(treeList);
        }

        public object Tag { get; set; }
        public TreeListNode ParentNode { get; }
        public TreeListNodes Nodes { get; }

        public TreeListNode RootNode
        {
            get { return ParentNode == null ? this : ParentNode.RootNode; }
        }

        public bool HasChildren
        {
            get { return Nodes.Count > 0; }
        }

        public int ImageIndex
        {
            get { return _imageIndex; }
            set { _imageIndex = value; TreeList.Decorate(this); }
        }

        // -1 shows ImageIndex also while the node is selected.
        public int SelectImageIndex
        {
            get { return _selectImageIndex; }
            set { _selectImageIndex = value; TreeList.Decorate(this); }
        }

        public CheckState CheckState
        {
            get { return _checkState; }
            set { _checkState = value; TreeList.Decorate(this); }
        }

        public bool Checked
        {
            get { return _checkState == CheckState.Checked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        // Selecting a node focuses it.
        public bool Selected
        {
            get { return TreeList.FocusedNode == this; }
            // Setting false is ignored here, unlike DevExpress, where it takes the node out of the
            // selection.
            set
            {
                if (value)
                    TreeList.FocusedNode = this;
            }
        }

        internal string Text
        {
            get { return _values.Length > 0 ? Convert.ToString(_values[0]) : string.Empty; }
        }

        public void SetValue(TreeListColumn column, object value)
        {
            int index = Math.Max(0, TreeList.Columns.IndexOf(column));
            if (index >= _values.Length)
                Array.Resize(ref _values, index + 1);
            _values[index] = value;
            TreeList.Decorate(this);
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    // An operation run on each node by TreeList.NodesIterator.
    public class TreeListOperation
    {
        public virtual void Execute(TreeListNode node)
        {
        }
    }
}
