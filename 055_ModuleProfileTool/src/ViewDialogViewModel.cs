/*
 * Presents one ModuleProfileDataModel to a read-only view dialog. Most properties pass a field
 * through and return 0, an empty string, false or null when no module was given. ProductType turns
 * the numeric type into a localized caption. The constructor builds the radix list that
 * CurrentRadix and GetCurrentRadix depend on, and DefaultConfiguration formats the default
 * configuration bytes in the chosen radix, two bytes per little-endian word. Setting CurrentRadix
 * raises a change for DefaultConfiguration so that listeners refresh the text.
 */
using ModuleProfileToolBase;
using NSNumSystemConverter;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;

namespace ModuleProfileTool
{
    public class ViewDialogViewModel : ObservableObject
    {
        #region Default Parameters
        /// <summary>
        /// Value the UInt16 properties return when no module is set.
        /// </summary>
        private const UInt16 defaultValue = 0x00;
        /// <summary>
        /// Weight of the second byte in each pair: word = second byte * 256 + first byte. For
        /// example, bytes 0x34 and 0x12 give 0x1234 (4660).
        /// </summary>
        private const int ByteToIntUnit = 256;
        #endregion

        /// <summary>
        /// The module the dialog shows. It is set once in the constructor and may be null, which
        /// the guards below test.
        /// </summary>
        private ModuleProfileDataModel currentSelectedModule = null;
        /// <summary>
        /// -1 means no radix has been chosen yet, in which case CurrentRadix falls back to the
        /// index of the hexadecimal entry.
        /// </summary>
        private int currentSelection = -1;
        /// <summary>
        /// Built by InitRadixList in the constructor and iterated by CurrentRadix and
        /// GetCurrentRadix.
        /// </summary>
        private ObservableCollection<RadixDefinition> radixList = null;

        /// <summary>
        /// The radix list is built even when selectedModule is null; DefaultConfiguration then
        /// returns empty text.
        /// </summary>
        public ViewDialogViewModel(ModuleProfileDataModel selectedModule)
        {
            currentSelectedModule = selectedModule;            
            InitRadixList();
        }

        #region Property for View Dialog

        /// <summary>
        /// Like the other guarded properties, it returns defaultValue (0) instead of reading
        /// through a null module.
        /// </summary>
        public UInt16 VendorID
        {
            get
            {
                if(currentSelectedModule == null)
                {
                    return defaultValue;
                }

                return currentSelectedModule.VendorID;
            }
        }

        public string VendorName
        {
            get
            {
                if(currentSelectedModule == null)
                {
                    return string.Empty;
                }

                return currentSelectedModule.VendorName;
            }
        }

        public string CatalogName
        {
            get
            {
                if(currentSelectedModule == null)
                {
                    return string.Empty;
                }

                return currentSelectedModule.CatalogName;
            }
        }

        public UInt16 ProductCode
        {
            get
            {
                if(currentSelectedModule == null)
                {
                    return defaultValue;
                }

                return currentSelectedModule.ProductCode;
            }
        }


        public UInt16 ProfileRevision
        {
            get
            {
                if(currentSelectedModule == null)
                {
                    return defaultValue;
                }

                return currentSelectedModule.ProfileRevision;
            }
        }        

        public string ProductType
        {
            get
            {
                if(currentSelectedModule == null)
                {
                    return string.Empty;
                }

                // The ushort ProductType is cast to ProductTypeDefinition. Any value other than
                // the four listed members gives an empty caption.
                switch((ProductTypeDefinition)currentSelectedModule.ProductType)
                {
                    case ProductTypeDefinition.GenericModule:
                        return Globalization.ModuleProfileTool.ProductTypeGeneralModuleCaption;
                    case ProductTypeDefinition.DigitalModule:
                        return Globalization.ModuleProfileTool.ProductTypeDigitalModuleCaption;
                    case ProductTypeDefinition.AnalogModule:
                        return Globalization.ModuleProfileTool.ProductTypeAnalogModuleCaption;
                    case ProductTypeDefinition.CommModule:
                        return Globalization.ModuleProfileTool.ProductTypeCommModuleCaption;
                    default:
                        return string.Empty;
                }
            }
        }        

        /// <summary>
        /// Passes through the model's rate text, which comes from bits 14-15 of the revision; for
        /// example, the value 2 gives 8 Mbps.
        /// </summary>
        public string MaximumBandRate
        {
            get
            {
                if (currentSelectedModule == null)
                {
                    return string.Empty;
                }

                return currentSelectedModule.MaxBaudRate;
            }
        }

