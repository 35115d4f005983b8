/*
 * Shows a configuration model from a ConfigManager2 as a tree of groups on the left and a vertical
 * property grid of the focused group's items on the right, with a localized description panel
 * under the grid. CreateTree rebuilds the tree from the manager's RootNode. Focusing a node calls
 * RefreshGrid, which builds one editor row per item, and focusing a row fills the description.
 * Grid edits write text back into each item's Value, record the item in EditedItemInfos and set
 * IsModified. Context menus and double-clicks open dialogs that add, edit or delete groups and
 * items through the manager, after which the tree or grid is rebuilt. Check boxes propagate down
 * to descendants and up to ancestors, and TreeListUpdateState then notifies the host.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.LookAndFeel;

using LORRIVEX.Logging;
using LORRIVEX.Utils.ConfigurationManager.ConfigManager2;
using LORRIVEX.Utils.ConfigurationManager.ConfigManager2.LastOperations;
using LORRIVEX.Utils.ConfigurationManager.Properties;

namespace LORRIVEX.Utils.ConfigManager2 {
	public class ConfigEditor : XtraUserControl {
		/// <summary>
		/// Stays null until a manager is assigned; the ConfigManager getter throws while it is
		/// null, so members that must not throw read this field directly.
		/// </summary>
		private ConfigManager2 _configManager;
		private SplitContainerControl splitContainerControl1;
		private TreeList treeList;
		private DevExpress.XtraTreeList.Columns.TreeListColumn uiGroupColumn;
		private SplitContainerControl splitContainerControl2;
		private VGridControl vGridControl;
		private LayoutControl layoutControl1;
		private LabelControl descriptionLabel;
		private LabelControl descriptionCaption;
		private LayoutControlGroup layoutControlGroup1;
		private LayoutControlItem layoutControlItem1;
		private LayoutControlItem layoutControlItem2;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Parameterless signature of TreeListUpdateState, raised after a user changes a node's
		/// check state.
		/// </summary>
		public delegate void TreeListUpdateStateHandler();

		/// <summary>
		/// The collections are created before InitializeComponent and Initialize, so they are never
		/// null. SubMenuList compares keys ignoring case under the current culture, so "Device" and
		/// "device" are one key.
		/// </summary>
		public ConfigEditor() {
			SubMenuList = new Dictionary<string, ConfigurationGroupInfo>(StringComparer.CurrentCultureIgnoreCase);
			EditedItemInfos = new List<ConfigurationItemInfo>();

			InitializeComponent();
			Initialize();
		}

		/// <summary>
		/// For JSON configurations structural editing is switched off after the manager is set; the
		/// public setter still lets a host change it later.
		/// </summary>
		public ConfigEditor(ConfigManager2 manager) : this() {
			ConfigManager = manager;
			if( ConfigManager.ConfigType == ConfigurationType.JSON ) {
				AllowModifyStructure = false;
			}
		}

		public ConfigManager2 ConfigManager
		{
			get
			{
				// Throwing here instead of returning null makes any member that reads
				// ConfigManager fail before a manager is assigned.
				if (_configManager == null)
					throw new NullReferenceException("The ConfigManager is not set");
				return _configManager;
			}
			set
			{
				// The validation handler is attached only when the value changes and only if
				// RootNode already exists at that moment; a manager whose RootNode is null gets no
				// subscription.
				if (_configManager != value)
				{
					_configManager = value;
					if (_configManager != null && _configManager.RootNode != null)
					{
						_configManager.RootNode.ValidationErrorsChanged += RootNode_ValidationErrorsChanged;
					}
				}
			}
		}

		/// <summary>
		/// Maps a group ElementName to a group template. When the right-clicked group's ElementName
		/// is a key, the tree menu gains an "Add New &lt;DisplayName&gt;" entry that appends the
		/// template as a child tree node through AddChildNode.
		/// </summary>
		public Dictionary<String, ConfigurationGroupInfo> SubMenuList {
			get;
			protected set;
		}

		/// <summary>
		/// While false (the default), RefreshGrid makes every row read-only and the item editor
		/// dialog opens read-only.
		/// </summary>
		public bool AllowModifyValue {
			get;
			set;
		}

		/// <summary>
		/// Gates the grid's Add/Edit/Delete Property menu and double-click editing of items and
		/// groups; the tree's group menu also opens for a group whose AllowEdit is true.
		/// </summary>
		public bool AllowModifyStructure {
			get;
			set;
		}

		public bool ShowCheckBoxes {
			get {
				return treeList.OptionsView.ShowCheckBoxes;
			}
			set {
				treeList.OptionsView.ShowCheckBoxes = value;
			}
		}

		/// <summary>
		/// The cast assumes the focused node carries a ConfigurationGroupInfo tag, as every node
		/// built by CreateTree and AddChildNode does.
		/// </summary>
		public ConfigurationGroupInfo SelectedGroup
		{
			get {
				return (ConfigurationGroupInfo)treeList.FocusedNode.Tag;
			}
			
		}
		
		public TreeListNode FocusedNode {
			get {
				return this.treeList.FocusedNode;
			}
		}

		/// <summary>
		/// Each item edited in the grid appears here once; ResetModifiedFlag clears IsModified but
		/// leaves this list unchanged.
		/// </summary>
		public IList<ConfigurationItemInfo> EditedItemInfos {
			get;
			protected set;
		}

		/// <summary>
		/// Reads the field rather than the throwing property, so it returns false when no manager
		/// or root node exists.
		/// </summary>
		public bool HasValidationErrors {
			get {
				bool retVal = false;
				if (_configManager != null && _configManager.RootNode != null) {
					retVal = _configManager.RootNode.ValidationFailedOnParsing;
				}
				return retVal;
			}
		}

		/// <summary>
		/// Only grid cell edits set this; adding, editing or deleting items and groups through the
		/// dialogs leaves it unchanged.
		/// </summary>
		public bool IsModified {
			get;
			private set;
		}

		/// <summary>
		/// Caption template for leaf groups, holding placeholders such as {name} or {name:default};
		/// see CreateDisplayName.
		/// </summary>
		private string _displayNameMask = null;
		public string DisplayNameMask {
			get
			{
				return _displayNameMask;
			}
			set
			{
				_displayNameMask = value;
			}
		}

		public event TreeListUpdateStateHandler TreeListUpdateState;

		/// <summary>
		/// Appends a node tagged with the group, then recurses into child groups. Image indexes
		/// follow the list built in Initialize: 3 when the group has both child groups and items, 0
		/// when it has only child groups, 2 when it has no child groups. Captions come from
		/// CreateDisplayName, so the mask applies only to leaves.
		/// </summary>
		public void AddChildNode(ConfigurationGroupInfo node, TreeListNode parent) {
			TreeListNode n;

			string displayName = CreateDisplayName(node);

			n = treeList.AppendNode(new object[] { displayName }, parent, node);
			if (node.GroupNodes.Count > 0) {
				if (node.FieldNodes.Count > 0) {
					n.ImageIndex = 3;
				} else {
					n.ImageIndex = 0;
				}

				foreach (ConfigurationGroupInfo childGroup in node.GroupNodes) {
					AddChildNode(childGroup, n);
				}
			} else {
				n.ImageIndex = 2;
			}
		}


		/// <summary>
		/// Rebuilds the whole tree from the manager's model. The scroll position and first selected
		/// node are saved before ClearTree, and BeginUpdate with BeginUnboundLoad batch the node
		/// inserts into a single redraw.
		/// </summary>
		public void CreateTree() {
			// save state
			int topVisibleNode = this.treeList.TopVisibleNodeIndex;
			TreeListNode selectedNode = treeList.Selection.Count > 0 ? treeList.Selection[0] : null;

            this.treeList.BeginUpdate();
			this.treeList.BeginUnboundLoad();
			
			try {
				ClearTree();

				// Captions are written into column index 0, here and later in
				// ConfigurationItemInfo_ConfigurationItemChanged; the header is hidden because
				// ShowColumns is off.
				treeList.Columns.Add();
				treeList.Columns[0].Caption = "Config";
				treeList.Columns[0].VisibleIndex = 0;

				ConfigurationGroupInfo root = ConfigManager.RootNode;
				// The root caption is its plain DisplayName without the mask, and the root only
				// gets an explicit image when it holds items.
				TreeListNode n = treeList.AppendNode(new object[] { root.DisplayName }, null, root);
				if (root.FieldNodes.Count > 0) {
					n.ImageIndex = 3;
				}
				foreach (ConfigurationGroupInfo group in root.GroupNodes) {
					this.AddChildNode(group, n);
				}

				// BeforeCollapse forbids collapsing, so the tree stays fully expanded.
				treeList.ExpandAll();
				this.vGridControl.FocusedRow = null;
				if (selectedNode != null)
					selectedNode.Selected = true;
				this.treeList.TopVisibleNodeIndex = topVisibleNode;

				// resume updated node, if exist
				if (ConfigManager.LastOperation != null) {
					AddCategoryOperation operation = ConfigManager.LastOperation as AddCategoryOperation;
					// if updated node was category
					if (operation != null) {
						Queue<TreeListNode> queue = new Queue<TreeListNode>();
						foreach (TreeListNode item in treeList.Nodes) {
							queue.Enqueue(item);
						}

						while (queue.Count > 0) {
							TreeListNode node = queue.Dequeue();
							if (node.Tag == operation.AddedItem) {
								node.Selected = true;
								RefreshGrid((ConfigurationGroupInfo)node.Tag);
								break;
							} else {
								if (node.HasChildren) {
									foreach (TreeListNode item in node.Nodes) {
										queue.Enqueue(item);
									}
								}
							}
						}
					}
				}
			} catch (Exception ex) {
				// Any exception while building is reported, and the tree and grid are left empty.
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				ClearTree();
				RefreshGrid(null);
			}
            
			// These run after the try/catch on both paths, so each Begin call above is matched.
			this.treeList.EndUnboundLoad();
			this.treeList.EndUpdate();
			// After an error the tree stays empty, and there is no node to focus.
			if (this.treeList.Nodes.Count > 0)
				this.treeList_AfterFocusNode(this, new NodeEventArgs(this.treeList.Nodes[0]));
		}
		
		public void ClearTree() {
			// Grid rows are cleared first, since their tags belong to the group of a node that is
			// about to be removed.
			this.vGridControl.Rows.Clear();
			this.treeList.Nodes.Clear();
		}

		public ConfigurationBase GetConfig() {
			// Moves input focus off the grid before returning the root's group; Nodes[0] is the
			// root that CreateTree appends first.
			treeList.Focus();
			return (ConfigurationGroupInfo)treeList.Nodes[0].Tag;
		}

		/// <summary>
		/// Visits every tree node. In the first group whose Gid bytes equal gid, it looks for an
		/// item with a matching Uid. After a match the remaining nodes are still visited but
		/// skipped. Returns null when nothing matches, and only groups that are present in the tree
		/// are searched.
		/// </summary>
		public ConfigurationItemInfo GetJsonConfigurationItem(byte[] gid, uint itemUid) {
			ConfigurationItemInfo retVal = null;
			treeList.NodesIterator.DoOperation((node) => {
				if( retVal == null ) {
					ConfigurationGroupInfo group = node.Tag as ConfigurationGroupInfo;
					if( group!=null ) {
						if( ByteArrayExtension.ByteArrayEquals(group.Gid, gid) ) {
							foreach( ConfigurationItemInfo item in group.FieldNodes ) {
								if( item.Uid == itemUid ) {
									retVal = item;
									break;
								}
							}

						}
					}
				}
			});
			return retVal;
		}

		/// <summary>
		/// Copies each listed field from the given item onto the matching item found in the tree by
		/// Gid and Uid, and returns false when there is none. The grid is not rebuilt here, so new
		/// values appear after the next RefreshGrid.
		/// </summary>
		public bool UpdateJsonConfiguationItem(ConfigurationItemInfo item) {
			bool retVal = false;
			var configurationItem = GetJsonConfigurationItem(item.Gid, item.Uid);
			if( configurationItem != null ) {
				configurationItem.ElementName = item.ElementName;
				configurationItem.DisplayName = item.DisplayName;
				configurationItem.DataType = item.DataType;
				configurationItem.MinValue = item.MinValue;
				configurationItem.MaxValue = item.MaxValue;
				configurationItem.ValuesList = item.ValuesList;
				configurationItem.Value = item.Value;
				configurationItem.Description = item.Description;
				configurationItem.ReadOnly = item.ReadOnly;
				configurationItem.HelpTextId = item.HelpTextId;
				configurationItem.Checked = item.Checked;
				retVal = true;
			}
			return retVal;
		}

		/// <summary>
		/// Call this before reading items, so that a value still in an open cell editor is posted
		/// and reaches the item through vGridControl_CellValueChanged.
		/// </summary>
		public void SaveChanges() {
			// Force edition of the focused grid row.
			vGridControl.CloseEditor();
		}

		/// <summary>
		/// Rebuilds the description for the focused row only. Help text from the manager takes
		/// precedence over the item's localized Description. Unlike vGridControl_FocusedRowChanged,
		/// no Min/Max line is added.
		/// </summary>
		public void UpdateLanguage(System.Globalization.CultureInfo language) {
			this._configManager.CurrentLanguage = language;
			ConfigurationItemInfo item;
			CustomHelpTextEventArgs e;
			BaseRow row = vGridControl.FocusedRow;
			if( row != null ) {
				item = (ConfigurationItemInfo)row.Tag;

				e = new CustomHelpTextEventArgs(item.HelpTextId, this._configManager.CurrentLanguage);
				this.ConfigManager.GetHelpText(e);
				if( e.Handled ) {
					this.descriptionLabel.Text = e.HelpText;
				} else {
					this.descriptionLabel.Text = GetLocalizedValueFromText(this._configManager.CurrentLanguage, item.Description);
				}

				if( item.ValidationFailedOnParsing ) {
					if( !string.IsNullOrEmpty(item.InvalidValueOnParsing) ) {
						this.descriptionLabel.Text = "Invalid value was: " + item.InvalidValueOnParsing + "\n\n" + this.descriptionLabel.Text;
					}
				}
			}

		}

		/// <summary>
		/// Rebuilds the tree and then the grid for the focused node; this relies on a focused node
		/// existing after CreateTree.
		/// </summary>
		public override void Refresh() {
			base.Refresh();
			RefreshTreeList();
			RefreshGrid((ConfigurationGroupInfo)this.treeList.FocusedNode.Tag);
		}

		public void RefreshTreeList() {
			CreateTree();
		}

		/// <summary>
		/// Replaces all rows; a null group leaves the grid empty. Each row is named after the
		/// item's ElementName and tagged with the item, which the event handlers cast back. Its
		/// editor comes from DataTypesUiFactory, and it is read-only when the item is, or when
		/// AllowModifyValue is false.
		/// </summary>
		public void RefreshGrid(ConfigurationGroupInfo group) {
			EditorRow row;
			bool readOnly = !AllowModifyValue;

			this.vGridControl.BeginUpdate();
			this.vGridControl.Rows.Clear();
			if (group != null) {
				foreach (ConfigurationItemInfo item in group.FieldNodes) {
					row = new EditorRow(item.ElementName);
					row.Appearance.Options.UseTextOptions = true;
					row.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
					row.Properties.Caption = item.DisplayName;
					row.Properties.ReadOnly = item.ReadOnly || readOnly;
					row.Tag = item;

					row.Properties.RowEdit = DataTypesUiFactory.GetRepositoryItem(item);

					// In case of FILEPATH and DIRPATH values, replace double slash characters
					// with single ones.
					if (item.DataType == DataTypes.FILEPATH || item.DataType == DataTypes.DIRPATH) {
						// For example, a stored value C:\\data\\a.txt is shown as C:\data\a.txt,
						// and an edit writes back the single-backslash text.
						row.Properties.Value = item.Value.Replace(@"\\", @"\");
					} else {
						// VALUE_LIST rows receive the raw Value string; every other type receives
						// the typed object from GetObject.
						row.Properties.Value = item.DataType == DataTypes.VALUE_LIST ? item.Value : item.GetObject();
					}

					// Finally, add the row to the vGridControl
					this.vGridControl.Rows.Add(row);
				}
			}
			this.vGridControl.EndUpdate();
		}

		/// <summary>
		/// Sets the tree check and the model's Checked flag on every node directly, without running
		/// the child and parent propagation.
		/// </summary>
		public void CheckAllNodes( bool value ) {
			treeList.NodesIterator.DoOperation( (node) => {
				node.Checked = value;
				ConfigurationBase n = node.Tag as ConfigurationBase;
				if( n != null ) {
					n.Checked = value;
				}
			} );
		}

		public void ResetModifiedFlag() {
			IsModified = false;
		}

		/// <summary>
		/// The order of the images defines the indexes used by AddChildNode (0, 2, 3) and by
		/// treeList_AfterFocusNode (1 for the focused node).
		/// </summary>
		protected void Initialize() {
			ImageList images = new ImageList();
			images.Images.Add(Resources.folder);   // 0
			images.Images.Add(Resources.arrow_right_green);  // 1
			images.Images.Add(Resources.document_text); // 2
			images.Images.Add(Resources.folder_document); // 3
			treeList.SelectImageList = images;
			treeList.OptionsBehavior.Editable = false;

			// Gives the grid's row expand buttons zero size, then LayoutChanged makes the grid
			// recalculate its layout.
			this.vGridControl.ViewInfo.RC.treeButSize = Size.Empty;
			this.vGridControl.LayoutChanged();
		}

		protected virtual void OnTreeListStateUpdate() {
			if( TreeListUpdateState != null ) {
				TreeListUpdateState();
			}
		}

		/// <summary>
		/// Only leaf groups with a non-empty mask are affected. Example: for the mask "Port
		/// {name:none} at {addr}", splitting on '{' gives "Port ", "name:none} at " and "addr}".
		/// Cutting each at '}' gives null, "name:none" and "addr". A child item whose ElementName
		/// matches "name" ignoring case replaces {name:none} with its Value, or with "none" if that
		/// Value is empty; {addr} with no matching child becomes empty text.
		/// </summary>
		private string CreateDisplayName(ConfigurationGroupInfo node) {
			string retVal = node.DisplayName;

			// Dynamic value replacing in display name, only for nodes without children
			if( (!string.IsNullOrEmpty(_displayNameMask)) && (node.GroupNodes.Count == 0) ) {
				retVal = _displayNameMask;
				//split that string by its '{' character to get the number or masks
				string[] braceArray = retVal.Split('{');

				//delete the values after });
				for( int i = 0; i < braceArray.Length; i++ )
				{
					int cutIndex = braceArray[i].IndexOf('}');
					// Segments with no '}' are not placeholders and become null so they can be
					// filtered out.
					braceArray[i] = cutIndex > -1 ? braceArray[i].Substring(0, cutIndex) : null;
				}

				//remove all empty strings generated from split()
				braceArray = braceArray.Where(x => x != null).Distinct().ToArray();

				foreach( string mask in braceArray ) {
					int elementNameSeparator = mask.IndexOf(':');
					string elementName, elementDefault;

					if( elementNameSeparator > -1 ) {
						elementName = mask.Substring(0, elementNameSeparator);
						elementDefault = mask.Substring(elementNameSeparator + 1);
					} else {
						elementName = mask;
						elementDefault = String.Empty;
					}

					bool hasMatchOnChildItemName = false;

					//for each node, use displayName mask as initial definition
					foreach( ConfigurationBase childNode in node.ChildNodes ) {
						ConfigurationItemInfo itemInfo = childNode as ConfigurationItemInfo;
						if( itemInfo != null ) {
							string nodeElementName = childNode.ElementName.ToLower();
							if( string.Compare(nodeElementName, elementName, true) == 0 ) {
								retVal = retVal.Replace("{" + mask + "}", string.IsNullOrEmpty(itemInfo.Value) ? elementDefault : itemInfo.Value);
								hasMatchOnChildItemName = true;
							}
							
							// The handler is detached before it is attached, so however often a
							// display name is built, the item raises it once.
							itemInfo.ConfigurationItemChanged -= ConfigurationItemInfo_ConfigurationItemChanged;
							// With this handler attached, changing the child item's value re-runs
							// this method for the parent group, so the caption follows the new
							// value.
							itemInfo.ConfigurationItemChanged += ConfigurationItemInfo_ConfigurationItemChanged;
						}
					}

					// If the structure item was not set, use the default value
					if ( !hasMatchOnChildItemName ) {
						retVal = retVal.Replace("{" + mask + "}", elementDefault);
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Handler for the event ValidationErrorsChanged
		/// Refreshes the tree list display to reflect possibly new validation errors
		/// on active tree nodes
		/// </summary>
		/// <param name="sender">The ConfigurationGroupInfo that originated the event</param>
		/// <param name="e">standard event args</param>
		private void RootNode_ValidationErrorsChanged(object sender, EventArgs e) {
			// Repainting makes treeList_CustomDrawNodeCell re-read each node's
			// ValidationFailedOnParsing flag.
			this.treeList.Refresh();
		}

		#region events

		/// <summary>
		/// Parses texts of the form "[xx]text;[yy]text;". The regex matches '[', two characters,
		/// ']' and then everything up to the nearest ';'. Example: "[en]Port;[de]Anschluss;" with
		/// culture "de" matches "[de]Anschluss;", and Substring(4, 14 - 5) gives "Anschluss".
		/// CultureInfo.ToString returns names such as "de-DE", which never match a two-character
		/// tag, so specific cultures fall back to the first entry.
		/// </summary>
		private string GetLocalizedValueFromText(System.Globalization.CultureInfo culture, string text) {
			string result = text;

			bool dataRetrieved = false;
			try {
				if( !string.IsNullOrEmpty(text) && text.Length > 4 ) {
					Regex langregex = new Regex(@"[[]..[]].*?;", RegexOptions.IgnoreCase);
					MatchCollection matches = langregex.Matches(text);

					if( matches != null && matches.Count > 0 ) {
						foreach( Match match in matches ) {
							if( match.Value.ToLower().StartsWith("[" + culture.ToString().ToLower() + "]") ) {
								if( match.Value.Length > 5 ) {
									result = match.Value.Substring(4, match.Value.Length - 5);
									dataRetrieved = true;
									break;
								}
							}
						}
					}

					// If our culture was not found, at least return the first choice
					if( (!dataRetrieved) && (text.Substring(0, 1) == "[") && (text.Substring(3, 1) == "]") ) {
						result = text.Substring(4).Split(';')[0];
					}
				}
			} catch( Exception ex ) {
				// On any parsing error the exception is logged and the original text is returned.
				ApplicationLogger.LogError("", ex);
				result = text;
			}
			return result;
		}

		/// <summary>
		/// Writes the state to the node and its group, then recurses through every descendant. For
		/// a node with no child nodes, the group's ParentItem is marked Checked.
		/// </summary>
		private void SetCheckStateChildNodes(TreeListNode node, CheckState checkState) {
			((ConfigurationGroupInfo)node.Tag).Checked = (checkState == CheckState.Checked);
			node.CheckState = checkState;
			if (!node.HasChildren )
			{
				if ( ((ConfigurationGroupInfo)node.Tag).ParentItem != null ) {
					((ConfigurationGroupInfo)node.Tag).ParentItem.Checked = true;				
				}
			}

			foreach (TreeListNode child in node.Nodes) {
				child.CheckState = checkState;
				SetCheckStateChildNodes(child, checkState);
			}
		}

		/// <summary>
		/// Recomputes each ancestor, walking up to the root. A parent becomes Checked as soon as
		/// any child is checked or differs from the given state.
		/// </summary>
		private void SetCheckedParentNodes(TreeListNode node, CheckState checkState) {
			// Example: when one of two checked children is unchecked, the states are [Unchecked,
			// Checked] and checkState is Unchecked, so the second child sets check and the parent
			// stays Checked. Only when every child equals an Unchecked checkState does the parent
			// become Unchecked. The same checkState is passed up to each ancestor.
			bool check = false;
			foreach (TreeListNode child in node.Nodes) {
				if (child.CheckState == CheckState.Checked) {
					check = true;
				}

				if (!checkState.Equals(child.CheckState)) {
					check = true;
					break;
				}
			}

			node.CheckState = check ? CheckState.Checked : checkState;
			((ConfigurationGroupInfo)node.Tag).Checked = check;
			if (node.ParentNode != null)
				SetCheckedParentNodes(node.ParentNode, checkState);
		}

		/// <summary>
		/// Null values are ignored and do not count as a modification. A Color is stored as
		/// "R,G,B", so Color.FromArgb(255, 128, 0) becomes "255,128,0" and alpha is dropped. A
		/// DateTime on a TIME item is stored as 24-hour "HH:mm:ss" without its date. Anything else
		/// uses ToString, and Contains keeps each item in EditedItemInfos only once.
		/// </summary>
		private void vGridControl_CellValueChanged(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e) {			

			if (e.Value != null) {
				IsModified = true;
				string newValue;
				ConfigurationItemInfo item = (ConfigurationItemInfo)e.Row.Tag;
				if( e.Value is System.Drawing.Color ) {
					Color c = (Color)e.Value;
					newValue = String.Format("{0},{1},{2}", c.R, c.G, c.B);
				} else if( (e.Value is DateTime) && (item.DataType == DataTypes.TIME) ) {
					newValue = ((DateTime)e.Value).ToString("HH:mm:ss");
				} else {
					newValue = e.Value.ToString();
				}
				item.Value = newValue;
				if( !EditedItemInfos.Contains(item) ) {
					EditedItemInfos.Add(item);
				}
			}
		}

		/// <summary>
		/// Builds the description from the manager's help text or the localized Description. A
		/// Min/Max line is built, for example "Min: 1 / Max: 10", or "Max: 10" when only a maximum
		/// is set, but it is shown only together with a recorded invalid parse value. A null row
		/// clears the label.
		/// </summary>
		private void vGridControl_FocusedRowChanged(object sender, DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventArgs e) {
			string description = string.Empty;
			ConfigurationItemInfo item;
			CustomHelpTextEventArgs ev;
			string additionalHelpText = string.Empty;

			if (e.Row != null) {
				item = (ConfigurationItemInfo)e.Row.Tag;

				ev = new CustomHelpTextEventArgs(item.HelpTextId, this._configManager.CurrentLanguage);
				this.ConfigManager.GetHelpText(ev);

				// Add the limits, if any exist, to the description box
				if (!string.IsNullOrEmpty(item.MinValue)) {
					additionalHelpText = "Min: " + item.MinValue;
				}
				if (!string.IsNullOrEmpty(item.MaxValue)) {
					additionalHelpText = additionalHelpText +
										(!string.IsNullOrEmpty(additionalHelpText) ? " / " : "")
										+ "Max: " + item.MaxValue;
				}

				if (ev.Handled) {
					description += ev.HelpText;
				} else {
					description += GetLocalizedValueFromText(this._configManager.CurrentLanguage, item.Description);
				}

				if( item.ValidationFailedOnParsing ) {
					if( !string.IsNullOrEmpty(item.InvalidValueOnParsing) ) {
						description = "Invalid value was: " + item.InvalidValueOnParsing + "\n" + additionalHelpText + "\n\n" + description;
					}
				}

			}

			this.descriptionLabel.Text = description;
		}

		private void vGridControl_EditConfigurationItemInfo(object sender, EventArgs e) {
			bool readOnly = !AllowModifyValue;
			// The dialog edits the focused item itself; with no focused row, it is given no item.
			formConfigurationItemEditor editor = new formConfigurationItemEditor(readOnly, _configManager.ConfigType);
			editor.AllowModifyStructure = AllowModifyStructure;
			if (vGridControl.FocusedRow != null)
				editor.ConfigurationItem = vGridControl.FocusedRow.Tag as ConfigurationItemInfo;
			if (editor.ShowDialog() == DialogResult.OK) {
				// Re-running the focus handler rebuilds the grid and focuses its first row, so the
				// previous FocusedRecord is saved and restored around it.
				int index = vGridControl.FocusedRecord;
				treeList_AfterFocusNode(sender, new NodeEventArgs(treeList.FocusedNode));
				this.vGridControl.FocusedRecord = index;
			}
		}

		private void vGridControl_AddConfigurationItemInfo(object sender, EventArgs e) {
			// The dialog is always editable and allows structure changes, whatever
			// AllowModifyValue says; the new item goes to the focused group through the manager.
			formConfigurationItemEditor editor = new formConfigurationItemEditor(false, _configManager.ConfigType);
			editor.AllowModifyStructure = true;
			
			if (editor.ShowDialog() == DialogResult.OK) {
				ConfigurationGroupInfo group = (ConfigurationGroupInfo)treeList.FocusedNode.Tag;

				//Update config manager items
				_configManager.AddItem(group, editor.ConfigurationItem);
				
				this.treeList_AfterFocusNode(sender, new NodeEventArgs(this.treeList.FocusedNode));
				// After the grid is rebuilt, the last row is focused.
				this.vGridControl.FocusedRow = this.vGridControl.Rows[this.vGridControl.Rows.Count - 1];
			}
		}

		/// <summary>
		/// Deletes the focused row's item through the manager without asking, then rebuilds the
		/// grid; nothing happens without a focused item row.
		/// </summary>
		private void vGridControl_DeleteConfigurationItemInfo(object sender, EventArgs e) {
			ConfigurationItemInfo item = null;
			if (vGridControl.FocusedRow != null)
				item = vGridControl.FocusedRow.Tag as ConfigurationItemInfo;

			if (item != null) {
				//Update config manager items
				_configManager.DeleteItem(item);
				treeList_AfterFocusNode(sender, new NodeEventArgs(treeList.FocusedNode));
			}
		}

		/// <summary>
		/// Builds a fresh menu by calling the PopupMenuShowing handler directly and shows it at the
		/// cursor with the default skin; when AllowModifyStructure is false the menu has no items.
		/// </summary>
		private void vGridControl_MouseClick(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Right) {
				// Create Menu Item
				VGridHitInfo info = vGridControl.CalcHitInfo(e.Location);
				DXPopupMenu menu = new DXPopupMenu();
				vGridControl_PopupMenuShowing(sender, new DevExpress.XtraVerticalGrid.Events.PopupMenuShowingEventArgs(menu, info.Row));
				((IDXDropDownControl)menu).Show(new SkinMenuManager(UserLookAndFeel.Default), vGridControl, e.Location);
			}
		}

		private void vGridControl_MouseDoubleClickConfigurationItemInfo(object sender, MouseEventArgs e) {
			VGridHitInfo info = vGridControl.CalcHitInfo(e.Location);
			if (e.Button == MouseButtons.Left && info.Row != null) {
				if (AllowModifyStructure) {
					this.vGridControl_EditConfigurationItemInfo(sender, e);
				}
			}
		}

		/// <summary>
		/// The right-clicked row becomes focused, so Edit and Delete act on it; over empty space
		/// only Add stays enabled.
		/// </summary>
		private void vGridControl_PopupMenuShowing(object sender, DevExpress.XtraVerticalGrid.Events.PopupMenuShowingEventArgs e) {
			if (AllowModifyStructure) {
				DXPopupMenu menu = e.Menu;
				if (menu != null) {
					menu.Items.Add(new DXMenuItem("Add Property", vGridControl_AddConfigurationItemInfo, Resources.form_blue_add));
					int indexEdit = menu.Items.Add(new DXMenuItem("Edit Property", vGridControl_EditConfigurationItemInfo, Resources.form_blue_edit));
					int indexRemove = menu.Items.Add(new DXMenuItem("Delete Property", vGridControl_DeleteConfigurationItemInfo, Resources.form_blue_delete));

					if (e.Row != null) {
						vGridControl.FocusedRow = e.Row;
					} else {
						menu.Items[indexEdit].Enabled = false;
						menu.Items[indexRemove].Enabled = false;
					}
				}
			}
		}

		/// <summary>
		/// Add  a group node
		/// </summary>
		private void treeList_AddConfigurationGroup(object sender, EventArgs e) {
			// After the manager and the tree are updated, RefreshTreeList rebuilds every node from
			// the model. CreateTree selects the new group if the manager's LastOperation is an
			// AddCategoryOperation for it.
			TreeListNode node = this.treeList.FocusedNode;
			ConfigurationGroupInfo group = node.Tag as ConfigurationGroupInfo;
			if (group != null) {
				formConfigurationGroupEditor editor = new formConfigurationGroupEditor(ConfigManager.ConfigType);
				editor.ConfigurationGroup = new ConfigurationGroupInfo();
				if (editor.ShowDialog() == DialogResult.OK) {
					//Update config manager
					_configManager.AddCategory(group, editor.ConfigurationGroup);
					this.treeList.AppendNode(new object[] { editor.ConfigurationGroup.DisplayName }, node, editor.ConfigurationGroup);
					RefreshTreeList();
				}
			}
		}

		/// <summary>
		/// The focused node gets the arrow image as its selection image and the grid is rebuilt.
		/// The first row is focused, and the row handler is called directly so the description is
		/// refreshed for that row.
		/// </summary>
		private void treeList_AfterFocusNode(object sender, NodeEventArgs e) {
			if (e.Node != null) {
				ConfigurationGroupInfo group = e.Node.Tag as ConfigurationGroupInfo;
				if (group != null) {
					e.Node.SelectImageIndex = 1;
					RefreshGrid(group);
					if (this.vGridControl.Rows.Count > 0) {
						this.vGridControl.FocusedRow = this.vGridControl.Rows[0];
						vGridControl_FocusedRowChanged(sender, new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventArgs(this.vGridControl.FocusedRow, null));
					}
				}
			}
		}

		/// <summary>
		/// Descendants are updated before ancestors, so the parent recomputation reads the
		/// children's new states; the host is notified last.
		/// </summary>
		private void treeList_AfterCheckNode(object sender, NodeEventArgs e) {
			SetCheckStateChildNodes(e.Node, e.Node.CheckState);
			if (e.Node.ParentNode != null) {
				SetCheckedParentNodes(e.Node.ParentNode, e.Node.CheckState);
			}

			// Raise the event letting the client know that the
			// check state of a node has changed
			OnTreeListStateUpdate();
		}

		private void treeList_BeforeCheckNode(object sender, CheckNodeEventArgs e) {
			// Makes checking a two-state toggle: Checked becomes Unchecked, and both Unchecked and
			// Indeterminate become Checked.
			e.State = (e.PrevState == CheckState.Checked) ? CheckState.Unchecked : CheckState.Checked;
		}

		private void treeList_BeforeCollapse(object sender, BeforeCollapseEventArgs e) {
			// do not collapse
			e.CanCollapse = false;
		}

		private void treeList_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e) {
			// An empty new caption is ignored; otherwise the group's DisplayName is updated and
			// the tree is rebuilt.
			if (!string.IsNullOrEmpty(e.Value.ToString())) {
				ConfigurationGroupInfo group = (ConfigurationGroupInfo)e.Node.Tag;
				group.DisplayName = e.Value.ToString();
				RefreshTreeList();
			}
		}

		/// <summary>
		/// Edit a group node
		/// </summary>
		private void treeList_EditConfigurationGroupInfo(object sender, EventArgs e) {
			// The dialog receives the group object held in the node's Tag, so its edits change the
			// model directly before the tree is rebuilt.
			TreeListNode node = treeList.FocusedNode;
			formConfigurationGroupEditor editor = new formConfigurationGroupEditor(ConfigManager.ConfigType);
			editor.ConfigurationGroup = node.Tag as ConfigurationGroupInfo;
			if (editor.ShowDialog() == DialogResult.OK) {
				
				//Update config manager
				RefreshTreeList();
				// The rebuilt tree holds new nodes, so the one showing the edited group is focused.
				treeList.NodesIterator.DoOperation((n) => { if (n.Tag == node.Tag) treeList.FocusedNode = n; }); // call after refresh!

			}
		}

		/// <summary>
		/// Double-click editing requires AllowModifyStructure; unlike the context menu, it does not
		/// take the group's AllowEdit into account.
		/// </summary>
		private void treeList_MouseDoubleClick(object sender, MouseEventArgs e) {
			TreeListHitInfo info = treeList.CalcHitInfo(e.Location);
			if (e.Button == MouseButtons.Left && info.Node != null && AllowModifyStructure) {
				treeList.FocusedNode = info.Node;
				this.treeList_EditConfigurationGroupInfo(sender, e);
			}
		}

		/// <summary>
		/// Remove a group node
		/// </summary>
		private void treeList_RemoveConfigurationGroup(object sender, EventArgs e) {
			// The root is never removed. Any other group is deleted from the manager and the tree
			// when AllowModifyStructure or the group's own AllowEdit allows it; then the tree is
			// rebuilt and the parent is focused.
			TreeListNode node = treeList.FocusedNode;
			TreeListNode parentNode = node.ParentNode;
			ConfigurationGroupInfo group = (ConfigurationGroupInfo)node.Tag;
			if (node != node.RootNode) {
                if (AllowModifyStructure || group.AllowEdit) {

                    //Update config manager
                    _configManager.DeleteCategory(group);

                    // Delete the tree node
                    this.treeList.DeleteNode(node);
                    this.RefreshTreeList();
                    treeList.FocusedNode = parentNode;
                } else {
                    MessageBox.Show("This node can not be deleted because it is not allowed to edit or remove the value", "Not allowed to edit", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
			} else {
				MessageBox.Show("You can't remove the root configuration.", "Root node deleted error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void treeList_PopupMenuShowing(object sender, DevExpress.XtraTreeList.PopupMenuShowingEventArgs e) {
			// The right-clicked node is focused first, because the menu handlers act on
			// FocusedNode.
			TreeListNodeMenu menu = e.Menu as TreeListNodeMenu;
			if (menu != null) {
				treeList.FocusedNode = menu.Node;
				ConfigurationGroupInfo group = treeList.FocusedNode.Tag as ConfigurationGroupInfo;
				if( group != null ) {
					if (AllowModifyStructure || group.AllowEdit) {
						menu.Items.Add(new DXMenuItem("Add Group", treeList_AddConfigurationGroup, Resources.folder_add));
						menu.Items.Add(new DXMenuItem("Edit Group", treeList_EditConfigurationGroupInfo, Resources.folder_edit));
						if (treeList.FocusedNode != treeList.FocusedNode.RootNode) {
							menu.Items.Add(new DXMenuItem("Remove Group", treeList_RemoveConfigurationGroup, Resources.folder_delete));
						}
					}
					// The "Add New" entry appends the template under the hit node through
					// AddChildNode, which adds tree nodes only; the manager's model is not changed
					// by it.
					if (SubMenuList.ContainsKey(group.ElementName)) {
						var hitInfo = treeList.CalcHitInfo(e.Point);
						if ( hitInfo.Node != null ) {
							var newMenu = SubMenuList[group.ElementName];
							menu.Items.Add(new DXMenuItem(string.Format("Add New {0}", newMenu.DisplayName), (object o, EventArgs args) => AddChildNode(newMenu, hitInfo.Node), Resources.folder_add));
						}
					}
				}
			}
		}

		/// <summary>
		/// A name that is not a valid XML name is not rejected but encoded with
		/// XmlConvert.EncodeName, so "my group" becomes "my_x0020_group".
		/// </summary>
		private void treeList_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e) {
			try {
				XmlConvert.VerifyName(e.Value.ToString());
			}
			//ArgumentNullException is thrown if the value is empty,
			//not actually sure there is anyway to make it null, but its better safe than sorry
			catch( ArgumentNullException ane ) {
				ApplicationLogger.LogDebug("Name for the new node is null.", ane);
				e.Valid = false;
				e.ErrorText = "Name of the group can't be empty.";
			} catch( XmlException xe ) {
				ApplicationLogger.LogDebug("Value is not in a valid format, it will be converted in valid format", xe);
				e.Value = XmlConvert.EncodeName(e.Value.ToString());
			}
		}

		/// <summary>
		/// Nodes whose group or item failed validation on parsing get an IndianRed second
		/// background color; otherwise BackColor2 is reset to BackColor, so no gradient is drawn.
		/// </summary>
		private void treeList_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e) {
			bool errorFound = false;
			if( e.Node != null && e.Node.Tag != null && ( e.Node.Tag is ConfigurationGroupInfo || e.Node.Tag is ConfigurationItemInfo ) ) {
				if( e.Node.Tag is ConfigurationGroupInfo ) {
					if( ( e.Node.Tag as ConfigurationGroupInfo ).ValidationFailedOnParsing ) {
						errorFound = true;
					}
				} else if( e.Node.Tag is ConfigurationItemInfo ) {
					if( ( e.Node.Tag as ConfigurationItemInfo ).ValidationFailedOnParsing ) {
						errorFound = true;
					}
				}

				if( errorFound ) {
					e.Appearance.BackColor2 = Color.IndianRed;
				} else {
					e.Appearance.BackColor2 = e.Appearance.BackColor;
				}
			}
		}

		/// <summary>
		/// Applies the same validation coloring as the tree to grid row headers, using each row's
		/// tagged item.
		/// </summary>
		private void vGridControl_CustomDrawRowHeaderCell(object sender, DevExpress.XtraVerticalGrid.Events.CustomDrawRowHeaderCellEventArgs e) {
			if( e.Row.Tag is ConfigurationItemInfo ) {
				if( ( e.Row.Tag as ConfigurationItemInfo ).ValidationFailedOnParsing ) {
					e.Appearance.BackColor2 = Color.IndianRed;
				} else {
					e.Appearance.BackColor2 = e.Appearance.BackColor;
				}
			}
		}

		/// <summary>
		/// Finds the tree node tagged with the changed item's parent group and rewrites its caption
		/// through CreateDisplayName, so the mask placeholders show the new value. The sender is
		/// expected to be a ConfigurationItemInfo.
		/// </summary>
		private void ConfigurationItemInfo_ConfigurationItemChanged( object sender, EventArgs e ) {
			ConfigurationItemInfo item = sender as ConfigurationItemInfo;
			var parent = item.ParentItem;

			if( parent != null ) {
				this.treeList.NodesIterator.DoOperation( new CustomNodeOperation( (node) => {
					if( node.Tag == parent ) {
						string displayName = CreateDisplayName( parent );
						var column = treeList.Columns[0];
						node.SetValue( column, displayName );
					}
				} ) );
			}
		}

		#endregion

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the tree in the left panel and splits the right panel vertically, with the grid
		/// on top and the description in a fixed bottom panel; it also attaches every tree and grid
		/// event handler used above.
		/// </summary>
		private void InitializeComponent() {
			this.splitContainerControl1 = new SplitContainerControl();
			this.treeList = new TreeList();
			this.uiGroupColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.splitContainerControl2 = new SplitContainerControl();
			this.vGridControl = new VGridControl();
			this.layoutControl1 = new LayoutControl();
			this.descriptionLabel = new LabelControl();
			this.descriptionCaption = new LabelControl();
			this.layoutControlGroup1 = new LayoutControlGroup();
			this.layoutControlItem1 = new LayoutControlItem();
			this.layoutControlItem2 = new LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
			this.splitContainerControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
			this.splitContainerControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.vGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			this.SuspendLayout();
			// 
			// splitContainerControl1
			// 
			this.splitContainerControl1.Dock = DockStyle.Fill;
			this.splitContainerControl1.Location = new Point(0, 0);
			this.splitContainerControl1.Name = "splitContainerControl1";
			this.splitContainerControl1.Panel1.Controls.Add(this.treeList);
			this.splitContainerControl1.Panel1.Text = "Panel1";
			this.splitContainerControl1.Panel2.Controls.Add(this.splitContainerControl2);
			this.splitContainerControl1.Panel2.Text = "Panel2";
			this.splitContainerControl1.Size = new Size(597, 474);
			this.splitContainerControl1.SplitterPosition = 302;
			this.splitContainerControl1.TabIndex = 5;
			this.splitContainerControl1.Text = "splitContainerControl1";
			// 
			// treeList
			// 
			this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
				this.uiGroupColumn});
			this.treeList.Dock = DockStyle.Fill;
			this.treeList.Location = new Point(0, 0);
			this.treeList.LookAndFeel.SkinName = "Metropolis";
			this.treeList.LookAndFeel.UseDefaultLookAndFeel = false;
			this.treeList.LookAndFeel.UseWindowsXPTheme = true;
			this.treeList.Name = "treeList";
			this.treeList.OptionsMenu.EnableFooterMenu = false;
			this.treeList.OptionsPrint.PrintHorzLines = false;
			this.treeList.OptionsPrint.PrintPageHeader = false;
			this.treeList.OptionsPrint.PrintVertLines = false;
			this.treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.treeList.OptionsSelection.UseIndicatorForSelection = true;
			this.treeList.OptionsView.ShowButtons = false;
			this.treeList.OptionsView.ShowColumns = false;
			this.treeList.OptionsView.ShowHorzLines = false;
			this.treeList.OptionsView.ShowIndicator = false;
			this.treeList.OptionsView.ShowVertLines = false;
			this.treeList.Size = new Size(302, 474);
			this.treeList.TabIndex = 0;
			this.treeList.TreeLineStyle = LineStyle.None;
			this.treeList.BeforeCollapse += new BeforeCollapseEventHandler(this.treeList_BeforeCollapse);
			this.treeList.AfterFocusNode += new NodeEventHandler(this.treeList_AfterFocusNode);
			this.treeList.BeforeCheckNode += new CheckNodeEventHandler(this.treeList_BeforeCheckNode);
			this.treeList.AfterCheckNode += new NodeEventHandler(this.treeList_AfterCheckNode);
			this.treeList.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.treeList_ValidatingEditor);
			this.treeList.CustomDrawNodeCell += new CustomDrawNodeCellEventHandler(this.treeList_CustomDrawNodeCell);
			this.treeList.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.treeList_PopupMenuShowing);
			this.treeList.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.treeList_CellValueChanged);
			this.treeList.MouseDoubleClick += new MouseEventHandler(this.treeList_MouseDoubleClick);
			// 
			// uiGroupColumn
			// 
			this.uiGroupColumn.Caption = "Groups";
			this.uiGroupColumn.FieldName = "Groups";
			this.uiGroupColumn.MinWidth = 35;
			this.uiGroupColumn.Name = "uiGroupColumn";
			this.uiGroupColumn.Visible = true;
			this.uiGroupColumn.VisibleIndex = 0;
			// 
			// splitContainerControl2
			// 
			this.splitContainerControl2.Dock = DockStyle.Fill;
			this.splitContainerControl2.FixedPanel = SplitFixedPanel.Panel2;
			this.splitContainerControl2.Horizontal = false;
			this.splitContainerControl2.Location = new Point(0, 0);
			this.splitContainerControl2.Name = "splitContainerControl2";
			this.splitContainerControl2.Panel1.Controls.Add(this.vGridControl);
			this.splitContainerControl2.Panel1.Text = "Panel1";
			this.splitContainerControl2.Panel2.Controls.Add(this.layoutControl1);
			this.splitContainerControl2.Panel2.Text = "Panel2";
			this.splitContainerControl2.Size = new Size(290, 474);
			this.splitContainerControl2.TabIndex = 0;
			this.splitContainerControl2.Text = "splitContainerControl2";
			// 
			// vGridControl
			// 
			this.vGridControl.Dock = DockStyle.Fill;
			this.vGridControl.LayoutStyle = LayoutViewStyle.SingleRecordView;
			this.vGridControl.Location = new Point(0, 0);
			this.vGridControl.Name = "vGridControl";
			this.vGridControl.RecordWidth = 120;
			this.vGridControl.RowHeaderWidth = 80;
			this.vGridControl.RowHeaderWidthChangeStep = 3;
			this.vGridControl.Size = new Size(290, 369);
			this.vGridControl.TabIndex = 0;
			this.vGridControl.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.vGridControl_FocusedRowChanged);
			this.vGridControl.CustomDrawRowHeaderCell += new DevExpress.XtraVerticalGrid.Events.CustomDrawRowHeaderCellEventHandler(this.vGridControl_CustomDrawRowHeaderCell);
			this.vGridControl.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.vGridControl_CellValueChanged);
			this.vGridControl.PopupMenuShowing += new DevExpress.XtraVerticalGrid.Events.PopupMenuShowingEventHandler(this.vGridControl_PopupMenuShowing);
			this.vGridControl.MouseClick += new MouseEventHandler(this.vGridControl_MouseClick);
			this.vGridControl.MouseDoubleClick += new MouseEventHandler(this.vGridControl_MouseDoubleClickConfigurationItemInfo);
			// 
			// layoutControl1
			// 
			this.layoutControl1.Controls.Add(this.descriptionLabel);
			this.layoutControl1.Controls.Add(this.descriptionCaption);
			this.layoutControl1.Dock = DockStyle.Fill;
			this.layoutControl1.Location = new Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new Size(290, 100);
			this.layoutControl1.TabIndex = 0;
			this.layoutControl1.Text = "layoutControl1";
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			this.descriptionLabel.AutoSizeMode = LabelAutoSizeMode.Vertical;
			this.descriptionLabel.Location = new Point(2, 22);
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
			this.descriptionLabel.Size = new Size(286, 76);
			this.descriptionLabel.StyleController = this.layoutControl1;
			this.descriptionLabel.TabIndex = 1;
			// 
			// descriptionCaption
			// 
			this.descriptionCaption.Appearance.Font = new Font("Tahoma", 10F, FontStyle.Bold);
			this.descriptionCaption.AutoSizeMode = LabelAutoSizeMode.Vertical;
			this.descriptionCaption.Location = new Point(2, 2);
			this.descriptionCaption.Name = "descriptionCaption";
			this.descriptionCaption.Size = new Size(286, 16);
			this.descriptionCaption.StyleController = this.layoutControl1;
			this.descriptionCaption.TabIndex = 0;
			this.descriptionCaption.Text = "Description:";
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
				this.layoutControlItem1,
				this.layoutControlItem2});
			this.layoutControlGroup1.Location = new Point(0, 0);
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new Size(290, 100);
			this.layoutControlGroup1.Text = "layoutControlGroup1";
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.descriptionCaption;
			this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
			this.layoutControlItem1.Location = new Point(0, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new Size(290, 20);
			this.layoutControlItem1.Text = "layoutControlItem1";
			this.layoutControlItem1.TextSize = new Size(0, 0);
			this.layoutControlItem1.TextToControlDistance = 0;
			this.layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.descriptionLabel;
			this.layoutControlItem2.CustomizationFormText = "layoutControlItem2";
			this.layoutControlItem2.Location = new Point(0, 20);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Size = new Size(290, 80);
			this.layoutControlItem2.Text = "layoutControlItem2";
			this.layoutControlItem2.TextSize = new Size(0, 0);
			this.layoutControlItem2.TextToControlDistance = 0;
			this.layoutControlItem2.TextVisible = false;
			// 
			// ConfigEditor
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.splitContainerControl1);
			this.Name = "ConfigEditor";
			this.Size = new Size(597, 474);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
			this.splitContainerControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
			this.splitContainerControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.vGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
