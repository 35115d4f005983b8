/*
 * Loads, builds, edits and saves a configuration tree kept in a signed XML file whose gatconfig
 * root holds metadata, configuration and signature elements. A file is either opened, with its
 * signature verified before anything is parsed, or created as an empty skeleton, and the nested
 * configuration element is then parsed into RootNode; a configuration string can also be parsed
 * directly, with no file kept. The category and item methods edit the tree under RootNode.
 * SaveSignedFile writes the tree back into the document, recomputes the signature over metadata
 * plus configuration through GenerateKey, and saves. Help text comes from handlers of the
 * CustomHelpText event. A small TreeList operation that runs a delegate on each node sits
 * alongside.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using LORRIVEX.Comms.Devices.G7.Helpers;
using LORRIVEX.Logging;
using LORRIVEX.Utils.ConfigurationManager.ConfigManager2.LastOperations;
using SmartAssembly.Attributes;
using System.Security.Cryptography;
using System.Linq;
using System.Globalization;
using LORRIVEX.Comms.Devices.G7;

namespace LORRIVEX.Utils.ConfigManager2
{
    /// <summary>
    /// Holds one configuration tree in RootNode; the file-based paths also keep the loaded
    /// XmlDocument and FileInfo so SaveSignedFile can rewrite that same file.
    /// </summary>
    public class ConfigManager2
    {
        #region Events
        public delegate void CustomHelpTextEventHandler(object sender, CustomHelpTextEventArgs e);

        /// <summary>
        /// Raised by GetHelpText; a handler fills HelpText on the passed args, and GetHelpText
        /// returns that value.
        /// </summary>
        public event CustomHelpTextEventHandler CustomHelpText;
        #endregion
        #region Static
        public static CultureInfo DeviceCulture = CultureInfo.CreateSpecificCulture("de-AT");
        #endregion
        #region MembersProperties
        public ConfigurationGroupInfo RootNode { get; set; }

        /// <summary>
        /// Gives the XML of only the checked nodes, or an empty string when nothing is checked or
        /// the checked part holds no element with TYPE='FIELD', as when only group nodes are
        /// ticked.
        /// </summary>
        public string CheckedNodesConfigurationXml
        {
            get
            {
                string result = string.Empty;
                XmlNode filteredGroup = null;
                XmlDocument xmlDocument = new XmlDocument();

                filteredGroup = RootNode.ToXmlCheckNodesOnly(xmlDocument, true);

                if (filteredGroup != null)
                {
                    //check if the user selects only a group-node
                    var selectedFields = filteredGroup.SelectNodes("//*[@TYPE='FIELD']");
                    if (selectedFields != null && selectedFields.Count > 0)
                    {
                        result = filteredGroup.OuterXml;
                    }
                }

                return result;
            }

        }


        public List<ConfigurationParameter> G7CheckedConfigurationParameters
        {
            get
            {
                return RootNode.ToCheckedConfigurationParametersOnly(true);
            }
        }

        /// <summary>
        /// Serializes the whole tree into a throwaway document, so RootNode must have been set.
        /// </summary>
        public string ConfigurationXml
        {
            get
            {
                return RootNode.ToXml(new XmlDocument()).OuterXml;
            }
        }

        public ConfigurationType ConfigType { get; private set; }

        public CultureInfo CurrentLanguage { get; set; }

        #endregion
        #region Members
        /// <summary>
        /// The full signed document read from or created for _file; SaveSignedFile replaces its
        /// configuration and signature content in place.
        /// </summary>
        XmlDocument _signedXmlDocument = null;
        /// <summary>
        /// Fallback help-text language, used when CurrentLanguage is null.
        /// </summary>
        LanguageCodes _currentLanguage = LanguageCodes.EN;
        /// <summary>
        /// Set by the open and create helpers; stays null after string parsing, which makes
        /// SaveSignedFile return false.
        /// </summary>
        private FileInfo _file;

        #endregion

        #region Constructors
        /// <summary>
        /// A call with just a file binds here rather than to the overload with the optional flag,
        /// because C# prefers the candidate that needs no default argument; ConfigType therefore
        /// keeps its default value on this path.
        /// </summary>
        public ConfigManager2(FileInfo file)
        {
            OpenExistingSignedConfigurationFile(file);
        }

        /// <summary>
        /// With createNew, any existing file is deleted and replaced by an empty one plus an
        /// in-memory skeleton; otherwise the file must exist and pass the signature check, or the
        /// open helper throws.
        /// </summary>
        public ConfigManager2(FileInfo file, bool createNew = false)
        {
            if (createNew)
            {
                CreateNewSignedConfigurationFile(file);
            }
            else
            {
                OpenExistingSignedConfigurationFile(file);
            }

            ConfigType = ConfigurationType.XML;
        }

        /// <summary>
        /// Parses a configuration string and lets the parser report its type; no file or signed
        /// document is kept.
        /// </summary>
        public ConfigManager2(string configString)
        {
            ConfigurationGroupInfo cgInfo;

            ConfigType = ConfigurationGroupInfo.Parse(configString, out cgInfo);

            RootNode = cgInfo;
        }
        #endregion

        /// <summary>
        /// Recomputes the signature from the outer XML of the metadata and configuration elements,
        /// concatenated in that order, and compares it with the text of the signature element.
        /// Every failure, including a refused caller, malformed XML or a missing element, is logged
        /// and reported as false rather than thrown.
        /// </summary>
        [EncodeStrings, ObfuscateControlFlow]
        public static bool CheckConfigurationFileSignature(string configurationFileContents)
        {
            string xmlRawData = string.Empty;

            // Every call waits half a second before checking, whatever the outcome.
            System.Threading.Thread.Sleep(500);

            try
            {
                // if we are not on the list then we shall not work pied piper
                if (!EncryptionFunctions.CheckCaller())
                    throw new ArgumentException("You are not allowed to access this method.");

                XmlDocument doc = new XmlDocument();
                // A null resolver stops external entities and DTDs from being fetched while the
                // text loads.
                doc.XmlResolver = null;
                doc.LoadXml(configurationFileContents);

                XmlNode node = null; ;
                node = doc.SelectSingleNode("/gatconfig/metadata");
                xmlRawData += node.OuterXml;

                node = doc.SelectSingleNode("/gatconfig/configuration");
                xmlRawData += node.OuterXml;

                string key = GenerateKey(xmlRawData);

                node = doc.SelectSingleNode("/gatconfig/signature");

                // Ordinal comparison of the stored text with the newly generated 88-character key,
                // so any difference fails, including whitespace around the text.
                if (node.InnerText.Equals(key))
                    return true;
            }
            catch (Exception ex)
            {
                ApplicationLogger.LogError("Signature invalid", ex);
            }

            return false;
        }

        /// <summary>
        /// Signs a file in place: it builds the same metadata-plus-configuration input as the
        /// check, writes the result into the existing signature element and saves the document
        /// back; returns false on any logged failure, such as a missing signature element.
        /// </summary>
        [EncodeStrings, ObfuscateControlFlow]
        public static bool SelfSignConfigurationFile(FileInfo file)
        {
            bool result = false;

            string xmlRawData = string.Empty;

            try
            {
                // if we are not on the list then we shall not work pied piper
                if (!EncryptionFunctions.CheckCaller())
                    throw new ArgumentException("You are not allowed to access this method.");

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(file.FullName);

                XmlNode node = null; ;
                node = doc.SelectSingleNode("/gatconfig/metadata");
                xmlRawData += node.OuterXml;


                node = doc.SelectSingleNode("/gatconfig/configuration");
                xmlRawData += node.OuterXml;


                string key = GenerateKey(xmlRawData);

                node = doc.SelectSingleNode("/gatconfig/signature");

                node.InnerText = key;
                doc.Save(file.FullName);

                result = true;
            }
            catch (Exception ex)
            {
                ApplicationLogger.LogError("Signature invalid", ex);
            }

            return result;
        }

        /// <summary>
        /// Links the group to its parent before adding it, and records the addition as the only
        /// operation LastOperation can report; the other edit methods clear that record or leave it
        /// unchanged.
        /// </summary>
        public void AddCategory(ConfigurationGroupInfo parent, ConfigurationGroupInfo newGroup)
        {
            newGroup.ParentItem = parent;
            parent.GroupNodes.Add(newGroup);
            _lastOperation = new AddCategoryOperation() { AddedItem = newGroup };
        }

        /// <summary>
        /// Detaches the group from its parent. If the parent's ChildNodes then reports none, the
        /// parent is also detached from the grandparent, one level up only. A group with no parent
        /// is left untouched.
        /// </summary>
        public void RemoveCategory(ConfigurationGroupInfo group)
        {
            if (group.ParentItem != null)
            {
                group.ParentItem.GroupNodes.Remove(group);

                if (group.ParentItem.ChildNodes.Count == 0)
                {
                    //remove the parent group as well
                    if (group.ParentItem.ParentItem != null)
                    {
                        group.ParentItem.ParentItem.GroupNodes.Remove(group.ParentItem);
                        _lastOperation = null;
                    }

                }
            }
        }



        /// <summary>
        /// Sets the back-reference before adding so the item points at its category; clears
        /// LastOperation.
        /// </summary>
        public void AddItem(ConfigurationGroupInfo parent, ConfigurationItemInfo newItem)
        {
            newItem.ParentItem = parent;
            parent.FieldNodes.Add(newItem);
            _lastOperation = null;

        }

        /// <summary>
        /// The group must have a parent. Returns false, and leaves LastOperation unchanged, when
        /// the parent's group list does not hold it.
        /// </summary>
        public bool DeleteCategory(ConfigurationGroupInfo groupToDelete)
        {
            bool result = false;

            ConfigurationGroupInfo group = groupToDelete.ParentItem;
            if (group.GroupNodes.Contains(groupToDelete))
            {
                group.GroupNodes.Remove(groupToDelete);
                result = true;
                _lastOperation = null;
            }

            return result;
        }

        /// <summary>
        /// Same pattern for a field: true only when its category actually held it.
        /// </summary>
        public bool DeleteItem(ConfigurationItemInfo itemToDelete)
        {
            bool result = false;
            ConfigurationGroupInfo category = itemToDelete.ParentItem;
            if (category.FieldNodes.Contains(itemToDelete))
            {
                category.FieldNodes.Remove(itemToDelete);
                result = true;
                _lastOperation = null;
            }

            return result;
        }

        /// <summary>
        /// One pair per LanguageCodes name, holding the name and the English name of its culture;
        /// each enum name must be a culture name that CultureInfo accepts, or the constructor
        /// throws.
        /// </summary>
        public KeyValuePair<string, string>[] GetLanguages()
        {
            List<KeyValuePair<string, string>> languagesNameCodes = new List<KeyValuePair<string, string>>();
            string[] languageCodes = Enum.GetNames(typeof(LanguageCodes));
            foreach (string languageCode in languageCodes)
            {
                languagesNameCodes.Add(new KeyValuePair<string, string>(languageCode, new CultureInfo(languageCode).EnglishName));
            }
            return languagesNameCodes.ToArray();
        }

        /// <summary>
        /// Walks the tree by path segments split on slashes or backslashes, with empty segments
        /// dropped, and compares names case-insensitively. The front of the list is always the
        /// candidate: a matching group replaces the whole list with its children and consumes a
        /// segment, so its later siblings are never tried, and a matching item returns only on the
        /// last segment. For example, "Product/MODE" matches a root named Product, then MODE among
        /// its children, giving MODE's Value. No match, or an exception that gets logged, leaves
        /// defaultValue.
        /// </summary>
        public string GetProperty(string path, string defaultValue)
        {
            //path = Product/MODE/";
            List<string> pathParts;
            ConfigurationGroupInfo cfg;
            string result = defaultValue;
            List<ConfigurationBase> search = new List<ConfigurationBase>();
            try
            {
                //split the path
                pathParts = new List<string>(path.Split(new string[] { @"\", "/" }, StringSplitOptions.RemoveEmptyEntries));

                //initialize the search queue with the root node
                search.Add(RootNode);

                while (search.Count > 0)
                    //if match
                    if (search[0].ElementName.Equals(pathParts[0], StringComparison.CurrentCultureIgnoreCase))
                    {
                        //if its a configuration item
                        if (search[0] is ConfigurationItemInfo && pathParts.Count == 1)
                        {
                            result = (search[0] as ConfigurationItemInfo).Value;
                            break;
                        }
                        //all good we add to the queue the childs
                        else if (search[0] is ConfigurationGroupInfo)
                        {
                            cfg = search[0] as ConfigurationGroupInfo;
                            search.Clear();
                            search.AddRange(cfg.ChildNodes);
                            pathParts.RemoveAt(0);
                        }
                        else
                        {
                            // An item that matches a segment which is not the last cannot hold the
                            // rest of the path, so it is skipped.
                            search.RemoveAt(0);
                        }
                    }
                    else
                    {
                        search.RemoveAt(0);
                    }
            }
            catch (Exception ex)
            {
                ApplicationLogger.LogError(string.Format("Could not fetch property {0}", path), ex);
            }
            return result;
        }

        /// <summary>
        /// Passes the input through EncryptionFunctions.EncryptUsingAES with the constant pass,
        /// hashes that result's UTF-8 bytes with SHA-512 and Base64-encodes the 64-byte digest. 64
        /// bytes make 21 full three-byte groups plus one byte left over, so 22 four-character
        /// groups: exactly 88 characters ending in "==", which is why the array has 88 slots.
        /// Throws when the caller check fails.
        /// </summary>
        [EncodeStrings, ObfuscateControlFlow]
        public static string GenerateKey(string input)
        {
            string pass = @"<signing-key>";
            char[] base64digest = new char[88];
            if (!EncryptionFunctions.CheckCaller())
                throw new ArgumentException("You are not allowed to access this method.");
            Convert.ToBase64CharArray(SHA512.Create().ComputeHash(Encoding.UTF8.GetBytes(EncryptionFunctions.EncryptUsingAES(input, pass))), 0, 64, base64digest, 0);

            return new string(base64digest);
        }

        /// <summary>
        /// Copies RootNode into the configuration element before computing the signature, because
        /// the key covers that element; signing first would store a key that fails on the next
        /// open. Returns false without writing when no file is held, and logs and returns false on
        /// any failure.
        /// </summary>
        public bool SaveSignedFile()
        {
            XmlNode node;
            string xmlRawData = string.Empty;
            bool result = false;
            if (_file != null)
            {
                try
                {
                    node = _signedXmlDocument.SelectSingleNode("/gatconfig/configuration");
                    // The content of the outer configuration element is replaced wholesale by the
                    // tree's current XML.
                    node.InnerXml = RootNode.ToXml(_signedXmlDocument).OuterXml;

                    node = _signedXmlDocument.SelectSingleNode("/gatconfig/metadata");
                    xmlRawData += node.OuterXml;

                    node = _signedXmlDocument.SelectSingleNode("/gatconfig/configuration");
                    xmlRawData += node.OuterXml;

                    xmlRawData = GenerateKey(xmlRawData);

                    node = _signedXmlDocument.SelectSingleNode("/gatconfig/signature");
                    node.InnerText = xmlRawData;


                    _signedXmlDocument.Save(_file.FullName);
                    result = true;
                }
                catch (Exception ex)
                {
                    ApplicationLogger.LogError("Could not save configuration file.", ex);
                }
            }

            return result;
        }

        #region HelpText handling
        /// <summary>
        /// With no subscriber nothing runs, and the args come back unchanged.
        /// </summary>
        protected virtual void OnCustomHelpText(CustomHelpTextEventArgs e)
        {
            CustomHelpText?.Invoke(this, e);
        }

        public string GetHelpText(CustomHelpTextEventArgs eventArgs)
        {
            // CurrentLanguage takes priority; otherwise the culture named by _currentLanguage is
            // used, which is EN unless changed.
            eventArgs.HelpTextLanguage = CurrentLanguage ?? new CultureInfo(_currentLanguage.ToString());
            OnCustomHelpText(eventArgs);

            return eventArgs.HelpText;
        }
        #endregion

        #region Create/Load configuration file methods

        /// <summary>
        /// Builds gatconfig with metadata, configuration and signature children, the configuration
        /// holding one nested configuration element marked as a GROUP with ID and empty DESCRIPTION
        /// attributes. The file on disk stays empty; this skeleton reaches it only through
        /// SaveSignedFile, which also fills in the signature.
        /// </summary>
        private void CreateNewSignedConfigurationFile(FileInfo file)
        {
            if (File.Exists(file.FullName))
            {
                File.Delete(file.FullName);
            }

            // Create returns an open stream; disposing it at once releases the file so a later
            // Save can write to it.
            file.Create().Dispose();

            _signedXmlDocument = new XmlDocument();

            //holding its ref for save operation
            _file = file;

            XmlElement genericNode = _signedXmlDocument.CreateElement("gatconfig");

            _signedXmlDocument.AppendChild(genericNode);
            XmlElement parent = genericNode;

            genericNode = _signedXmlDocument.CreateElement("metadata");
            parent.AppendChild(genericNode);

            genericNode = _signedXmlDocument.CreateElement("configuration");
            parent.AppendChild(genericNode);
            parent = genericNode;

            //configuration root node
            genericNode = _signedXmlDocument.CreateElement("configuration");
            parent.AppendChild(genericNode);

            XmlAttribute attr = _signedXmlDocument.CreateAttribute("TYPE");
            attr.Value = "GROUP";
            genericNode.Attributes.Append(attr);

            attr = _signedXmlDocument.CreateAttribute("ID");
            attr.Value = "_x0030_";
            genericNode.Attributes.Append(attr);


            attr = _signedXmlDocument.CreateAttribute("DESCRIPTION");
            genericNode.Attributes.Append(attr);
            // Steps back up from the outer configuration to gatconfig, so that signature becomes a
            // sibling of metadata and configuration.
            parent = (XmlElement)parent.ParentNode;

            genericNode = _signedXmlDocument.CreateElement("signature");
            parent.AppendChild(genericNode);
            XmlNode configXmlNode = _signedXmlDocument.SelectSingleNode("/gatconfig/configuration");


            XmlDocument configurationDocument = new XmlDocument();
            // The inner root element is parsed again on its own so that TryParse receives it as a
            // document element, the same path the open helper takes.
            configurationDocument.LoadXml(configXmlNode.InnerXml);

            ConfigurationGroupInfo configInfo;
            if (ConfigurationGroupInfo.TryParse(configurationDocument.DocumentElement, out configInfo))
            {
                RootNode = configInfo;
            }
            else
            {
                ApplicationLogger.LogError("Config has no elements");
            }
        }

        /// <summary>
        /// Loads the document, then checks the signature against the file's raw text, read again
        /// from disk; a mismatch throws InvalidSignatureException before RootNode is set. A parse
        /// failure is only logged, which leaves RootNode unset.
        /// </summary>
        private void OpenExistingSignedConfigurationFile(FileInfo file)
        {
            XmlNode node;
            _signedXmlDocument = new XmlDocument();
            _signedXmlDocument.XmlResolver = null;
            _signedXmlDocument.Load(file.FullName);

            //holding its ref for save operation
            _file = file;

            if (!CheckConfigurationFileSignature(File.ReadAllText(file.FullName)))
                throw new InvalidSignatureException("The signature of the configuration file is not correct.");


            node = _signedXmlDocument.SelectSingleNode("/gatconfig/configuration");
            XmlDocument configurationDocument = new XmlDocument();
            configurationDocument.XmlResolver = null;
            configurationDocument.LoadXml(node.InnerXml);

            ConfigurationGroupInfo configInfo;

            if (ConfigurationGroupInfo.TryParse(configurationDocument.DocumentElement, out configInfo))
            {
                RootNode = configInfo;
            }
            else
            {
                ApplicationLogger.LogError("Couldn't create config out of the xml");
            }
        }
        #endregion

        /// <summary>
        /// Reports the AddCategoryOperation from the latest AddCategory, or null if none happened
        /// or a later edit cleared it.
        /// </summary>
        public object LastOperation
        {
            get { return _lastOperation; }
        }
        private object _lastOperation = null;
    }

    /// <summary>
    /// Lets a TreeList node operation run any delegate: the tree list calls Execute once for each
    /// visited node, and Execute passes that node to the stored action.
    /// </summary>
    internal class CustomNodeOperation : DevExpress.XtraTreeList.Nodes.Operations.TreeListOperation
    {
        Action<DevExpress.XtraTreeList.Nodes.TreeListNode> _action;

        public CustomNodeOperation(Action<DevExpress.XtraTreeList.Nodes.TreeListNode> action)
        {
            _action = action;
        }
        public override void Execute(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            _action(node);
        }
    }
}