        public string ModuleRevision
        {
            get
            {
                if(currentSelectedModule == null)
                {
                    return string.Empty;
                }

                // Returns the base model's ModuleRev text, not the packed ModuleRevision number
                // that the data model decodes.
                return currentSelectedModule.ModuleRev;
            }
        }     
        
        public string ModuleSeries
        {
            get
            {
                if (currentSelectedModule == null)
                {
                    return string.Empty;
                }
                // The series ID found from the low five revision bits, or empty when no table
                // entry matches.
                return currentSelectedModule.ModuleSeries;
            }
        }

        public bool IsSupportConfigTool
        {
            get
            {
                if(currentSelectedModule == null)
                {
                    return false;
                }

                return currentSelectedModule.ConfigDataInfo.IsConfigToolSupported;
            }
        }        
        

        public string MinimumFWOSVersion
        {
            get
            {
                if(currentSelectedModule == null)
                {
                    return string.Empty;
                }

                return currentSelectedModule.MinFWOSVersion.ToString();
            }
        }

        /// <summary>
        /// IsDigitalModule and IsNotDigitalModule always return opposite values, both compared
        /// against the numeric value of DigitalModule.
        /// </summary>
        public bool IsDigitalModule
        {
            get
            {
                return (currentSelectedModule.ProductType == (ushort)ProductTypeDefinition.DigitalModule);
            }
        }

        public bool IsNotDigitalModule
        {
            get
            {
                return !(currentSelectedModule.ProductType == (ushort)ProductTypeDefinition.DigitalModule);
            }
        }

        public UInt16 InputWords
        {
            get
            {
                if(currentSelectedModule == null)
                {
                    return defaultValue;
                }

                // The count comes from ChannelInfo.NumOfInputs; OutputWords reads NumOfOutputs in
                // the same way.
                return currentSelectedModule.ChannelInfo.NumOfInputs;
            }
        }

        public UInt16 OutputWords
        {
            get
            {
                if(currentSelectedModule == null)
                {
                    return defaultValue;
                }

                return currentSelectedModule.ChannelInfo.NumOfOutputs;
            }
        }

        public string ModuleImage
        {
            get
            {
                if(currentSelectedModule == null)
                {
                    return string.Empty;
                }

                return currentSelectedModule.ImageResourceInfo.ModuleImageName;
            }
        }

        /// <summary>
        /// The maximum configuration length comes from MaxNumOfConfigData, not from the number of
        /// default bytes.
        /// </summary>
        public UInt16 MaximumLength
        {
            get
            {
                if(currentSelectedModule == null)
                {
                    return defaultValue;
                }

                return currentSelectedModule.ConfigDataInfo.MaxNumOfConfigData;
            }
        }

        /// <summary>
        /// The same collection instance for the whole life of the view model; nothing rebuilds it
        /// after the constructor.
        /// </summary>
        public ObservableCollection<RadixDefinition> RadixList
        {
            get
            {
                return radixList;
            }            
        }


        /// <summary>
        /// Finds the help entry whose key equals currentLCID, ignoring case (for example 1033). It
        /// keeps only the file name of that entry's value and places it in the module profile's
        /// folder. Example: value docs\help.chm with profile C:\m\p.xml gives C:\m\help.chm. A
        /// missing module, collection, match, value or file name gives an empty string.
        /// </summary>
        public string GetCurrentHelpFile(string currentLCID)
        {
            if(currentSelectedModule == null)
            {
                return string.Empty;
            }

            IDictionary<string, string> moduleHelpCollections = currentSelectedModule.HelpFileCollections;
            if(moduleHelpCollections == null || !moduleHelpCollections.Any())
            {
                return string.Empty;
            }

            foreach(var kvp in moduleHelpCollections)
            {
                if(string.Equals(kvp.Key, currentLCID, StringComparison.OrdinalIgnoreCase))
                {
                    string moduleFolderPath = Path.GetDirectoryName(currentSelectedModule.ModuleProfilePath);
                    if (string.IsNullOrWhiteSpace(kvp.Value))
                    {
                        return string.Empty;
                    }

                    // Any folder part of the stored value is dropped, so the help file is looked
                    // for next to the profile.
                    string helpFileName = Path.GetFileName(kvp.Value);
                    if(string.IsNullOrWhiteSpace(helpFileName))
                    {
                        return string.Empty;
                    }
                   return Path.Combine(moduleFolderPath, helpFileName);
                }
            }

            return string.Empty;
        }
        #endregion        

        #region Default Configuration and Radix

