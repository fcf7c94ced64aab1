using System;
using System.Collections.Generic;
using NSNumSystemConverter;
using ModuleProfileToolBase;
using System.Linq;
using System.IO;
using System.Collections.ObjectModel;
using Resource = ModuleProfileTool.Globalization.ModuleProfileTool;

namespace ModuleProfileTool
{
    /// <summary>
    /// Define the model of the UPViewDialog
    /// </summary>
    public class UPViewDialogViewModel : ObservableObject
    {
        #region Member variable

        private UPModuleProfileDataModel currentSelectedModule = null;

        /// <summary>
        /// Define the default ushort value
        /// </summary>
        private const ushort defaultValue = 0x0000;

        /// <summary>
        /// Define Byte to Hex unit:256, for example, 16 * 16
        /// </summary>
        private const Int32 ByteToIntUnit = 16 * 16;

        /// <summary>
        /// Store all radix items' value
        /// </summary>
        private ObservableCollection<RadixDefinition> radixList;

        /// <summary>
        /// Store the value of current selection
        /// </summary>
        private int currentSelection = -1;

        #endregion

        #region Ctor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="selectedModule">The selected module profile</param>
        public UPViewDialogViewModel(UPModuleProfileDataModel selectedModule)
        {
            // The module may be null. Every property that checks for null then returns 0, an empty
            // string, false or null instead.
            this.currentSelectedModule = selectedModule;
            // The radix list must exist before CurrentRadix or DefaultConfiguration is read,
            // because both iterate over it.
            this.InitRadixList();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the physical id.
        /// </summary>
        /// <value>The physical id.</value>
        public ushort PhysicalID
        {
            get
            {
                if (this.currentSelectedModule == null)
                {
                    return defaultValue;
                }

                return this.currentSelectedModule.PhysicalId;
            }
        }

        /// <summary>
        /// Gets the vendor id.
        /// </summary>
        /// <value>The vendor id.</value>
        public ushort VendorID
        {
            get
            {
                if (this.currentSelectedModule == null)
                {
                    return defaultValue;
                }

                return this.currentSelectedModule.VendorID;
            }
        }

        /// <summary>
        /// Gets the name of the vendor.
        /// </summary>
        /// <value>The name of the vendor.</value>
        public string VendorName
        {
            get
            {
                if (this.currentSelectedModule == null)
                {
                    return string.Empty;
                }

                return this.currentSelectedModule.VendorName;
            }
        }

        /// <summary>
        /// Gets the name of the catalog.
        /// </summary>
        /// <value>The name of the catalog.</value>
        public string CatalogName
        {
            get
            {
                if (this.currentSelectedModule == null)
                {
                    return string.Empty;
                }

                return this.currentSelectedModule.CatalogName;
            }
        }

        /// <summary>
        /// Gets the product code.
        /// </summary>
        /// <value>The product code.</value>
        public ushort ProductCode
        {
            get
            {
                if (this.currentSelectedModule == null)
                {
                    return defaultValue;
                }

                return this.currentSelectedModule.ProductCode;
            }
        }

        /// <summary>
        /// Gets the profile revision.
        /// </summary>
        /// <value>The profile revision.</value>
        public ushort ProfileRevision
        {
            get
            {
                if (this.currentSelectedModule == null)
                {
                    return defaultValue;
                }

                return this.currentSelectedModule.ProfileRevision;
            }
        }

        /// <summary>
        /// Gets the type of the product.
        /// </summary>
        /// <value>The type of the product.</value>
        public string ProductType
        {
            get
            {
                if (this.currentSelectedModule == null)
                {
                    return string.Empty;
                }

                // The raw product type is cast to the enum. Values with no case below produce an
                // empty caption.
                var productType = (ProductTypeDefinition)this.currentSelectedModule.ProductType;

                switch (productType)
                {
                    case ProductTypeDefinition.GenericModule:
                        return Resource.ProductTypeGeneralModuleCaption;
                    case ProductTypeDefinition.DigitalModule:
                        return Resource.ProductTypeDigitalModuleCaption;
                    case ProductTypeDefinition.AnalogModule:
                        return Resource.ProductTypeAnalogModuleCaption;
                    case ProductTypeDefinition.CommModule:
                        return Resource.ProductTypeCommModuleCaption;
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is support config tool.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is support config tool; otherwise, <c>false</c>.
        /// </value>
        public bool IsSupportConfigTool
        {
            get
            {
                if (this.currentSelectedModule == null)
                {
                    return false;
                }

                // The result comes from ConfigDataInfo, so the module's config data info must be
                // present.
                return this.currentSelectedModule.ConfigDataInfo.IsConfigToolSupported;
            }
        }

        /// <summary>
        /// Gets the module revision.
        /// </summary>
        /// <value>The module revision.</value>
        public string ModuleRevision
        {
            get
            {
                if (this.currentSelectedModule == null)
                {
                    return string.Empty;
                }

                return this.currentSelectedModule.ModuleRev;
            }
        }

        /// <summary>
        /// Gets the minimum FWOS version.
        /// </summary>
        /// <value>The minimum FWOS version.</value>
        public string MinimumFWOSVersion
        {
            get
            {
                if (this.currentSelectedModule == null)
                {
                    return string.Empty;
                }

                // The version object is shown through its own ToString.
                return this.currentSelectedModule.MinFWOSVersion.ToString();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is digital module.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is digital module; otherwise, <c>false</c>.
        /// </value>
        public bool IsDigitalModule
        {
            get
            {
                // Only a raw product type of 7 counts as digital. Unlike the other properties,
                // there is no null check here.
                return this.currentSelectedModule.ProductType == 7 ? true : false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is not digital module.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is not digital module; otherwise, <c>false</c>.
        /// </value>
        public bool IsNotDigitalModule
        {
            get
            {
                // This is always the negation of IsDigitalModule.
                return this.currentSelectedModule.ProductType == 7 ? false : true;
            }
        }

        /// <summary>
        /// Gets the input words.
        /// </summary>
        /// <value>The input words.</value>
        public ushort InputWords
        {
            get
            {
                if (this.currentSelectedModule == null)
                {
                    return defaultValue;
                }

                return this.currentSelectedModule.ChannelInfo.NumOfInputs;
            }
        }

        /// <summary>
        /// Gets the output words.
        /// </summary>
        /// <value>The output words.</value>
        public ushort OutputWords
        {
            get
            {
                if (this.currentSelectedModule == null)
                {
                    return defaultValue;
                }

                return this.currentSelectedModule.ChannelInfo.NumOfOutputs;
            }
        }

        /// <summary>
        /// Gets the module image.
        /// </summary>
        /// <value>The module image.</value>
        public string ModuleImage
        {
            get
            {
                if (this.currentSelectedModule == null)
                {
                    return string.Empty;
                }

                return this.currentSelectedModule.ImageResourceInfo.ModuleImageName;
            }
        }

        /// <summary>
        /// Gets the maximum length.
        /// </summary>
        /// <value>The maximum length.</value>
        public ushort MaximumLength
        {
            get
            {
                if (this.currentSelectedModule == null)
                {
                    return defaultValue;
                }

                // This is the maximum number of config data items, read from the module profile.
                return this.currentSelectedModule.ConfigDataInfo.MaxNumOfConfigData;
            }
        }

        /// <summary>
        /// Gets the radix list.
        /// </summary>
        /// <value>The radix list.</value>
        public ObservableCollection<RadixDefinition> RadixList
        {
            get { return radixList; }
        }

        /// <summary>
        /// Gets the help file path.
        /// </summary>
        /// <param name="currentLCID">The current LCID.</param>
        /// <returns>Current product help file path</returns>
        public string GetCurrentHelpFile(string currentLCID)
        {
            if (this.currentSelectedModule == null)
            {
                return string.Empty;
            }

            // The keys are LCID strings and the values are help file paths.
            IDictionary<string, string> helps = this.currentSelectedModule.HelpFileCollections;

            if (helps == null || !helps.Any())
            {
                return string.Empty;
            }

            // Keys are compared case-insensitively, and the first matching key decides the result.
            // No fallback to another language is tried.
            foreach (KeyValuePair<string, string> kp in helps)
            {
                if (string.Equals(kp.Key, currentLCID, StringComparison.OrdinalIgnoreCase))
                {
                    // The help file is resolved against the directory that holds the module
                    // profile file.
                    string rootPath = Path.GetDirectoryName(this.currentSelectedModule.ModuleProfilePath);

                    if (string.IsNullOrWhiteSpace(kp.Value))
                    {
                        return string.Empty;
                    }

                    // A value with no file-name part, such as one ending in a separator, yields an
                    // empty string.
                    if (string.IsNullOrWhiteSpace(Path.GetFileName(kp.Value)))
                    {
                        return string.Empty;
                    }

                    // Only the file name is kept and any directory in the value is dropped. For
                    // example, "docs\help.chm" becomes "<profile dir>\help.chm".
                    return Path.Combine(rootPath, Path.GetFileName(kp.Value));
                }
            }

            // No entry matched the requested LCID.
            return string.Empty;
        }

        /// <summary>
        /// Gets or sets the current radix.
        /// </summary>
        /// <value>The current radix.</value>
        public int CurrentRadix
        {
            // When no selection has been made, this returns the index of the Hex item, which is 3
            // with the list built in InitRadixList.
            get
            {
                // A value of -1 means the radix has never been set. Any other value is returned
                // unchanged, without checking it against the list.
                if (this.currentSelection != -1)
                {
                    return this.currentSelection;
                }

                foreach (RadixDefinition rd in this.radixList)
                {
                    if (rd.ItemValue == RadixEnumValue.Hex)
                    {
                        return rd.ItemIndex;
                    }
                }

                // This is reached only if the list holds no Hex entry. The property and
                // GetCurrentRadix both rely on that entry existing.
                throw new Exception("Cannot find the specific item.");
            }

            set
            {
                // The setter does not validate the value. An index that matches no item makes
                // GetCurrentRadix fall back to Hex.
                this.currentSelection = value;

                // The formatted text depends on the radix, so bound views are told to re-read
                // DefaultConfiguration.
                RaisePropertyChanged("DefaultConfiguration");
            }
        }

        /// <summary>
        /// Gets the default configuration.
        /// </summary>
        /// <value>The default configuration.</value>
        public string DefaultConfiguration
        {
            get
            {
                if (this.currentSelectedModule != null)
                {
                    return GetCurrentDefaultConfiguration();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the product description.
        /// </summary>
        /// <value>The product description.</value>
        public IDictionary<string, string> ProductDescription
        {
            get
            {
                if (this.currentSelectedModule != null)
                {
                    // Returns null rather than an empty dictionary when no module is selected.
                    return this.currentSelectedModule.ProductModuleDesciption;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the help collections.
        /// </summary>
        /// <value>The help collections.</value>
        public IDictionary<string, string> HelpCollections
        {
            get
            {
                if (this.currentSelectedModule != null)
                {
                    // Returns null rather than an empty dictionary when no module is selected.
                    return this.currentSelectedModule.HelpFileCollections;
                }

                return null;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Gets the current default configuration.
        /// </summary>
        /// <returns>The default configuration</returns>
        private string GetCurrentDefaultConfiguration()
        {
            // The caller must ensure currentSelectedModule is not null. DefaultConfiguration
            // checks this before calling.
            string returnStr = string.Empty;

            List<byte> defaultConfigData = this.currentSelectedModule.ConfigDataInfo.DefConfigData;

            switch (this.GetCurrentRadix())
            {
                case RadixEnumValue.ASCII:
                    return GetDefaultConfigASCIIFormat(defaultConfigData);

                case RadixEnumValue.Bin:
                    return GetDefaultConfigBinaryFormat(defaultConfigData);

                case RadixEnumValue.Dec:
                    return GetDefaultConfigDecFormat(defaultConfigData);

                case RadixEnumValue.Hex:
                    return this.GetDefaultConfigHexFormat(defaultConfigData);

                // A radix outside the four listed values yields an empty string.
                default:
                    return returnStr;
            }
        }

        /// <summary>
        /// Gets the default config ASCII format.
        /// </summary>
        /// <param name="configData">The configuration data.</param>
        /// <returns>Return config data with ASCII format.</returns>
        private string GetDefaultConfigASCIIFormat(List<byte> configData)
        {
            string returnValue = string.Empty;

            // Bytes are read in pairs, so i advances by two on each pass and every pair yields one
            // displayed word.
            for (int i = 0; i < configData.Count; i++, i++)
            {
                Int32 value = configData[i];

                // due to two bytes are as a word
                if (i + 1 < configData.Count)
                {
                    // config the param's value
                    value = configData[i + 1] * ByteToIntUnit + configData[i];
                }

                var converted = NumSystemConverter.Convert(value.ToString(), RadixEnumValue.Dec, RadixEnumValue.ASCII);

                // The separator is left out only at i == 0. Unlike the other formats, an empty
                // converted word is still added, and the separator has no trailing space.
                if (i == 0)
                {
                    returnValue += converted;
                }
                else
                {
                    returnValue += "," + converted;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the default configuration binary format.
        /// </summary>
        /// <param name="configData">The configuration data.</param>
        /// <returns>Return config data with binary format.</returns>
        private string GetDefaultConfigBinaryFormat(List<byte> configData)
        {
            string returnValue = string.Empty;

            // Same pairing as the ASCII format: low byte at i, high byte at i + 1, and a lone
            // trailing byte is used as is.
            for (int i = 0; i < configData.Count; i++, i++)
            {
                // config the param's value
                Int32 value = i + 1 < configData.Count ? configData[i + 1] * ByteToIntUnit + configData[i] : configData[i];

                var converted = NumSystemConverter.Convert(value.ToString(), RadixEnumValue.Dec, RadixEnumValue.Bin);

                // Blank conversions are skipped. The separator is added only once text exists, so
                // the output never starts with ", ".
                if (!string.IsNullOrWhiteSpace(converted))
                {
                    if (string.IsNullOrWhiteSpace(returnValue))
                    {
                        returnValue += converted;
                    }
                    else
                    {
                        returnValue += ", " + converted;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the default configuration decimal format.
        /// </summary>
        /// <param name="configData">The configuration data.</param>
        /// <returns>Return config data with decimal format.</returns>
        private string GetDefaultConfigDecFormat(List<byte> configData)
        {
            string returnValue = string.Empty;

            // Same pairing as the other formats. The decimal text of the word is the output
            // itself, so no converter call is needed.
            for (int i = 0; i < configData.Count; i++, i++)
            {
                // we don't need to convert
                var value = (i + 1 < configData.Count ? configData[i + 1] * ByteToIntUnit + configData[i] : configData[i]).ToString();

                if (!string.IsNullOrWhiteSpace(value))
                {
                    if (string.IsNullOrWhiteSpace(returnValue))
                    {
                        returnValue += value;
                    }
                    else
                    {
                        returnValue += ", " + value;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the default config hexadecimal format.
        /// </summary>
        /// <param name="configData">The configuration data.</param>
        /// <returns>Return config data with hexadecimal format.</returns>
        private string GetDefaultConfigHexFormat(List<byte> configData)
        {
            string returnValue = string.Empty;

            // Same little-endian pairing as the other formats.
            for (int i = 0; i < configData.Count; i++, i++)
            {
                // config the param's value
                Int32 value = i + 1 < configData.Count ? configData[i + 1] * ByteToIntUnit + configData[i] : configData[i];

                var converted = NumSystemConverter.Convert(value.ToString(), RadixEnumValue.Dec, RadixEnumValue.Hex);

                // Blank conversions are skipped, and ", " is placed only between non-empty
                // entries.
                if (!string.IsNullOrWhiteSpace(converted))
                {
                    if (string.IsNullOrWhiteSpace(returnValue))
                    {
                        returnValue += converted;
                    }
                    else
                    {
                        returnValue += ", " + converted;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the current radix.
        /// </summary>
        /// <returns>The current radix</returns>
        private RadixEnumValue GetCurrentRadix()
        {
            // Items are matched by ItemIndex, not by their position in the list.
            foreach (RadixDefinition rd in this.radixList)
            {
                if (rd.ItemIndex == this.CurrentRadix)
                {
                    return rd.ItemValue;
                }
            }

            // Reached when the current index matches no item. Hex is the default display.
            return RadixEnumValue.Hex;
        }

        /// <summary>
        /// Initial the radix item list
        /// </summary>
        private void InitRadixList()
        {
            // Each ItemIndex must be unique, because CurrentRadix stores an index and
            // GetCurrentRadix maps it back to a radix. Here the indices equal the positions 0 to
            // 3.
            this.radixList = new ObservableCollection<RadixDefinition>()
            {
                new RadixDefinition(0, RadixEnumValue.ASCII, Resource.RadixASCIIValueCaption),
                new RadixDefinition(1, RadixEnumValue.Bin, Resource.RadixBinaryValueCaption),
                new RadixDefinition(2, RadixEnumValue.Dec, Resource.RadixDecValueCaption),
                new RadixDefinition(3, RadixEnumValue.Hex, Resource.RadixHexValueCaption)
            };
        }

        #endregion
    }
}
