using System.Xml;
using Newtonsoft.Json.Linq;

namespace LORRIVEX.Utils.ConfigManager2
{
    /// <summary>
    /// What groups and fields share. In XML both are elements named after ElementName (passed
    /// through XmlConvert.EncodeName) with the attributes TYPE, ID, DESCRIPTION and, where a
    /// display name is stored, DISPLAYNAME. In JSON both are objects with the properties
    /// ElementName, DisplayName and Description.
    /// </summary>
    public abstract class ConfigurationBase
    {
        private string _displayName;

        #region Properties
        public string ElementName { get; set; }

        /// <summary>
        /// Falls back to the element name while no display name is stored.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return string.IsNullOrEmpty(_displayName) ? ElementName : _displayName;
            }
            set
            {
                _displayName = value;
            }
        }

        public string Description { get; set; } = string.Empty;

        public bool Checked { get; set; }

        public ConfigurationItemTypes Type { get; set; }

        public ConfigurationGroupInfo ParentItem { get; set; }

        public virtual byte[] Gid { get; set; }

        public abstract bool ValidationFailedOnParsing { get; }
        #endregion

        #region XML/JSON
        protected XmlElement CreateElement(XmlDocument document, string id)
        {
            XmlElement element = document.CreateElement(XmlConvert.EncodeName(ElementName));
            element.SetAttribute("TYPE", Type.ToString());
            element.SetAttribute("ID", XmlConvert.EncodeName(id));
            element.SetAttribute("DESCRIPTION", Description);
            if (!string.IsNullOrEmpty(_displayName))
            {
                element.SetAttribute("DISPLAYNAME", _displayName);
            }
            return element;
        }

        protected void ReadXml(XmlElement element)
        {
            ElementName = XmlConvert.DecodeName(element.Name);
            DisplayName = element.GetAttribute("DISPLAYNAME");
            Description = element.GetAttribute("DESCRIPTION");
        }

        protected void ReadJson(JObject json)
        {
            ElementName = (string)json["ElementName"];
            DisplayName = (string)json["DisplayName"];
            Description = (string)json["Description"] ?? string.Empty;
        }
        #endregion
    }
}
