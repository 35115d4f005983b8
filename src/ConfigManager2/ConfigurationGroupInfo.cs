using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using LORRIVEX.Comms.Devices.G7;
using LORRIVEX.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LORRIVEX.Utils.ConfigManager2
{
    /// <summary>
    /// A group of the configuration tree. In XML it is an element with TYPE="GROUP" whose ID holds
    /// the Gid (its bytes joined by commas, encoded as an XML name, so {0} is "_x0030_"), with
    /// ALLOWEDIT, and whose child elements are its groups (TYPE="GROUP") and fields
    /// (TYPE="FIELD"). In JSON it is an object with Gid (array of numbers), AllowEdit, Groups and
    /// Fields.
    /// </summary>
    public class ConfigurationGroupInfo : ConfigurationBase
    {
        #region Events
        /// <summary>
        /// Raised by the root when a field below it changes its validity.
        /// </summary>
        public event EventHandler ValidationErrorsChanged;
        #endregion

        #region Properties
        public List<ConfigurationGroupInfo> GroupNodes { get; } = new List<ConfigurationGroupInfo>();

        public List<ConfigurationItemInfo> FieldNodes { get; } = new List<ConfigurationItemInfo>();

        /// <summary>
        /// The groups, then the fields.
        /// </summary>
        public List<ConfigurationBase> ChildNodes
        {
            get
            {
                return GroupNodes.Cast<ConfigurationBase>().Concat(FieldNodes).ToList();
            }
        }

        public bool AllowEdit { get; set; }

        /// <summary>
        /// True while any field below this group is marked invalid.
        /// </summary>
        public override bool ValidationFailedOnParsing
        {
            get
            {
                return GroupNodes.Any(x => x.ValidationFailedOnParsing) || FieldNodes.Any(x => x.ValidationFailedOnParsing);
            }
        }
        #endregion

        public ConfigurationGroupInfo()
        {
            Type = ConfigurationItemTypes.GROUP;
        }

        #region Parsing
        /// <summary>
        /// Builds the tree from a configuration element. Attribute names are read in upper case.
        /// </summary>
        public static bool TryParse(XmlNode node, out ConfigurationGroupInfo group)
        {
            group = null;
            try
            {
                if (node != null)
                {
                    group = FromXml((XmlElement)node.ConvertToStandardFormat(LowerUpperChooser.None, LowerUpperChooser.Upper), null);
                }
            }
            catch (Exception ex)
            {
                ApplicationLogger.LogError("Could not parse the configuration", ex);
                group = null;
            }
            return group != null;
        }

        /// <summary>
        /// Text starting with '&lt;' is read as a configuration element, anything else as JSON.
        /// </summary>
        public static ConfigurationType Parse(string configString, out ConfigurationGroupInfo group)
        {
            ConfigurationType result;
            if (configString.TrimStart().StartsWith("<"))
            {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.LoadXml(configString);
                if (!TryParse(document.DocumentElement, out group))
                    throw new ArgumentException("The XML is not a configuration.");
                result = ConfigurationType.XML;
            }
            else
            {
                // Dates stay text, so values are read exactly as written.
                group = FromJson(JsonConvert.DeserializeObject<JObject>(configString, new JsonSerializerSettings() { DateParseHandling = DateParseHandling.None }), null);
                result = ConfigurationType.JSON;
            }
            return result;
        }

        private static ConfigurationGroupInfo FromXml(XmlElement element, ConfigurationGroupInfo parent)
        {
            ConfigurationGroupInfo group = null;
            if (element.GetAttribute("TYPE") == ConfigurationItemTypes.GROUP.ToString())
            {
                group = new ConfigurationGroupInfo() { ParentItem = parent };
                group.ReadXml(element);
                string gid = XmlConvert.DecodeName(element.GetAttribute("ID"));
                group.Gid = gid.Length == 0 ? null : gid.Split(',').Select(byte.Parse).ToArray();
                group.AllowEdit = bool.TryParse(element.GetAttribute("ALLOWEDIT"), out bool allowEdit) && allowEdit;

                foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>())
                {
                    if (child.GetAttribute("TYPE") == ConfigurationItemTypes.GROUP.ToString())
                    {
                        group.GroupNodes.Add(FromXml(child, group));
                    }
                    else if (child.GetAttribute("TYPE") == ConfigurationItemTypes.FIELD.ToString())
                    {
                        group.FieldNodes.Add(ConfigurationItemInfo.FromXml(child, group));
                    }
                }
            }
            return group;
        }

        private static ConfigurationGroupInfo FromJson(JObject json, ConfigurationGroupInfo parent)
        {
            ConfigurationGroupInfo group = new ConfigurationGroupInfo() { ParentItem = parent };
            group.ReadJson(json);
            group.Gid = json["Gid"]?.Values<byte>().ToArray();
            group.AllowEdit = (bool?)json["AllowEdit"] ?? false;

            foreach (JObject child in json["Groups"] ?? new JArray())
            {
                group.GroupNodes.Add(FromJson(child, group));
            }
            foreach (JObject child in json["Fields"] ?? new JArray())
            {
                group.FieldNodes.Add(ConfigurationItemInfo.FromJson(child, group));
            }
            return group;
        }
        #endregion

        #region Output
        public XmlNode ToXml(XmlDocument document)
        {
            XmlElement element = CreateElement(document);
            foreach (ConfigurationGroupInfo group in GroupNodes)
            {
                element.AppendChild(group.ToXml(document));
            }
            foreach (ConfigurationItemInfo field in FieldNodes)
            {
                element.AppendChild(field.ToXml(document));
            }
            return element;
        }

        /// <summary>
        /// Keeps the checked fields, every field of a checked group (the editor's tree checks
        /// groups), and the groups that are checked or hold something kept.
        /// With recursive false only this group's own fields are looked at. Returns null when
        /// nothing is kept.
        /// </summary>
        public XmlNode ToXmlCheckNodesOnly(XmlDocument document, bool recursive)
        {
            XmlElement element = CreateElement(document);
            bool keep = Checked;
            if (recursive)
            {
                foreach (ConfigurationGroupInfo group in GroupNodes)
                {
                    XmlNode child = group.ToXmlCheckNodesOnly(document, true);
                    if (child != null)
                    {
                        element.AppendChild(child);
                        keep = true;
                    }
                }
            }
            foreach (ConfigurationItemInfo field in FieldNodes.Where(x => x.Checked || Checked))
            {
                element.AppendChild(field.ToXml(document));
                keep = true;
            }
            return keep ? element : null;
        }

        /// <summary>
        /// One parameter per checked field, or field of a checked group, of this group and, with recursive, of every group
        /// below it.
        /// </summary>
        public List<ConfigurationParameter> ToCheckedConfigurationParametersOnly(bool recursive)
        {
            List<ConfigurationParameter> result = new List<ConfigurationParameter>();
            if (recursive)
            {
                foreach (ConfigurationGroupInfo group in GroupNodes)
                {
                    result.AddRange(group.ToCheckedConfigurationParametersOnly(true));
                }
            }
            result.AddRange(FieldNodes.Where(x => x.Checked || Checked).Select(x => new ConfigurationParameter() { Gid = x.Gid, Uid = x.Uid, Value = x.Value }));
            return result;
        }

        private XmlElement CreateElement(XmlDocument document)
        {
            XmlElement element = CreateElement(document, Gid == null ? string.Empty : string.Join(",", Gid));
            element.SetAttribute("ALLOWEDIT", AllowEdit.ToString());
            return element;
        }
        #endregion

        internal void OnValidationErrorsChanged()
        {
            ValidationErrorsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
