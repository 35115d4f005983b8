/*
 * Runs a ConfigEditor on a real, shown form and checks what a user would see and do: the tree, the
 * grid rows, descriptions, validation colours, check boxes, and the values that reach the
 * ConfigManager2 model. Each test builds a Host from the XML or JSON text below. Host finds the
 * named child controls and offers helpers that reach tree nodes by group element name and grid
 * editors by caption. A test changes an editor's text or EditValue, calls SaveChanges, and then
 * asserts on the item's Value, IsModified and the rendered controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using Xunit;

namespace LORRIVEX.Utils.ConfigManager2.Tests
{
    public class ConfigEditorTests
    {
        /// <summary>
        /// Network holds fields and the Lan subgroup, Radios holds only subgroups, and Lan and
        /// Spare hold only fields. Channel's value 99 lies outside its 1 to 16 range, so the
        /// configuration starts with a validation error.
        /// </summary>
        private const string Xml = "<configuration TYPE='GROUP' ID='_x0030_' DISPLAYNAME='Device'>"
            + "<Network TYPE='GROUP' ID='_x0031_'>"
            + "<Port TYPE='FIELD' ID='_x0031_' DESCRIPTION='[en]TCP port;[de]TCP-Anschluss;' DATATYPE='UINTEGER' MINVALUE='1' MAXVALUE='65535' VALUE='8080'/>"
            + "<Colour TYPE='FIELD' ID='_x0032_' DATATYPE='COLOR' HELPTEXTID='7' VALUE='255,128,0'/>"
            + "<Night TYPE='FIELD' ID='_x0033_' DATATYPE='TIME' VALUE='22:00:00'/>"
            + "<Serial TYPE='FIELD' ID='_x0034_' DESCRIPTION='Factory serial' DATATYPE='TEXT' READONLY='True' VALUE='A1'/>"
            + "<Lan TYPE='GROUP' ID='_x0033_'><Name TYPE='FIELD' ID='_x0031_' DATATYPE='TEXT' VALUE='eth0'/></Lan>"
            + "</Network><Radios TYPE='GROUP' ID='_x0032_'>"
            + "<Radio TYPE='GROUP' ID='_x0034_'><Channel TYPE='FIELD' ID='_x0031_' DESCRIPTION='Channel' DATATYPE='BYTE' MINVALUE='1' MAXVALUE='16' VALUE='99'/></Radio>"
            + "<Spare TYPE='GROUP' ID='_x0035_'><Name TYPE='FIELD' ID='_x0031_' DATATYPE='TEXT' VALUE=''/></Spare>"
            + "</Radios></configuration>";

        /// <summary>
        /// Items are addressed by group Gid and field Uid: Radio is [1,0] with Uids 1 and 3, and
        /// Service is [2,0] with Uid 1.
        /// </summary>
        private const string Json = "{'ElementName':'configuration','Groups':["
            + "{'ElementName':'Radio','Gid':[1,0],'Fields':[{'ElementName':'Channel','Uid':1,'DataType':'BYTE','Value':'5'},"
            + "{'ElementName':'Band','Uid':3,'DataType':'VALUE_LIST','Values':['433','868'],'Value':'868'}]},"
            + "{'ElementName':'Service','Gid':[2,0],'Fields':[{'ElementName':'Serial','Uid':1,'DataType':'NUMBER_STR','Value':'00012345'}]}]}";

        /// <summary>
        /// A ConfigEditor on a shown form, set up as the example program does, with the controls a user sees.
        /// </summary>
        private sealed class Host : IDisposable
        {
            public readonly Form Form = new Form();
            public readonly ConfigManager2 Manager;
            public readonly ConfigEditor Editor;
            public readonly TreeList Tree;
            public readonly TreeView View;
            public readonly VGridControl Grid;
            public readonly Label Description;

            /// <summary>
            /// Only help text id 7 (the Colour field) is answered by the handler, with "help" plus
            /// the requested language. Other ids are left unhandled. Show and DoEvents come before
            /// the lookups so that the form's child controls exist and are laid out. Each Single
            /// lookup fails the test unless exactly one control has that name.
            /// </summary>
            public Host(string text, string language = "en", string mask = null, bool allowModifyValue = true)
            {
                Manager = new ConfigManager2(text);
                Manager.CustomHelpText += (s, e) =>
                {
                    if (e.HelpTextId == 7)
                    {
                        e.HelpText = "help " + e.HelpTextLanguage;
                        e.Handled = true;
                    }
                };
                Editor = new ConfigEditor(Manager) { Dock = DockStyle.Fill, AllowModifyValue = allowModifyValue, ShowCheckBoxes = true, DisplayNameMask = mask };
                Editor.UpdateLanguage(new CultureInfo(language));
                Editor.CreateTree();
                Form.Controls.Add(Editor);
                Form.Show();
                Application.DoEvents();
                Tree = (TreeList)Editor.Controls.Find("treeList", true).Single();
                View = Tree.Controls.OfType<TreeView>().Single();
                Grid = (VGridControl)Editor.Controls.Find("vGridControl", true).Single();
                Description = (Label)Editor.Controls.Find("descriptionLabel", true).Single();
            }

            /// <summary>
            /// Matches on the group's ElementName rather than the node's Text, because a display
            /// name mask changes the Text. Recursion collects every nested node, so groups at any
            /// depth can be found.
            /// </summary>
            public TreeNode Node(string elementName)
            {
                var all = new List<TreeNode>();
                Action<TreeNodeCollection> add = null;
                add = nodes => { foreach (TreeNode n in nodes) { all.Add(n); add(n.Nodes); } };
                add(View.Nodes);
                return all.Single(n => Group(n).ElementName == elementName);
            }

            /// <summary>
            /// A TreeView node's Tag holds the TreeListNode, and that node's Tag holds the group
            /// model.
            /// </summary>
            public static ConfigurationGroupInfo Group(TreeNode node)
            {
                return (ConfigurationGroupInfo)((TreeListNode)node.Tag).Tag;
            }

            public void Focus(string elementName)
            {
                Tree.FocusedNode = (TreeListNode)Node(elementName).Tag;
            }

            public EditorRow Row(string caption)
            {
                return Grid.Rows.OfType<EditorRow>().Single(r => r.Properties.Caption == caption);
            }

            public Label Header(string caption)
            {
                return Table.Controls.OfType<Label>().Single(l => l.Text == caption);
            }

            /// <summary>
            /// The editor column holds a Panel per row with the editor as its only child. The
            /// editor is therefore reached through the header's table row, at column 1, child 0.
            /// </summary>
            public BaseEdit Edit(string caption)
            {
                return (BaseEdit)Table.GetControlFromPosition(1, Table.GetRow(Header(caption))).Controls[0];
            }

            private TableLayoutPanel Table
            {
                get { return Grid.Controls.OfType<TableLayoutPanel>().Single(); }
            }

            public void Dispose()
            {
                Form.Dispose();
            }
        }

        [Fact]
        public void TreeAndGridShowTheConfiguration()
        {
            using (var host = new Host(Xml))
            {
                // The root node shows the DISPLAYNAME attribute, while its children show their
                // element names.
                Assert.Equal("Device", host.View.Nodes[0].Text);
                Assert.Equal(new[] { "Network", "Radios" }, host.View.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

                host.Focus("Network");
                Assert.Equal(new[] { "Port", "Colour", "Night", "Serial" }, host.Grid.Rows.OfType<EditorRow>().Select(r => r.Properties.Caption));
                Assert.Equal(8080u, host.Row("Port").Properties.Value);
                // Focusing a group focuses its first field row. That row's Tag is the same
                // ConfigurationItemInfo as Port in the model.
                Assert.Same(host.Manager.RootNode.GroupNodes[0].FieldNodes[0], host.Grid.FocusedRow.Tag);
                Assert.Equal("TCP port", host.Description.Text);
            }
        }

        /// <summary>
        /// The expected image index depends on what a group holds: 3 for fields plus a subgroup
        /// (Network), 0 for subgroups only (Radios), and 2 for fields only (Lan, Spare).
        /// </summary>
        [Theory]
        [InlineData("Network", 3)]
        [InlineData("Radios", 0)]
        [InlineData("Lan", 2)]
        [InlineData("Spare", 2)]
        public void NodeImageShowsWhatTheGroupHolds(string group, int image)
        {
            using (var host = new Host(Xml))
            {
                Assert.Equal(image, ((TreeListNode)host.Node(group).Tag).ImageIndex);
            }
        }

        /// <summary>
        /// With mask "{Name:none}/{Missing:x}", Lan gives "eth0/x" from its Name field. Spare's
        /// empty Name falls back to "none", and Radio, which has no Name field, also gets "none".
        /// Every group lacks a Missing field, so that part always gives "x". Network has a
        /// subgroup, so it keeps its element name.
        /// </summary>
        [Theory]
        [InlineData("Lan", "eth0/x")]
        [InlineData("Spare", "none/x")]
        [InlineData("Radio", "none/x")]
        [InlineData("Network", "Network")]
        public void DisplayNameMaskFillsLeafGroupsFromTheirItems(string group, string caption)
        {
            using (var host = new Host(Xml, mask: "{Name:none}/{Missing:x}"))
            {
                Assert.Equal(caption, host.Node(group).Text);
            }
        }

        [Fact]
        public void GridEditReachesTheItem()
        {
            using (var host = new Host(Xml, mask: "{Name}"))
            {
                host.Focus("Lan");
                ConfigurationItemInfo name = (ConfigurationItemInfo)host.Row("Name").Tag;
                Assert.False(host.Editor.IsModified);
                int captions = 0;
                // Counts redraws of only the Lan node's cell, so the change to the caption can be
                // tallied.
                host.Tree.CustomDrawNodeCell += (s, e) => captions += e.Node.Tag == name.ParentItem ? 1 : 0;

                host.Edit("Name").Text = "wlan0";
                host.Editor.SaveChanges();
                host.Edit("Name").Text = "wlan1";
                host.Editor.SaveChanges();

                // Two edits of the same item leave one entry in EditedItemInfos, holding the last
                // value. The mask "{Name}" makes the Lan node's caption follow the new value.
                Assert.Equal("wlan1", name.Value);
                Assert.True(host.Editor.IsModified);
                Assert.Same(name, Assert.Single(host.Editor.EditedItemInfos));
                Assert.Equal("wlan1", host.Node("Lan").Text);
                // The caption is made anew once for each change.
                Assert.Equal(2, captions);
                Assert.Contains("VALUE=\"wlan1\"", host.Manager.ConfigurationXml);
            }
        }

        /// <summary>
        /// Each row gives a caption, whether editing is allowed, the typed text, the stored text
        /// expected, and the expected IsModified. Colour is stored as "r,g,b", and Night's "06:30"
        /// becomes "06:30:00". Clearing Port keeps 8080. Serial is READONLY, and AllowModifyValue
        /// false blocks every edit.
        /// </summary>
        [Theory]
        [InlineData("Colour", true, "1,2,3", "1,2,3", true)]
        [InlineData("Night", true, "06:30", "06:30:00", true)]
        [InlineData("Port", true, "", "8080", false)]
        [InlineData("Serial", true, "B2", "A1", false)]
        [InlineData("Port", false, "9090", "8080", false)]
        public void GridValueIsWrittenBackAsTextUnlessNullOrReadOnly(string caption, bool allowModifyValue, string typed, string expected, bool modified)
        {
            using (var host = new Host(Xml, allowModifyValue: allowModifyValue))
            {
                host.Focus("Network");
                BaseEdit edit = host.Edit(caption);
                // A colour picker is set through EditValue with a Color, as typing digits would
                // not give one. Every other editor takes typed text.
                if (edit is ColorPickEdit)
                {
                    int[] rgb = typed.Split(',').Select(int.Parse).ToArray();
                    edit.EditValue = Color.FromArgb(rgb[0], rgb[1], rgb[2]);
                }
                else
                {
                    edit.Text = typed;
                }
                host.Editor.SaveChanges();

                Assert.Equal(expected, ((ConfigurationItemInfo)host.Row(caption).Tag).Value);
                Assert.Equal(modified, host.Editor.IsModified);
            }
        }

        /// <summary>
        /// Port's DESCRIPTION carries per-language parts, and "en-US" is expected to pick the
        /// "[en]" part. Serial's untagged description is shown in any language. Colour's text comes
        /// from the CustomHelpText handler set up in Host.
        /// </summary>
        [Theory]
        [InlineData("Port", "en", "TCP port")]
        [InlineData("Port", "de", "TCP-Anschluss")]
        [InlineData("Port", "en-US", "TCP port")]
        [InlineData("Serial", "de", "Factory serial")]
        [InlineData("Colour", "de", "help de")]
        public void DescriptionFollowsTheLanguage(string caption, string language, string description)
        {
            using (var host = new Host(Xml))
            {
                host.Focus("Network");
                host.Grid.FocusedRow = host.Row(caption);
                host.Editor.UpdateLanguage(new CultureInfo(language));
                Assert.Equal(description, host.Description.Text);
            }
        }

        [Fact]
        public void InvalidValueIsFlaggedUntilAValidOneIsEntered()
        {
            using (var host = new Host(Xml))
            {
                // The out-of-range Channel marks its own group Radio and the parent Radios in
                // IndianRed, while the unrelated Network group stays uncoloured.
                Assert.True(host.Editor.HasValidationErrors);
                Assert.Equal(Color.IndianRed, host.Node("Radio").BackColor);
                Assert.Equal(Color.IndianRed, host.Node("Radios").BackColor);
                Assert.Equal(Color.Empty, host.Node("Network").BackColor);

                host.Focus("Radio");
                Assert.Equal(Color.IndianRed, host.Header("Channel").BackColor);
                // In English the description adds a range line between the invalid value and the
                // caption. In German only the invalid value and the caption are expected.
                Assert.Equal("Invalid value was: 99\nMin: 1 / Max: 16\n\nChannel", host.Description.Text);
                host.Editor.UpdateLanguage(new CultureInfo("de"));
                Assert.Equal("Invalid value was: 99\n\nChannel", host.Description.Text);

                // Entering 5, inside 1 to 16, should clear the error flag, the group colour and
                // the header colour together.
                host.Edit("Channel").Text = "5";
                host.Editor.SaveChanges();
                Assert.False(host.Editor.HasValidationErrors);
                Assert.Equal(Color.Empty, host.Node("Radio").BackColor);
                Assert.NotEqual(Color.IndianRed, host.Header("Channel").BackColor);
            }
        }

        [Fact]
        public void TreeThatCannotBeBuiltShowsItsErrorOnce()
        {
            using (var host = new Host(Xml))
            {
                ConfigurationGroupInfo root = host.Manager.RootNode;
                // Without a root node the tree cannot be built, so RefreshTreeList shows a modal
                // error box and blocks until the timer closes it.
                host.Manager.RootNode = null;
                int shown = 0;
                using (var timer = new Timer { Interval = 100 })
                {
                    // Closes each error box; a second one gives the root back, so that a repeated build ends.
                    timer.Tick += (s, e) =>
                    {
                        foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                        {
                            box.Close();
                            if (++shown > 1)
                                host.Manager.RootNode = root;
                        }
                    };
                    timer.Start();
                    host.Editor.RefreshTreeList();
                }
                // The error is expected to be shown once, and the tree to stay empty afterwards.
                Assert.Equal(1, shown);
                Assert.Empty(host.View.Nodes);
            }
        }

        [Fact]
        public void CheckAllNodesChecksAndClearsEveryGroup()
        {
            using (var host = new Host(Xml))
            {
                host.Editor.CheckAllNodes(true);
                foreach (string group in new[] { "configuration", "Network", "Lan", "Radios", "Radio", "Spare" })
                {
                    Assert.True(host.Node(group).Checked, group);
                    Assert.True(Host.Group(host.Node(group)).Checked, group);
                }
                host.Editor.CheckAllNodes(false);
                // Only the configuration, Network and Lan groups are checked after clearing. Each
                // check tests both the TreeView node and the group model.
                Assert.DoesNotContain(new[] { "configuration", "Network", "Lan" }, g => host.Node(g).Checked || Host.Group(host.Node(g)).Checked);
            }
        }

        /// <summary>
        /// Checking Network also checks its parent (configuration) and its child (Lan) but leaves
        /// the Radios branch alone. Clicking Network twice leaves the root, Network and Lan
        /// unchecked.
        /// </summary>
        [Theory]
        [InlineData("Network", "configuration,Network,Lan", "Radios,Radio,Spare")]
        [InlineData("Radio", "configuration,Radios,Radio", "Network,Lan,Spare")]
        [InlineData("Network,Network", "", "configuration,Network,Lan")]
        public void ClickingACheckBoxSpreadsToChildrenAndParents(string clicks, string isChecked, string isUnchecked)
        {
            using (var host = new Host(Xml))
            {
                int updates = 0;
                host.Editor.TreeListUpdateState += () => updates++;
                foreach (string group in clicks.Split(','))
                {
                    TreeNode node = host.Node(group);
                    // Toggling Checked acts like a click. DoEvents after each toggle lets queued
                    // handling finish, so TreeListUpdateState fires once per click.
                    node.Checked = !node.Checked;
                    Application.DoEvents();
                }

                Assert.Equal(clicks.Split(',').Length, updates);
                foreach (string group in isChecked.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Assert.True(host.Node(group).Checked, group);
                    Assert.True(Host.Group(host.Node(group)).Checked, group);
                }
                foreach (string group in isUnchecked.Split(','))
                {
                    Assert.False(host.Node(group).Checked, group);
                }
            }
        }

        /// <summary>
        /// A lookup needs both the group's Gid and the field's Uid. Uid 2 does not exist in Radio,
        /// and Gid [3,0] names no group, so both give null.
        /// </summary>
        [Theory]
        [InlineData(1, 3u, "Band")]
        [InlineData(2, 1u, "Serial")]
        [InlineData(1, 2u, null)]
        [InlineData(3, 1u, null)]
        public void JsonItemIsFoundByGroupGidAndUid(byte gid, uint uid, string elementName)
        {
            using (var host = new Host(Json))
            {
                Assert.Equal(elementName, host.Editor.GetJsonConfigurationItem(new byte[] { gid, 0 }, uid)?.ElementName);
            }
        }

        [Fact]
        public void JsonItemIsUpdatedFromAnotherItem()
        {
            using (var host = new Host(Json))
            {
                var update = new ConfigurationItemInfo { ElementName = "Channel", Gid = new byte[] { 1, 0 }, Uid = 1, DataType = DataTypes.BYTE, Value = "9", Checked = true };
                // The update matches Channel by Gid [1,0] and Uid 1 and returns true. Uid 9
                // matches nothing and returns false, and it changes nothing.
                Assert.True(host.Editor.UpdateJsonConfiguationItem(update));
                Assert.False(host.Editor.UpdateJsonConfiguationItem(new ConfigurationItemInfo { Gid = new byte[] { 1, 0 }, Uid = 9 }));

                Assert.Equal("9", host.Manager.RootNode.GroupNodes[0].FieldNodes[0].Value);
                // Because the update was Checked, Channel is the only entry in
                // G7CheckedConfigurationParameters, carrying its Gid, Uid and new value.
                var parameter = Assert.Single(host.Manager.G7CheckedConfigurationParameters);
                Assert.Equal(new byte[] { 1, 0 }, parameter.Gid);
                Assert.Equal(1u, parameter.Uid);
                Assert.Equal("9", parameter.Value);
            }
        }
    }
}
