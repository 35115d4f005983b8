using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using Newtonsoft.Json.Linq;

namespace LORRIVEX.Utils.ConfigManager2
{
    /// <summary>
    /// A field of the configuration tree. In XML it is an element with TYPE="FIELD" whose ID holds
    /// the Uid, with DATATYPE, HELPTEXTID, MINVALUE, MAXVALUE, READONLY and VALUE, and one
    /// LISTVALUE child element per allowed value. In JSON it is an object with the properties Uid,
    /// DataType, HelpTextId, MinValue, MaxValue, Values, ReadOnly and Value.
    /// </summary>
    public class ConfigurationItemInfo : ConfigurationBase
    {
        /// <summary>
        /// Epoch for DAYS_SINCE and SECS_SINCE, as in MinMaxValueListChooser.
        /// </summary>
        private static readonly DateTime _defaultStartTime = new DateTime(2001, 1, 1);
        private string _value = string.Empty;
        private bool _validationFailedOnParsing = false;

        #region Events
        public event EventHandler ConfigurationItemChanged;
        #endregion

        #region Properties
        public uint Uid { get; set; }

        public uint HelpTextId { get; set; }

        public DataTypes DataType { get; set; }

        public string MinValue { get; set; } = string.Empty;

        public string MaxValue { get; set; } = string.Empty;

        public bool ReadOnly { get; set; }

        /// <summary>
        /// The group's Gid, unless one was set on the field itself.
        /// </summary>
        public override byte[] Gid
        {
            get { return base.Gid ?? ParentItem?.Gid; }
            set { base.Gid = value; }
        }

        /// <summary>
        /// The allowed values; the same list as ValuesList.
        /// </summary>
        public List<string> Values
        {
            get { return ValuesList; }
        }

        public List<string> ValuesList { get; set; } = new List<string>();

        /// <summary>
        /// The text a field held when it failed validation on parsing.
        /// </summary>
        public string InvalidValueOnParsing { get; private set; }

        public override bool ValidationFailedOnParsing
        {
            get { return _validationFailedOnParsing; }
        }

        /// <summary>
        /// A valid value clears the mark set on parsing, and the root is told.
        /// </summary>
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                bool changed = _value != value;
                _value = value;

                if (_validationFailedOnParsing && ValidationController.IsValid(this))
                {
                    _validationFailedOnParsing = false;
                    ConfigurationGroupInfo root = ParentItem;
                    while (root != null && root.ParentItem != null)
                    {
                        root = root.ParentItem;
                    }
                    root?.OnValidationErrorsChanged();
                }

                if (changed)
                {
                    ConfigurationItemChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        #endregion

        public ConfigurationItemInfo()
        {
            Type = ConfigurationItemTypes.FIELD;
        }

        /// <summary>
        /// The value as its data type: byte, ushort, uint, int, decimal (device culture), bool,
        /// DateTime, TimeSpan or Color; other types give the string.
        /// </summary>
        public object GetObject()
        {
            object result;
            switch (DataType)
            {
                case DataTypes.BYTE:
                    result = byte.Parse(Value);
                    break;
                case DataTypes.WORD:
                    result = ushort.Parse(Value);
                    break;
                case DataTypes.UINTEGER:
                    result = uint.Parse(Value);
                    break;
                case DataTypes.INTEGER:
                    result = int.Parse(Value);
                    break;
                case DataTypes.DECIMAL:
                    result = decimal.Parse(Value, ConfigManager2.DeviceCulture);
                    break;
                case DataTypes.BOOLEAN:
                    result = bool.Parse(Value);
                    break;
                case DataTypes.DATE:
                case DataTypes.DATETIME:
                    result = DateTime.Parse(Value);
                    break;
                case DataTypes.TIME:
                    // "14:30:00", or a date-time whose time of day is taken.
                    TimeSpan time;
                    result = TimeSpan.TryParse(Value, out time) ? time : DateTime.Parse(Value).TimeOfDay;
                    break;
                case DataTypes.DAYS_SINCE:
                    result = _defaultStartTime.AddDays(double.Parse(Value));
                    break;
                case DataTypes.SECS_SINCE:
                    result = _defaultStartTime.AddSeconds(double.Parse(Value));
                    break;
                case DataTypes.COLOR:
                    // "R,G,B" or one packed ARGB integer.
                    string[] rgb = Value.Split(',');
                    result = rgb.Length == 3 ? Color.FromArgb(int.Parse(rgb[0]), int.Parse(rgb[1]), int.Parse(rgb[2])) : Color.FromArgb(int.Parse(Value));
                    break;
                default:
                    result = Value;
                    break;
            }
            return result;
        }

        #region XML/JSON
        internal static ConfigurationItemInfo FromXml(XmlElement element, ConfigurationGroupInfo parent)
        {
            ConfigurationItemInfo item = new ConfigurationItemInfo() { ParentItem = parent };
            item.ReadXml(element);
            item.Uid = ParseUInt(XmlConvert.DecodeName(element.GetAttribute("ID")));
            item.HelpTextId = ParseUInt(element.GetAttribute("HELPTEXTID"));
            item.DataType = (DataTypes)Enum.Parse(typeof(DataTypes), element.GetAttribute("DATATYPE"));
            item.MinValue = element.GetAttribute("MINVALUE");
            item.MaxValue = element.GetAttribute("MAXVALUE");
            item.ReadOnly = bool.TryParse(element.GetAttribute("READONLY"), out bool readOnly) && readOnly;
            item.Values.AddRange(element.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "LISTVALUE").Select(x => x.InnerText));
            item.SetParsedValue(element.GetAttribute("VALUE"));
            return item;
        }

