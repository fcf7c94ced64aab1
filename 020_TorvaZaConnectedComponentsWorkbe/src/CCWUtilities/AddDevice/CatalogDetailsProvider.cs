/*
 * Reads device details from a catalog XML held in a resource string. The XML is loaded once into
 * static fields shared by all instances, and an optional merge step runs at load time. Each public
 * lookup first calls LoadCatalogDetailsXml, then GetAllDevices and GetDevice find a device element
 * by Id, or by Name for the catalog id lookup. The caller then reads a child element and takes the
 * first Text entry whose LCID matches the given culture. A missing device, element or culture
 * entry yields an empty string, or null for versions. SearchTag holds one keyword for a
 * multi-select box, with change notice on selection and case-insensitive ordering.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using SELDALOR.Core.Globalization;
using SELDALOR.Logger;
using System.Reflection;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.AddDevice
{
    public class CatalogDetailsProvider : ICatalogDetailsProvider
    {
        /// <summary>
        /// _xmlRoot and _xNode are static, so the first load fills them for every instance, and
        /// whether _xNode was found decides if later calls load again.
        /// </summary>
        private static XmlElement _xmlRoot;
        static XmlNode _xNode;

        private static CCWLogger logger;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static CCWLogger Logger
        {
            get
            {
                // Created lazily on first use; the declaring type of this getter is
                // CatalogDetailsProvider, so the logger is named after it.
                return logger ?? (logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType));
            }
        }
        public string GetDeviceDescriptionById(string deviceId, CultureInfo cultureInfo )
        {
            var device = GetDevice(deviceId);
            if (device != null)
            {
                var desc = device[ShellRes.CatalogDescriptionText];
                if (desc != null)
                {
                    // The LCID is the numeric culture id, for example 1033 for en-US gives
                    // Text[@LCID='1033']; if several entries match, only the first is used.
                    var localeDescriptionNodes = desc.SelectNodes(string.Format("Text[@LCID='{0}']", cultureInfo.LCID));
                    if (localeDescriptionNodes != null && localeDescriptionNodes.Count > 0)
                    {
                        var localeDescriptionNode = localeDescriptionNodes[0];

                        //Remove the Multiple Whitespaces from the XML File.
                        string descriptionText = Regex.Replace(localeDescriptionNode.InnerXml, @"\t|\n|\r", string.Empty);

                        // Only tabs, carriage returns and line feeds are removed before Trim, so
                        // spaces inside the text remain: a line break followed by two spaces
                        // leaves the two spaces.
                        return descriptionText.Trim();
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// This method is used to retrieve the catalog id of the product in catalog details xml for the input product name.
        /// </summary>
        /// <param name="productName">Product name of the device is going to download the exported filter file.</param>
        /// <returns>the id of the device in catalog details</returns>
        public string GetDeviceCatalogIdByProductName(string productName)
        {
            LoadCatalogDetailsXml();
            XmlNodeList deviceNodes = GetAllDevices();
            if (deviceNodes == null)
            {
                return string.Empty;
            }
            // Name matching is exact and case-sensitive, and the first device with that Name is
            // the one used.
            var retDevNode = deviceNodes.Cast< XmlNode>().FirstOrDefault(deviceNode => (deviceNode.Attributes != null && deviceNode.Attributes["Name"].Value.Equals(productName)));
            if (retDevNode == null)
            {
                return string.Empty;
            }
            if (retDevNode.Attributes == null)
            {
                return string.Empty;
            }

            return retDevNode.Attributes["Id"].Value;
        }

        public string GetDeviceAdditionalDescriptionById(string deviceId, CultureInfo cultureInfo)
        {
            var device = GetDevice(deviceId);
            if (device != null)
            {
                var detail = device[ShellRes.CatalogDetailText];
                if (detail != null)
                {
                    var localeDetailsNodes = detail.SelectNodes(string.Format("Text[@LCID='{0}']", cultureInfo.LCID));
                    if (localeDetailsNodes != null && localeDetailsNodes.Count > 0)
                    {
                        var localeDetailsNode = localeDetailsNodes[0];
                        // InnerXml keeps child markup and escaped entities such as &amp; as raw
                        // text, and unlike the description no line breaks are stripped.
                        return localeDetailsNode.InnerXml;
                    }
                }
            }

            return string.Empty;
        }

        public Version[] GetSupportedProjectVersionById(string deviceId)
        {
            var device = GetDevice(deviceId);
            if (device != null)
            {
                var desc = device[ShellRes.CatalogSupportedProjectVersionText];
                if (desc != null)
                {
                    var versionNumbers = desc.InnerXml.Split(new[] { ',' });
                    if (versionNumbers.Length != 0)
                    {
                        List<System.Version> retList = new List<Version>();
                        // Walked from last to first, so "10,11,12" becomes versions 12.0, 11.0,
                        // 10.0; entries that are not integers are skipped, and int.TryParse
                        // accepts surrounding spaces such as " 11".
                        for (int i = versionNumbers.Length - 1; i >= 0; i--)
                        {
                            Int32 result;
                            if (int.TryParse(versionNumbers[i], out result))
                            {
                                retList.Add(new Version(result, 0));
                            }
                        }
                        return retList.ToArray();
                    }
                }
            }

            // Null, not an empty array, when the device or its versions element is missing, so
            // callers must check for it.
            return null;
        }

        public string GetDeviceKeywordById(string deviceId, CultureInfo cultureInfo)
        {
            var device = GetDevice(deviceId);
            if (device != null)
            {
                var keywords = device[ShellRes.CatalogKeywordText];
                if (keywords != null)
                {
                    var localKeywordNodes = keywords.SelectNodes(string.Format("Text[@LCID='{0}']", cultureInfo.LCID));
                    if (localKeywordNodes != null && localKeywordNodes.Count > 0)
                    {
                        var localKeywordNode = localKeywordNodes[0];
                        return localKeywordNode.InnerXml;
                    }
                }
            }

            return string.Empty;
        }

        public ObservableCollection<SearchTag> GetAllKeywordsAndMerge()
        {
            LoadCatalogDetailsXml();
            List<SearchTag> retTags = new List<SearchTag>();
            // Uses CurrentCulture rather than a caller's culture, and the // path finds
            // Device/Keyword elements anywhere under the root, not only under the devices node.
            var keywordsNodes = _xmlRoot.SelectNodes(string.Format("//Device/Keyword/Text[@LCID='{0}']", CultureInfo.CurrentCulture.LCID));
            if (keywordsNodes != null && keywordsNodes.Count > 0)
            {
                foreach (var node in keywordsNodes)
                {
                    XmlNode keyNode = (XmlNode)node;
                    var words = keyNode.InnerXml.Split(new[] { ',' });
                    for (int i = 0; i < words.Length; i++)
                    {
                        var word = words[i];
                        // Duplicates are found by comparing trimmed text with case-sensitive
                        // Equals, and first-seen order is kept: "a, b" then "b,C" gives a, b, C.
                        if (retTags.Any(x => x.DisplayText.Equals(word.Trim())) == false)
                        {
                            retTags.Add(new SearchTag() { DisplayText = word.Trim(), IsSelected = false });
                        }
                    }
                }
            }

            return new ObservableCollection<SearchTag>(retTags);
        }

        private void LoadCatalogDetailsXml()
        {
            // Returns early only when both the root and the devices node are set; if the catalog
            // has no devices node, every call loads and merges again.
            if (_xmlRoot != null && _xNode != null)
            {
                return;
            }
            Logger.Info("Start Load CatalogDetailsXml!");
            // With XmlResolver set to null the parser does not fetch external entities or DTDs,
            // and PreserveWhitespace false drops whitespace-only nodes.
            XmlDocument xmlDoc = new XmlDocument
            {
                PreserveWhitespace = false,
                XmlResolver = null
            };
            xmlDoc.LoadXml(ShellRes.CatalogDetails);
            _xmlRoot = xmlDoc.DocumentElement;
            if (_xmlRoot != null)
            {
                // The merge runs on the root before the devices node is selected, so devices it
                // adds or changes are visible to lookups; only the behavior held by the instance
                // doing the first load is used.
                if (mergeBehavior != null)
                {
                    mergeBehavior.MergeDetailInfo(_xmlRoot);
                }
                else
                {
                    Logger.Error("mergeBehavior is null!");
                }
                _xNode = _xmlRoot.SelectSingleNode(ShellRes.CatalogDevicesText);
            }
        }

        private XmlNodeList GetAllDevices()
        {
            if (_xNode == null)
            {
                return null;
            }
            // Null when loading found no devices node, which the callers turn into empty results.
            return _xNode.SelectNodes(ShellRes.CatalogDeviceText);
        }

        private XmlNode GetDevice(string deviceId)
        {
            LoadCatalogDetailsXml();
            XmlNodeList xnodeDevices = GetAllDevices();
            if (xnodeDevices == null)
            {
                return null;
            }
            // Id matching is exact and case-sensitive, and the first match is returned.
            return xnodeDevices.Cast<XmlNode>().FirstOrDefault(deviceNode => (deviceNode.Attributes != null && deviceNode.Attributes["Id"].Value.Equals(deviceId)));             
        }

        private IMergeDetailBehavior mergeBehavior;

        /// <summary>
        /// Has an effect only if called before the first lookup on any instance, because the loaded
        /// XML is cached statically and not reloaded once the devices node is found.
        /// </summary>
        public void SetMergeBehaver(IMergeDetailBehavior merge)
        {
            mergeBehavior = merge;
        }
    }

    public class SearchTag : IMultiSelctTextBoxData,IComparable, System.ComponentModel.INotifyPropertyChanged
    {
        public SearchTag()
        {
        }

        public SearchTag(string name)
        {
            DisplayText = name;
        }

        public string _displayText = string.Empty;

        public string DisplayText
        {
            get
            {
                return _displayText;
            }

            set
            {
                // Setting DisplayText raises no PropertyChanged, unlike IsSelected.
                _displayText = value;
            }
        }

        bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Notifies only on an actual change, so assigning the current value raises
                // nothing.
                if (!_isSelected.Equals(value))
                {
                    _isSelected = value;
                    this.NotifyPropertyChanged("IsSelected");
                }
            }
        }

        public int CompareTo(object obj)
        {
            SearchTag tag = obj as SearchTag;
            // A null or non-SearchTag argument compares as equal (0) rather than throwing.
            if (tag == null)
            {
                return 0;
            }
            // Ordinal ignore-case comparison, so "abc" and "ABC" compare equal.
            return string.Compare(this._displayText, tag._displayText, StringComparison.OrdinalIgnoreCase);
        }

        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}
