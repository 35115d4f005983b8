/*
 * Exercises ConfigManager2 as a whole: loading a configuration from XML or JSON text or from a
 * signed file, saving and reopening it, reading values by path, changing the group tree, exporting
 * checked nodes, keeping values that failed validation on parsing, and asking for help text in the
 * editor's language. Each test builds its own managers, most of them from the two constant
 * documents, so no test depends on another's state. The file tests write a uniquely named file in
 * the temp folder and delete it once their asserts have passed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using LORRIVEX.Utils.ConfigurationManager.ConfigManager2.LastOperations;
using Xunit;

namespace LORRIVEX.Utils.ConfigManager2.Tests
{
    public class ConfigManagerTests
    {
        /// <summary>
        /// XML form of a configuration: each group and field element carries TYPE GROUP or FIELD
        /// and an ID. Names that are not valid XML names are stored encoded, so Night_x0020_mode is
        /// read back as the element name "Night mode". DESCRIPTION holds text per language in
        /// brackets, and a field can list its allowed values as LISTVALUE children. Mode's list and
        /// Network's ALLOWEDIT are checked after a round trip.
        /// </summary>
        private const string Xml = "<configuration TYPE='GROUP' ID='_x0030_' DESCRIPTION=''>"
            + "<Network TYPE='GROUP' ID='_x0031_' DESCRIPTION='' ALLOWEDIT='True'>"
            + "<Address TYPE='FIELD' ID='_x0031_' DATATYPE='IPADDRESS' VALUE='127.0.0.1'/>"
            + "<Port TYPE='FIELD' ID='_x0032_' DATATYPE='UINTEGER' MINVALUE='1' MAXVALUE='65535' VALUE='8080'/>"
            + "<Mode TYPE='FIELD' ID='_x0033_' DATATYPE='TEXT' VALUE='fast'><LISTVALUE>fast</LISTVALUE><LISTVALUE>safe</LISTVALUE></Mode>"
            + "</Network><Display TYPE='GROUP' ID='_x0032_' DESCRIPTION='[en]Display;[de]Anzeige;'>"
            + "<Night_x0020_mode TYPE='FIELD' ID='_x0034_' DISPLAYNAME='Night mode!' DATATYPE='TIME' HELPTEXTID='7' VALUE='22:00:00'/>"
            + "</Display></configuration>";

        /// <summary>
        /// JSON form with single-quoted strings. Groups carry their GID as a byte array, and fields
        /// carry their UID, data type and limits. Band is a value-list field whose Values hold its
        /// choices. The checked-export tests mark Band and the whole Service group.
        /// </summary>
        private const string Json = "{'ElementName':'configuration','Groups':["
            + "{'ElementName':'Radio','Gid':[1,0],'Fields':[{'ElementName':'Channel','Uid':1,'DataType':'BYTE','MinValue':'1','MaxValue':'16','Value':'5'},"
            + "{'ElementName':'Band','Uid':3,'DataType':'VALUE_LIST','Values':['433','868'],'Value':'868'}]},"
            + "{'ElementName':'Service','Gid':[2,0],'Fields':[{'ElementName':'Serial','Uid':1,'DataType':'NUMBER_STR','Value':'00012345'}]}]}";

        /// <summary>
        /// Each call gives a new, unique path in the temp folder. The file itself is not created
        /// here; the tests pass true to the constructor when they want a new configuration for that
        /// path.
        /// </summary>
        private static FileInfo TempFile()
        {
            return new FileInfo(Path.Combine(Path.GetTempPath(), "cm2-" + Guid.NewGuid().ToString("N") + ".xml"));
        }

        [Fact]
        public void NewSignedFileIsSavedAndReopened()
        {
            FileInfo file = TempFile();
            // True is passed because the file does not exist yet. The tree is then built through
            // AddCategory and AddItem before the signed save.
            var created = new ConfigManager2(file, true);
            var group = new ConfigurationGroupInfo { ElementName = "Display", Gid = new byte[] { 2 } };
            created.AddCategory(created.RootNode, group);
            created.AddItem(group, new ConfigurationItemInfo { ElementName = "Night mode", DisplayName = "Night", Uid = 4, DataType = DataTypes.TIME, Value = "22:00:00" });
            Assert.True(created.SaveSignedFile());

            // A fresh FileInfo and a fresh manager make the values come from disk. Equal
            // ConfigurationXml shows that the signed save kept the whole tree, not just the field
            // read here.
            var reopened = new ConfigManager2(new FileInfo(file.FullName));
            Assert.Equal("22:00:00", reopened.GetProperty("configuration/Display/Night mode", null));
            Assert.Equal(created.ConfigurationXml, reopened.ConfigurationXml);
            file.Delete();
        }

        [Fact]
        public void TamperedFileIsRefusedAndOtherAssembliesMayNotSign()
        {
            FileInfo file = TempFile();
            var manager = new ConfigManager2(file, true);
            manager.AddItem(manager.RootNode, new ConfigurationItemInfo { ElementName = "Port", Uid = 1, DataType = DataTypes.UINTEGER, Value = "8080" });
            Assert.True(manager.SaveSignedFile());
            string signed = File.ReadAllText(file.FullName);
            // Reading back through the constructor succeeds, so the signature written by
            // SaveSignedFile is accepted on load.
            Assert.Equal("8080", new ConfigManager2(file).GetProperty("configuration/Port", null));
            // Called from this test assembly, the public signature check returns false and key
            // generation throws ArgumentException, even for the file just signed.
            Assert.False(ConfigManager2.CheckConfigurationFileSignature(signed));
            Assert.Throws<ArgumentException>(() => ConfigManager2.GenerateKey(signed));

            // The saved file writes attributes with double quotes, so this replacement changes
            // only Port's value and leaves the stored signature as it was.
            string tampered = signed.Replace("VALUE=\"8080\"", "VALUE=\"9090\"");
            File.WriteAllText(file.FullName, tampered);
            Assert.Throws<InvalidSignatureException>(() => new ConfigManager2(file));
            // Self-signing must refuse a file whose signature no longer matches and must leave its
            // text unchanged, so loading still throws afterwards.
            Assert.False(ConfigManager2.SelfSignConfigurationFile(file));
            Assert.Equal(tampered, File.ReadAllText(file.FullName));
            Assert.Throws<InvalidSignatureException>(() => new ConfigManager2(file));
            file.Delete();
        }

        /// <summary>
        /// Both attribute casings are accepted for XML. The ID of Radio is the encoded form of its
        /// GID, which is read back as the bytes 1 and 0, and the field inherits it. The JSON case
        /// must give the same tree from Gid and Uid.
        /// </summary>
        [Theory]
        [InlineData("<configuration TYPE='GROUP' ID='_x0030_'><Radio TYPE='GROUP' ID='_x0031__x002C_0'><Channel TYPE='FIELD' ID='_x0031_' DATATYPE='BYTE' VALUE='5'/></Radio></configuration>", ConfigurationType.XML)]
        [InlineData("<configuration type='GROUP' id='_x0030_'><Radio type='GROUP' id='_x0031__x002C_0'><Channel type='FIELD' id='_x0031_' datatype='BYTE' value='5'/></Radio></configuration>", ConfigurationType.XML)]
        [InlineData("{'ElementName':'configuration','Groups':[{'ElementName':'Radio','Gid':[1,0],'Fields':[{'ElementName':'Channel','Uid':1,'DataType':'BYTE','Value':'5'}]}]}", ConfigurationType.JSON)]
        public void ConfigTextIsReadAsXmlOrJson(string text, ConfigurationType expected)
        {
            var manager = new ConfigManager2(text);
            Assert.Equal(expected, manager.ConfigType);
            // Single() checks that there is exactly one group with exactly one field, so neither
            // format may produce extra nodes.
            ConfigurationItemInfo field = manager.RootNode.GroupNodes.Single().FieldNodes.Single();
            Assert.Equal(new byte[] { 1, 0 }, field.Gid);
            Assert.Equal(1u, field.Uid);
            Assert.Equal(DataTypes.BYTE, field.DataType);
            Assert.Equal("5", field.Value);
        }

        [Fact]
        public void XmlWithoutConfigurationGroupIsRefused()
        {
            // The root has no TYPE='GROUP' attribute, so the text is refused with
            // ArgumentException rather than read as an empty tree.
            Assert.Throws<ArgumentException>(() => new ConfigManager2("<configuration><Port TYPE='FIELD'/></configuration>"));
        }

        /// <summary>
        /// Paths match element names case-insensitively, may use backslashes and use decoded names.
        /// A path that stops at a group, names a missing element or goes below a field yields the
        /// given default.
        /// </summary>
        [Theory]
        [InlineData("configuration/Network/Port", "8080")]
        [InlineData(@"CONFIGURATION\network\port", "8080")]
        [InlineData("configuration/Display/Night mode", "22:00:00")]
        [InlineData("configuration/Network/Missing", "default")]
        [InlineData("configuration/Network", "default")]
        [InlineData("configuration/Network/Port/Extra", "default")]
        public void GetPropertyReadsPathOrGivesDefault(string path, string expected)
        {
            Assert.Equal(expected, new ConfigManager2(Xml).GetProperty(path, "default"));
        }

        [Fact]
        public void StructureChangesAreAppliedAndTracked()
        {
            var manager = new ConfigManager2(Xml);
            string original = manager.ConfigurationXml;
            var group = new ConfigurationGroupInfo { ElementName = "Extra", Gid = new byte[] { 3 } };
            manager.AddCategory(manager.RootNode, group);
            // Adding a category is recorded as the last operation, and that operation holds the
            // very group object passed in.
            Assert.Same(group, Assert.IsType<AddCategoryOperation>(manager.LastOperation).AddedItem);

            var item = new ConfigurationItemInfo { ElementName = "Level", Uid = 1, DataType = DataTypes.BYTE, Value = "3" };
            manager.AddItem(group, item);
            // Adding an item clears the last operation instead of recording one.
            Assert.Null(manager.LastOperation);
            Assert.Equal("3", manager.GetProperty("configuration/Extra/Level", null));
            // After AddItem the item's Gid equals its group's, {3}.
            Assert.Equal(new byte[] { 3 }, item.Gid);

            // Each delete reports true only when something was removed, so a second delete of the
            // same node gives false. After both deletes the XML equals the original, so adding and
            // deleting leave no trace.
            Assert.True(manager.DeleteItem(item));
            Assert.False(manager.DeleteItem(item));
            Assert.True(manager.DeleteCategory(group));
            Assert.False(manager.DeleteCategory(group));
            Assert.Equal(original, manager.ConfigurationXml);
        }

        /// <summary>
        /// After Inner is removed, an Outer left with neither groups nor fields is removed from the
        /// root too. An Outer that still holds a field stays.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RemoveCategoryAlsoRemovesTheParentItEmptied(bool parentHasField)
        {
            var manager = new ConfigManager2(Xml);
            var outer = new ConfigurationGroupInfo { ElementName = "Outer" };
            var inner = new ConfigurationGroupInfo { ElementName = "Inner" };
            manager.AddCategory(manager.RootNode, outer);
            manager.AddCategory(outer, inner);
            if (parentHasField)
            {
                manager.AddItem(outer, new ConfigurationItemInfo { ElementName = "Level", DataType = DataTypes.BYTE, Value = "1" });
            }

            manager.RemoveCategory(inner);
            Assert.Empty(outer.GroupNodes);
            Assert.Equal(parentHasField, manager.RootNode.GroupNodes.Contains(outer));
        }

        [Fact]
        public void ConfigurationXmlReadsBackTheSameTree()
        {
            var manager = new ConfigManager2(Xml);
            // Feeding ConfigurationXml back in must give identical XML, and the decoded name,
            // display name, value list and ALLOWEDIT must survive.
            var again = new ConfigManager2(manager.ConfigurationXml);
            Assert.Equal(manager.ConfigurationXml, again.ConfigurationXml);

            // Groups and fields keep document order: GroupNodes[1] is Display, and FieldNodes[2]
            // of Network is Mode.
            ConfigurationItemInfo night = again.RootNode.GroupNodes[1].FieldNodes[0];
            Assert.Equal("Night mode", night.ElementName);
            Assert.Equal("Night mode!", night.DisplayName);
            Assert.Equal(new[] { "fast", "safe" }, again.RootNode.GroupNodes[0].FieldNodes[2].Values);
            Assert.True(again.RootNode.GroupNodes[0].AllowEdit);
        }

        [Fact]
        public void CheckedExportKeepsCheckedFieldsAndFieldsOfCheckedGroups()
        {
            var manager = new ConfigManager2(Json);
            // Band is checked on its own and Service as a whole group; Channel stays unchecked.
            manager.RootNode.GroupNodes[0].FieldNodes[1].Checked = true;
            manager.RootNode.GroupNodes[1].Checked = true;

            // The exported XML is parsed again so the test checks the tree it describes: Radio
            // keeps only Band, while Service keeps all its fields.
            ConfigurationGroupInfo exported = new ConfigManager2(manager.CheckedNodesConfigurationXml).RootNode;
            Assert.Equal(2, exported.GroupNodes.Count);
            Assert.Equal("Band", Assert.Single(exported.GroupNodes[0].FieldNodes).ElementName);
            Assert.Equal("Serial", Assert.Single(exported.GroupNodes[1].FieldNodes).ElementName);

            // The flat parameter list has one entry per exported field, in tree order. Each entry
            // holds its group's GID, its UID and its value: Band gives {1,0}, 3 and 868, and
            // Serial gives {2,0}.
            var parameters = manager.G7CheckedConfigurationParameters;
            Assert.Equal(2, parameters.Count);
            Assert.Equal(new byte[] { 1, 0 }, parameters[0].Gid);
            Assert.Equal(3u, parameters[0].Uid);
            Assert.Equal("868", parameters[0].Value);
            Assert.Equal(new byte[] { 2, 0 }, parameters[1].Gid);
        }

        [Fact]
        public void CheckedGroupWithoutFieldsExportsNothing()
        {
            var manager = new ConfigManager2(Json);
            // The root has groups but no fields of its own, so checking it selects nothing. A
            // checked group covers only its direct fields, and an empty selection exports an empty
            // string and no parameters.
            manager.RootNode.Checked = true;
            Assert.Equal(string.Empty, manager.CheckedNodesConfigurationXml);
            Assert.Empty(manager.G7CheckedConfigurationParameters);
        }

        /// <summary>
        /// Channel is a BYTE limited to 1..16. 300 does not fit a byte, so the parsed value becomes
        /// 0. 20 fits the byte but lies outside the range, so it is kept. Both mark the root as
        /// failed on parsing and keep the raw text in InvalidValueOnParsing.
        /// </summary>
        [Theory]
        [InlineData("300", "0")]
        [InlineData("20", "20")]
        public void InvalidValueIsMarkedOnParsingUntilAValidOneIsSet(string value, string kept)
        {
            var manager = new ConfigManager2("<configuration TYPE='GROUP' ID='_x0030_'><Radio TYPE='GROUP' ID='_x0031_'>"
                + "<Channel TYPE='FIELD' ID='_x0031_' DATATYPE='BYTE' MINVALUE='1' MAXVALUE='16' VALUE='" + value + "'/></Radio></configuration>");
            ConfigurationGroupInfo root = manager.RootNode;
            ConfigurationItemInfo channel = root.GroupNodes[0].FieldNodes[0];
            Assert.True(root.ValidationFailedOnParsing);
            Assert.Equal(value, channel.InvalidValueOnParsing);
            Assert.Equal(kept, channel.Value);

            // Setting a valid value clears the root's flag and raises ValidationErrorsChanged on
            // the root, where the handler attached after parsing observes it.
            bool raised = false;
            root.ValidationErrorsChanged += (s, e) => raised = true;
            channel.Value = "5";
            Assert.False(root.ValidationFailedOnParsing);
            Assert.True(raised);
        }

        [Fact]
        public void HelpTextIsAskedInTheEditorLanguage()
        {
            var manager = new ConfigManager2(Xml);
            // GetLanguages lists every LanguageCodes name as a key, in enum order, each paired
            // with a display name such as German.
            KeyValuePair<string, string>[] languages = manager.GetLanguages();
            Assert.Equal(Enum.GetNames(typeof(LanguageCodes)), languages.Select(x => x.Key));
            Assert.Contains(new KeyValuePair<string, string>("DE", "German"), languages);

            // The handler answers with the language plus the id and marks the event handled.
            // Before any editor has run, the language is English, which gives en7.
            manager.CustomHelpText += (s, e) =>
            {
                e.HelpText = e.HelpTextLanguage.TwoLetterISOLanguageName + e.HelpTextId;
                e.Handled = true;
            };
            Assert.Equal("en7", manager.GetHelpText(new CustomHelpTextEventArgs(7, null)));

            // The language set through the editor stays on the manager after the editor is
            // disposed.
            using (var editor = new ConfigEditor(manager))
            {
                editor.UpdateLanguage(new CultureInfo("de"));
            }
            Assert.Equal("de7", manager.GetHelpText(new CustomHelpTextEventArgs(7, null)));
        }
    }
}
