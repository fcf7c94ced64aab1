/*
 * Holds one module profile and derives values from its packed ModuleRevision number. Bits 0-4
 * select a series name from an XML table that each instance loads from an embedded resource when
 * it is built. Bits 5-9 and 10-13 give the major and minor revision, and bits 14-15 give the
 * maximum baud rate. The class also clones itself field by field into a new instance with fresh
 * sub-objects and dictionaries. Equality compares only vendor, product code, product type and
 * major revision.
 */
using ModuleProfileTool.DataModel;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using ModuleProfileToolBase;

namespace ModuleProfileTool
{
    public class ModuleProfileDataModel : ModuleProfileDataModelBase, IGenericExpansionIOModule, IGenericIOModule
    {        
        /// <summary>
        /// Parsed series table. The constructor fills it, and GetModuleSeries reads it to map the
        /// low five revision bits to a series ID.
        /// </summary>
        private SeriesDefinition seriesDefinition;

        /// <summary>
        /// Constructor for ModuleProfileDataModel.
        /// </summary>
        public ModuleProfileDataModel()
        {            
            //read and initialize the series definition
            InitializeSeriesDefinition();
        }     
        
        /// <summary>
        /// Read the File and Initialize the Series Definition
        /// The ModuleProfileTool's Embedded Source Resource folder has contains the SeriesDefinition.xml file
        /// Moduleprofiletool would find from the embedded source path.
        /// </summary>
        private void InitializeSeriesDefinition()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(SeriesDefinition));
            StringReader reader = new StringReader(Properties.Resources.SeriesDefinition);
            // Deserialize throws if the embedded XML does not fit SeriesDefinition, and that makes
            // the constructor throw.
            object obj = serializer.Deserialize(reader);
            seriesDefinition = (SeriesDefinition)obj;
            reader.Close();
        }//End of InitializeSeriesDefinition

        /// <summary>
        /// Copies each pair into a new dictionary. A null source gives an empty dictionary rather
        /// than null.
        /// </summary>
        private IDictionary<string, string> ProductModuleDesciptionDeepCopy(IDictionary<string, string> moduleDescription)
        {
            var newModuleDescriptionList = new Dictionary<string, string>();
            if(moduleDescription == null)
            {
                return newModuleDescriptionList;
            }

            foreach(var pair in moduleDescription)
            {
                newModuleDescriptionList.Add(pair.Key, pair.Value);
            }

            return newModuleDescriptionList;
        }

        private IModuleImageResource ImageResourceDeepCopy(IModuleImageResource moduleImageResource)
        {
            if(moduleImageResource == null)
            {
                return null;
            }

            return new ModuleImageResources()
            {
                ModuleIconName = moduleImageResource.ModuleIconName,
                ModuleImageName = moduleImageResource.ModuleImageName
            };
        }

        private IDictionary<string, string> HelpFileDeepCopy(IDictionary<string, string> helpFileCollection)
        {
            var newHelpFiles = new Dictionary<string, string>();
            if(helpFileCollection == null)
            {
                return newHelpFiles;
            }

            foreach(var pair in helpFileCollection)
            {
                newHelpFiles.Add(pair.Key, pair.Value);
            }

            return newHelpFiles;
        }

        /// <summary>
        /// Builds a new ModuleConfigData. DefConfigData is assigned as a list reference, so the
        /// copy and the source share the same byte list.
        /// </summary>
        private IModuleConfigData ConfigDataInfoDeepCopy(IModuleConfigData moduleConfigData)
        {
            if(moduleConfigData == null)
            {
                return null;
            }

            return new ModuleConfigData()
            {
                DefConfigData = moduleConfigData.DefConfigData,
                MaxNumOfConfigData = moduleConfigData.MaxNumOfConfigData,
                IsConfigToolSupported = moduleConfigData.IsConfigToolSupported
            };
        }

        private IModuleChannel ChannelInfoDeepCopy(IModuleChannel moduleChannel)
        {
            if(moduleChannel == null)
            {
                return null;
            }

            return new ModuleChannel()
            {
                NumOfInputs = moduleChannel.NumOfInputs,
                NumOfOutputs = moduleChannel.NumOfOutputs
            };
        }

        /// <summary>
        /// The major revision is bits 5-9. Example: ModuleRevision 1059 (1024 + 32 + 3) gives (1059
        /// &gt;&gt; 5) &amp; 31 = 1.
        /// </summary>
        public override string GetModuleMajorRevision()
        {
            return ((ModuleRevision >> 5) & 31).ToString();            
        }

        /// <summary>
        /// The minor revision is bits 10-13. For 1059, (1059 &gt;&gt; 10) &amp; 15 = 1.
        /// </summary>
        public override string GetModuleMinorRevision()
        {
            return ((ModuleRevision >> 10) & 15).ToString();            
        }
        
        /// <summary>
        /// For 1059 this yields 1.1 followed by the series ID in parentheses. The ID is that of the
        /// entry whose value text is 3, and the parentheses are empty if no entry matches.
        /// </summary>
        public override string ModuleDetailedRevInfo
        {
            get
            {
                string majorRevision = GetModuleMajorRevision();
                string minorRevsion = GetModuleMinorRevision();
                return string.Format("{0}.{1} ({2})", majorRevision, minorRevsion, ModuleSeries);
            }
        }
        /// <summary>
        /// Each reference-type member gets a new object through the helpers above, and the new
        /// instance loads its own series table in its constructor.
        /// </summary>
        public ModuleProfileDataModel DeepCopy()
        {
            ModuleProfileDataModel Instance = new ModuleProfileDataModel()
            {
                ProfileRevision = ProfileRevision,                
                CatalogName = CatalogName,                
                ChannelInfo = ChannelInfoDeepCopy(ChannelInfo),
                ConfigDataInfo = ConfigDataInfoDeepCopy(ConfigDataInfo),
                HelpFileCollections = HelpFileDeepCopy(HelpFileCollections),
                ImageResourceInfo = ImageResourceDeepCopy(ImageResourceInfo),
                MinFWOSVersion = MinFWOSVersion,
                ModuleProfilePath = ModuleProfilePath,                
                ModuleRevision = ModuleRevision,     
                VendorID = VendorID,   
                ProductCode = ProductCode,   
                ProductType = ProductType,                
                VendorName = VendorName,
                ProductModuleDesciption = ProductModuleDesciptionDeepCopy(ProductModuleDesciption)
            };

            return Instance;
        }

        /// <summary>
        /// Minor revision, series and the other fields are ignored, so two profiles that differ
        /// only in minor revision are equal. The major revisions are compared as decimal strings.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(this == obj)
            {
                return true;
            }

            ModuleProfileDataModel profileObject = obj as ModuleProfileDataModel;

            if(profileObject == null)
            {
                return false;
            }

            string thisModuleMajorRevision = GetModuleMajorRevision();
            string anotherModuleMajorRevision = profileObject.GetModuleMajorRevision();

            return (this.VendorID == profileObject.VendorID &&
                    this.ProductCode == profileObject.ProductCode &&
                    this.ProductType == profileObject.ProductType &&
                    string.Equals(thisModuleMajorRevision, anotherModuleMajorRevision, System.StringComparison.OrdinalIgnoreCase));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Get the Module series number from the module revision 
        /// and then convert the value to actual string refer to the series definition 
        /// </summary>
        /// <returns></returns>
        private string GetModuleSeries()
        {
            // The series number is bits 0-4, a value from 0 to 31. It is compared as decimal text
            // with each item's inner text, and the first match returns that item's ID attribute.
            int revValue = this.ModuleRevision & 0x1F;          

            foreach(SeriesItem item in seriesDefinition.SeriesCollection)
            {
                if(item.SeriesValue == revValue.ToString())
                {
                    return item.SeriesIndex;
                }
            }

            return string.Empty;
        }//End of GetModuleSeries

        public string ModuleSeries
        {
            get
            {
                return GetModuleSeries();
            }
        }

        public string MaxBaudRate
        {
            get
            {
                // Bits 14-15 give a value from 0 to 3, which maps to one of the four rates. For
                // example, 1059 gives 0 (2 Mbps), and 16384 (0x4000) gives 1 (4 Mbps).
                int UPMaxBaudRateMask = 3;
                int UPMaxBaudRateBitShift = 14;        // ModuleRevision bit 14-15        
                switch((this.ModuleRevision >> UPMaxBaudRateBitShift) & UPMaxBaudRateMask)
                {
                    case 0:
                        return "2 Mbps";
                    case 1:
                        return "4 Mbps";
                    case 2:
                        return "8 Mbps";
                    case 3:
                        return "16 Mbps";
                    default:
                        return string.Empty;
                }
            }
        }
    }//End of class
}//End of namespace