        internal static ConfigurationItemInfo FromJson(JObject json, ConfigurationGroupInfo parent)
        {
            ConfigurationItemInfo item = new ConfigurationItemInfo() { ParentItem = parent };
            item.ReadJson(json);
            item.Uid = (uint?)json["Uid"] ?? 0;
            item.HelpTextId = (uint?)json["HelpTextId"] ?? 0;
            item.DataType = (DataTypes)Enum.Parse(typeof(DataTypes), (string)json["DataType"]);
            item.MinValue = (string)json["MinValue"] ?? string.Empty;
            item.MaxValue = (string)json["MaxValue"] ?? string.Empty;
            item.ReadOnly = (bool?)json["ReadOnly"] ?? false;
            item.Values.AddRange(json["Values"]?.Values<string>() ?? Enumerable.Empty<string>());
            item.SetParsedValue((string)json["Value"] ?? string.Empty);
            return item;
        }

        internal XmlElement ToXml(XmlDocument document)
        {
            XmlElement element = CreateElement(document, Uid.ToString());
            element.SetAttribute("DATATYPE", DataType.ToString());
            element.SetAttribute("HELPTEXTID", HelpTextId.ToString());
            element.SetAttribute("MINVALUE", MinValue);
            element.SetAttribute("MAXVALUE", MaxValue);
            element.SetAttribute("READONLY", ReadOnly.ToString());
            element.SetAttribute("VALUE", Value);
            foreach (string value in Values)
            {
                element.AppendChild(document.CreateElement("LISTVALUE")).InnerText = value;
            }
            return element;
        }

        /// <summary>
        /// A value that fails validation is kept in InvalidValueOnParsing and marks the field; when
        /// GetObject can't convert it either, the field holds its type's default instead.
        /// </summary>
        private void SetParsedValue(string value)
        {
            _value = value;
            if (!ValidationController.IsValid(this))
            {
                InvalidValueOnParsing = value;
                _validationFailedOnParsing = true;
                try
                {
                    GetObject();
                }
                catch (Exception)
                {
                    _value = GetDefaultValue(DataType);
                }
            }
        }

        private static string GetDefaultValue(DataTypes dataType)
        {
            string result;
            switch (dataType)
            {
                case DataTypes.BOOLEAN:
                    result = bool.FalseString;
                    break;
                case DataTypes.DATE:
                case DataTypes.DATETIME:
                    result = _defaultStartTime.ToString();
                    break;
                case DataTypes.TIME:
                    result = TimeSpan.Zero.ToString();
                    break;
                case DataTypes.COLOR:
                    result = "0,0,0";
                    break;
                default:
                    result = "0";
                    break;
            }
            return result;
        }

        private static uint ParseUInt(string value)
        {
            uint result;
            uint.TryParse(value, out result);
            return result;
        }
        #endregion
    }
}