        /// <summary>
        /// Index of the chosen entry in radixList. Until a value is set it returns the index of the
        /// hexadecimal entry, which is 3 in the list InitRadixList builds.
        /// </summary>
        public int CurrentRadix
        {
            get
            {
                if (currentSelection != -1)
                {
                    return currentSelection;
                }

                foreach (RadixDefinition radix in radixList)
                {
                    if (radix.ItemValue == RadixEnumValue.BIN_RADIX_HEXADECIMAL)
                    {
                        return radix.ItemIndex;
                    }
                }

                // Reached only if the list has no hexadecimal entry, which InitRadixList always
                // adds.
                throw new System.Exception("Cannot find the specific item.");
            }
            set
            {
                // The value is stored without a range check. An index that matches no entry makes
                // GetCurrentRadix fall back to hexadecimal, so 7 formats as hex. The event names
                // DefaultConfiguration because that text depends on the radix.
                currentSelection = value;                
                RaisePropertyChanged("DefaultConfiguration");
            }
        }

        /// <summary>
        /// The default configuration will be first retrieve its configdata from the module profile
        /// Then call GetCurrentDefaultConfiguration to convert the data to user's expected format
        /// </summary>
        public string DefaultConfiguration
        {
            get
            {
                if (currentSelectedModule != null)
                {
                    return GetCurrentDefaultConfiguration();
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Null when no module is set, unlike the string properties, which give empty text.
        /// </summary>
        public IDictionary<string, string> ProductDescription
        {
            get
            {
                if(currentSelectedModule != null)
                {
                    return currentSelectedModule.ProductModuleDesciption;
                }

                return null;
            }
        }

        public IDictionary<string, string> HelpCollections
        {
            get
            {
                if(currentSelectedModule != null)
                {
                    return currentSelectedModule.HelpFileCollections;
                }

                return null;
            }
        }

        /// <summary>
        /// Reads the default bytes and picks the formatter for the radix that GetCurrentRadix
        /// returns. An empty byte list gives an empty string in every format.
        /// </summary>
        private string GetCurrentDefaultConfiguration()
        {
            string defaultConfiguration = string.Empty;
            List<byte> defaultData = currentSelectedModule.ConfigDataInfo.DefConfigData;
            
            switch(GetCurrentRadix())
            {
                case RadixEnumValue.BIN_RADIX_ASCII:
                    return GetDefaultConfigASCIIFormat(defaultData);                    
                case RadixEnumValue.BIN_RADIX_BINARY:
                    return GetDefaultConfigBinaryFormat(defaultData);                    
                case RadixEnumValue.BIN_RADIX_DECIMAL:
                    return GetDefaultConfigDecFormat(defaultData);                    
                case RadixEnumValue.BIN_RADIX_HEXADECIMAL:
                    return GetDefaultConfigHexFormat(defaultData);                    
                default:
                    return defaultConfiguration;
            }

        }//End of GetCurrentDefaultConfiguration

        
        /// <summary>
        /// Get the Default Configuration in ASCII Format.
        /// SInce our data is byte array, for 2 byte (word) then concatenate it to an int (byte0 + byte1 * 256      
        /// And then convert it to ASCII Format for string builder.
        /// the below functions use same concept.
        /// </summary>
        /// <param name="configData"></param>
        /// <returns></returns>
        private string GetDefaultConfigASCIIFormat(List<byte> configData)
        {
            string defaultConfig = string.Empty;
            // i advances by two, so each pass reads one word. With an odd count the last byte is
            // used alone; for example, bytes [1, 2, 3] give the words 513 and 3.
            for (int i = 0; i < configData.Count; i++, i++)
            {
                int wordValue = configData[i];

                if(i+1 < configData.Count)
                {
                    // Little-endian: the later byte of the pair is the high half.
                    wordValue = configData[i + 1] * ByteToIntUnit + configData[i + 0];
                }

                // Each word goes to the converter as decimal text and comes back as ASCII.
                string asciiWord = NumSystemConverter.Convert(wordValue.ToString(),
                    RadixEnumValue.BIN_RADIX_DECIMAL, RadixEnumValue.BIN_RADIX_ASCII);

                // Unlike the other formats, words are joined with a comma and no space. The first
                // word is picked by i == 0, so a blank converted word is still appended.
                if (i == 0)
                {
                    defaultConfig = defaultConfig + asciiWord;
                }
                else
                {
                    defaultConfig = defaultConfig + "," + asciiWord;
                }
            }

            return defaultConfig;
        }//End of GetDefaultConfigASCIIFormat

        private string GetDefaultConfigBinaryFormat(List<byte> configData)
        {
            string defaultConfig = string.Empty;

            for (int i = 0; i < configData.Count; i++, i++)
            {
                int wordValue = configData[i];
                if (i + 1 < configData.Count)
                {
                    wordValue = configData[i + 1] * ByteToIntUnit + configData[i + 0];
                }
                string binaryWord = NumSystemConverter.Convert(wordValue.ToString(),
                    RadixEnumValue.BIN_RADIX_DECIMAL, RadixEnumValue.BIN_RADIX_BINARY);
                // Blank conversion results are skipped, and a comma plus space separates words
                // once the string already has text.
                if (!string.IsNullOrWhiteSpace(binaryWord))
                {
                    if (string.IsNullOrWhiteSpace(defaultConfig))
                    {
                        defaultConfig += binaryWord;
                    }
                    else
                    {
                        defaultConfig = defaultConfig + ", " + binaryWord;
                    }
                }
            }

            return defaultConfig;
        }//End of GetDefaultConfigBinaryFormat

        /// <summary>
        /// Uses int.ToString directly, with no converter. Bytes [1, 2, 3] give 513, 3 and bytes
        /// [0xFF, 0xFF] give 65535.
        /// </summary>
        private string GetDefaultConfigDecFormat(List<byte> configData)
        {
            string defaultConfig = string.Empty;

            for (int i = 0; i < configData.Count; i++, i++)
            {
                int wordValue = configData[i];
                if (i + 1 < configData.Count)
                {
                    wordValue = configData[i + 1] * ByteToIntUnit + configData[i + 0];
                }
                string decWord = wordValue.ToString();
                // The text of a decimal number is never blank, so every word is appended.
                if (!string.IsNullOrWhiteSpace(decWord))
                {
                    if (string.IsNullOrWhiteSpace(defaultConfig))
                    {
                        defaultConfig += decWord;
                    }
                    else
                    {
                        defaultConfig = defaultConfig + ", " + decWord;
                    }
                }
            }

            return defaultConfig;
        }//End of GetDefaultConfigDecFormat

        /// <summary>
        /// Pairs bytes the same way as the binary formatter, using the converter's hexadecimal text
        /// for each word.
        /// </summary>
        private string GetDefaultConfigHexFormat(List<byte> configData)
        {
            string defaultConfig = string.Empty;

            for (int i = 0; i < configData.Count; i++, i++)
            {
                int wordValue = configData[i];
                if (i + 1 < configData.Count)
                {
                    wordValue = configData[i + 1] * ByteToIntUnit + configData[i + 0];
                }
                string hexWord = NumSystemConverter.Convert(wordValue.ToString(),
                    RadixEnumValue.BIN_RADIX_DECIMAL, RadixEnumValue.BIN_RADIX_HEXADECIMAL);
                if (!string.IsNullOrWhiteSpace(hexWord))
                {
                    if (string.IsNullOrWhiteSpace(defaultConfig))
                    {
                        defaultConfig += hexWord;
                    }
                    else
                    {
                        defaultConfig = defaultConfig + ", " + hexWord;
                    }
                }
            }

            return defaultConfig;
        }//End of GetDefaultConfigHexFormat

        /// <summary>
        /// Maps CurrentRadix to the radix value of the matching entry. It reads CurrentRadix on
        /// each pass and returns hexadecimal when no ItemIndex matches.
        /// </summary>
        private RadixEnumValue GetCurrentRadix()
        {
            foreach (RadixDefinition radix in radixList)
            {
                if (radix.ItemIndex == CurrentRadix)
                {
                    return radix.ItemValue;
                }
            }

            return RadixEnumValue.BIN_RADIX_HEXADECIMAL;
        }//End of GetCurrentRadix

        
        //End of DefaultConfig Part

        #endregion

        #region Helper functions
        private void InitRadixList()
        {
            // The ItemIndex values 0-3 equal the entries' positions in the list, and index 3 is
            // the hexadecimal entry that CurrentRadix uses as its default.
            radixList = new ObservableCollection<RadixDefinition>()
            {
                new RadixDefinition(0, RadixEnumValue.BIN_RADIX_ASCII, 
                    ModuleProfileTool.Globalization.ModuleProfileTool.RadixASCIIValueCaption),
                new RadixDefinition(1, RadixEnumValue.BIN_RADIX_BINARY, 
                    ModuleProfileTool.Globalization.ModuleProfileTool.RadixBinaryValueCaption),
                new RadixDefinition(2, RadixEnumValue.BIN_RADIX_DECIMAL, 
                    ModuleProfileTool.Globalization.ModuleProfileTool.RadixDecValueCaption),
                new RadixDefinition(3, RadixEnumValue.BIN_RADIX_HEXADECIMAL,
                    ModuleProfileTool.Globalization.ModuleProfileTool.RadixHexValueCaption)
            };
        }
        #endregion

    }
}
