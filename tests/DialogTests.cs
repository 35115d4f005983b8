/*
 * Checks the item editor, the group editor and the range/value-list chooser: what they show for an
 * item or group, which entries they lock for JSON or read-only use, and when OK writes back to the
 * object or refuses and keeps the dialog open. The helpers find child controls by name anywhere in
 * a form's control tree and pump pending window messages after showing or clicking, so the
 * dialogs' handlers have run before the asserts. Items and groups are plain objects; only
 * GroupIsAddedAndEdited adds one to a manager.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Xunit;

namespace LORRIVEX.Utils.ConfigManager2.Tests
{
    // Drives the item and group dialogs as ConfigEditor does: built, given their item or group, shown, filled in and
    // confirmed with OK. They are shown without a modal loop so the test can act on them while open.
    public class DialogTests
    {
        /// <summary>
        /// Searches the whole tree below root; Single fails the test if the name is missing or used
        /// twice.
        /// </summary>
        private static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        // The chooser's minimum, maximum and value editors, in that order, as hosted in its range tab.
        private static BaseEdit[] RangeEditors(Form form)
        {
            // Searching inside the chooser's own layout control keeps editors elsewhere in the
            // form from being picked up.
            return Find<Control>(Find<MinMaxValueListChooser>(form, "minMaxValueListChooser"), "layoutControl1").Controls.OfType<BaseEdit>().ToArray();
        }

        private static T Open<T>(T form) where T : Form
        {
            // Show is non-modal. DoEvents handles the messages it posts, so the load handlers have
            // filled the controls before the test reads them.
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static formConfigurationItemEditor OpenItem(ConfigurationItemInfo item, ConfigurationType type = ConfigurationType.XML,
            bool readOnly = false, bool allowModifyStructure = true)
        {
            // The read-only flag and the configuration type go to the constructor; the structure
            // rights and the item are set on the built form before it is shown.
            var form = new formConfigurationItemEditor(readOnly, type);
            form.AllowModifyStructure = allowModifyStructure;
            form.ConfigurationItem = item;
            return Open(form);
        }

        // Clicks OK; true when the dialog closed with OK, false when it refused and stayed open.
        private static bool Confirm(Form form)
        {
            Find<SimpleButton>(form, "okButton").PerformClick();
            Application.DoEvents();
            // OK must close the form exactly when it returns OK: a refusal leaves the form
            // visible, and an acceptance hides it.
            Assert.Equal(form.DialogResult != DialogResult.OK, form.Visible);
            return form.DialogResult == DialogResult.OK;
        }

        private static ConfigurationItemInfo Port()
        {
            // A UINTEGER item limited to 1..10 with value 5. Its Uid 2 and HelpTextId 7 let the
            // tests check that these pass through the dialog unchanged.
            return new ConfigurationItemInfo { ElementName = "Port", DisplayName = "Port", Uid = 2, HelpTextId = 7, DataType = DataTypes.UINTEGER, MinValue = "1", MaxValue = "10", Value = "5" };
        }

        [Fact]
        public void ItemIsEditedAndConfirmedWithOk()
        {
            var item = Port();
            using (var form = OpenItem(item))
            {
                // Index 2 is the value editor, which shows the item's value on open.
                Assert.Equal("5", RangeEditors(form)[2].Text);
                Find<TextEdit>(form, "nameEdit").Text = "Port2";
                RangeEditors(form)[2].Text = "7";
                Assert.True(Confirm(form));
            }
            // The new name becomes both the display name and the element name; it has no spaces,
            // so nothing is encoded. UID, help text id, type and limits are untouched, and the
            // value is the typed 7.
            Assert.Equal(new object[] { "Port2", "Port2", 2u, 7u, DataTypes.UINTEGER, "1", "10", "7" },
                new object[] { item.DisplayName, item.ElementName, item.Uid, item.HelpTextId, item.DataType, item.MinValue, item.MaxValue, item.Value });
        }

        [Theory]
        [InlineData("", "7")]
        [InlineData("Port", "50")]
        public void ItemEditIsRefusedForEmptyNameOrValueOutOfRange(string name, string value)
        {
            // An empty name, or 50 above the maximum of 10, keeps the dialog open. In both cases
            // the item stays exactly as it was, so the dialog writes nothing back until OK is
            // accepted.
            var item = Port();
            using (var form = OpenItem(item))
            {
                Find<TextEdit>(form, "nameEdit").Text = name;
                RangeEditors(form)[2].Text = value;
                Assert.False(Confirm(form));
            }
            Assert.Equal(new[] { "Port", "Port", "5" }, new[] { item.DisplayName, item.ElementName, item.Value });
        }

        // JSON items are always read-only and show the GID row; XML items follow the rights ConfigEditor passes.
        [Theory]
        [InlineData(ConfigurationType.XML, false, true, false, false)]
        [InlineData(ConfigurationType.XML, true, false, true, false)]
        [InlineData(ConfigurationType.JSON, false, true, true, true)]
        public void ItemFieldsFollowTypeAndRights(ConfigurationType type, bool readOnly, bool allowModifyStructure, bool locked, bool gidShown)
        {
            // Locked means the name and minimum editors are read-only. They are locked for
            // read-only XML and for the JSON item, and unlocked for editable XML with structure
            // rights.
            using (var form = OpenItem(Port(), type, readOnly, allowModifyStructure))
            {
                Assert.Equal(type == ConfigurationType.JSON || readOnly, form.ReadOnly);
                Assert.Equal(locked, Find<TextEdit>(form, "nameEdit").Properties.ReadOnly);
                Assert.Equal(locked, RangeEditors(form)[0].Properties.ReadOnly);
                Assert.Equal(gidShown, Find<TextEdit>(form, "gidEdit").Visible);
            }
        }

        // A JSON field (here of the JSON-only HEX_STR_PASSWORD type) shows its group's GID and needs one to be confirmed.
        [Theory]
        [InlineData("", false)]
        [InlineData("3,4", true)]
        [InlineData("3,", false)]
        public void JsonItemNeedsGid(string gid, bool accepted)
        {
            var group = new ConfigurationGroupInfo { ElementName = "Radio", Gid = new byte[] { 1, 0 } };
            // MinValue 4 with eight hex digits fits the hex mask, which doubles byte counts into
            // digit counts. ParentItem supplies the GID that the dialog shows.
            var item = new ConfigurationItemInfo { ElementName = "Key", DisplayName = "Key", DataType = DataTypes.HEX_STR_PASSWORD, MinValue = "4", Value = "A1B2C3D4", ParentItem = group };
            using (var form = OpenItem(item, ConfigurationType.JSON))
            {
                var gidEdit = Find<TextEdit>(form, "gidEdit");
                // The GID is shown as its bytes joined by commas. OK accepts 3,4 and stores the
                // bytes 3 and 4, but it refuses an empty text or a trailing comma and leaves 1,0.
                Assert.Equal("1,0", gidEdit.Text);
                gidEdit.Text = gid;
                Assert.Equal(accepted, Confirm(form));
            }
            Assert.Equal(accepted ? new byte[] { 3, 4 } : new byte[] { 1, 0 }, item.Gid);
        }

        // An item with a value list opens on the list tab; OK keeps the list and takes the selected entry, the range
        // tab drops the list and takes the limits, and the list tab without a selection is refused.
        [Theory]
        [InlineData(1, "safe", true)]
        [InlineData(1, null, false)]
        [InlineData(0, "abc", true)]
        public void ValueListOrRangeIsWritten(int tab, string value, bool accepted)
        {
            var item = new ConfigurationItemInfo { ElementName = "Mode", DisplayName = "Mode", DataType = DataTypes.TEXT, Value = "fast" };
            item.Values.AddRange(new[] { "fast", "safe" });
            using (var form = OpenItem(item))
            {
                var chooser = Find<MinMaxValueListChooser>(form, "minMaxValueListChooser");
                // A non-empty value list makes the chooser open on tab 1, with the current value
                // selected in the combo.
                Assert.Equal(1, chooser.SelectedTabIndex);
                Assert.Equal("fast", Find<ComboBoxEdit>(form, "valuesListEdit").Text);
                chooser.SelectedTabIndex = tab;
                if (tab == 1)
                {
                    Find<ComboBoxEdit>(form, "valuesListEdit").EditValue = value;
                }
                else
                {
                    var editors = RangeEditors(form);
                    editors[0].Text = "1";
                    editors[1].Text = "3";
                    // For TEXT the limits are lengths, so abc, with length 3, fits 1..3.
                    editors[2].Text = value;
                }
                Assert.Equal(accepted, Confirm(form));
            }
            // An accepted list edit takes the chosen entry and leaves both limits empty. An
            // accepted range edit takes the limits and clears the list. A refused edit leaves
            // Value at fast.
            Assert.Equal(accepted ? value : "fast", item.Value);
            Assert.Equal(tab == 0 ? new string[0] : new[] { "fast", "safe" }, item.Values);
            Assert.Equal(tab == 0 ? new[] { "1", "3" } : new[] { "", "" }, new[] { item.MinValue, item.MaxValue });
        }

        // Values given to the chooser can be chosen on its list tab; while none is chosen the value is empty.
        [Fact]
        public void ChooserOffersTheValuesItIsGiven()
        {
            using (var form = new Form())
            {
                // Values must be set for the list tab to offer them. Value reads the chosen entry
                // and is empty before one is chosen.
                var chooser = new MinMaxValueListChooser { Values = new[] { "433", "868" }, SelectedTabIndex = 1 };
                form.Controls.Add(chooser);
                Open(form);
                Assert.Equal("", chooser.Value);
                chooser.Value = "868";
                Assert.Equal("868", chooser.Value);
                Assert.True(chooser.IsValid());
            }
        }

        [Fact]
        public void GroupIsAddedAndEdited()
        {
            // A root-only XML configuration, so the new group becomes the root's only child.
            var manager = new ConfigManager2("<configuration TYPE='GROUP' ID='_x0030_' DESCRIPTION=''/>");
            var parent = manager.RootNode;
            using (var form = Open(new formConfigurationGroupEditor(manager.ConfigType) { ConfigurationGroup = new ConfigurationGroupInfo() }))
            {
                // XML groups hide the GID editor.
                Assert.False(Find<TextEdit>(form, "gidEdit").Visible);
                Find<TextEdit>(form, "nameEdit").Text = "Night mode";
                Find<MemoEdit>(form, "descriptionEdit").Text = "Screen";
                Assert.True(Confirm(form));
                // The dialog only fills the group; adding it to the tree is the caller's step
                // after OK.
                manager.AddCategory(parent, form.ConfigurationGroup);
            }
            var group = parent.GroupNodes.Single();
            // The typed name is the display name. The element name is its XML-encoded form, with
            // the space written as _x0020_.
            Assert.Equal(new[] { "Night mode", "Night_x0020_mode", "Screen" }, new[] { group.DisplayName, group.ElementName, group.Description });

            using (var form = Open(new formConfigurationGroupEditor(manager.ConfigType) { ConfigurationGroup = group }))
            {
                Assert.Equal("Night mode", Find<TextEdit>(form, "nameEdit").Text);
                Find<TextEdit>(form, "nameEdit").Text = "Day";
                Assert.True(Confirm(form));
            }
            // Editing an existing group changes the same instance in place, and the untouched
            // description stays Screen.
            Assert.Same(group, parent.GroupNodes.Single());
            Assert.Equal(new[] { "Day", "Day", "Screen" }, new[] { group.DisplayName, group.ElementName, group.Description });
        }

        // An empty name is refused; JSON groups also need a GID, which OK writes as bytes.
        [Theory]
        [InlineData(ConfigurationType.XML, "", null, false)]
        [InlineData(ConfigurationType.JSON, "Radio", "", false)]
        [InlineData(ConfigurationType.JSON, "Radio 2", "3,1", true)]
        public void GroupEditIsChecked(ConfigurationType type, string name, string gid, bool accepted)
        {
            // A null gid marks the XML row, where the GID editor is not filled in.
            var group = new ConfigurationGroupInfo { ElementName = "Radio", Gid = new byte[] { 1, 0 } };
            using (var form = Open(new formConfigurationGroupEditor(type) { ConfigurationGroup = group }))
            {
                Find<TextEdit>(form, "nameEdit").Text = name;
                if (gid != null)
                {
                    Assert.Equal("1,0", Find<TextEdit>(form, "gidEdit").Text);
                    Find<TextEdit>(form, "gidEdit").Text = gid;
                }
                Assert.Equal(accepted, Confirm(form));
            }
            // Only an accepted edit changes the group: its name is stored encoded and its GID as
            // the typed bytes 3 and 1.
            Assert.Equal(accepted ? "Radio_x0020_2" : "Radio", group.ElementName);
            Assert.Equal(accepted ? new byte[] { 3, 1 } : new byte[] { 1, 0 }, group.Gid);
        }
    }
}
