/*
 * Module profile model that adds three behaviours to the base data model. It turns the packed
 * ModuleRevision value into major and minor revision text. It makes a deep copy. It compares two
 * profiles by their identifying fields. DeepCopy assigns plain properties directly and passes each
 * collection or sub-object to a private helper that builds a new one, so editing the copy's
 * dictionaries or its resource, config and channel objects leaves the source untouched.
 * ModuleDetailedRevInfo is built from the two revision getters, so all revision text comes from
 * the same bits.
 */
namespace ModuleProfileTool
{
    using System.Collections.Generic;
    using ModuleProfileToolBase;
    public class UPModuleProfileDataModel :
        DataModel.ModuleProfileDataModelBase, IGenericPluginIOModule
    {
        /// <summary>
        /// Joins the major and minor parts with a dot; for example, ModuleRevision 0x0A03 gives
        /// "10.3".
        /// </summary>
        public override string ModuleDetailedRevInfo
        {
            get
            {
                string modulerMajorRev = GetModuleMajorRevision();
                string modulerMinorRev = GetModuleMinorRevision();

                return string.Format("{0}.{1}", modulerMajorRev, modulerMinorRev);
            }
        }

        /// <summary>
        /// Copies each entry into a new Dictionary. A null source gives an empty dictionary rather
        /// than null, so the copy of a profile with no descriptions has an empty collection.
        /// </summary>
        private IDictionary<string, string> ProductModuleDesciptionDeepCopy(
                                            IDictionary<string, string> moduleDescription)
        {
            Dictionary<string, string> deepCopy = new Dictionary<string, string>();
            if (null == moduleDescription)
            {
                return deepCopy;
            }
            foreach (KeyValuePair<string, string> entry in moduleDescription)
            {
                deepCopy.Add(entry.Key, entry.Value);
            }
            return deepCopy;
        }

        /// <summary>
        /// Builds a new ModuleImageResources that carries only the icon and image names. A null
        /// source stays null.
        /// </summary>
        private IModuleImageResource ImageResourceDeepCopy(
                                    IModuleImageResource moduleImageResource)
        {
            if (null == moduleImageResource)
            {
                return null;
            }

            return new ModuleImageResources
            {
                ModuleIconName = moduleImageResource.ModuleIconName,
                ModuleImageName = moduleImageResource.ModuleImageName
            };
        }

        /// <summary>
        /// Copies entry by entry in the same way as the description helper. Here too, a null source
        /// becomes an empty dictionary, not null.
        /// </summary>
        private IDictionary<string, string> HelpFileDeepCopy(
                                            IDictionary<string, string> helpFileCollection)
        {
            Dictionary<string, string> deepCopy = new Dictionary<string, string>();
            if (null == helpFileCollection)
            {
                return deepCopy;
            }
            foreach (KeyValuePair<string, string> entry in helpFileCollection)
            {
                deepCopy.Add(entry.Key, entry.Value);
            }
            return deepCopy;
        }

        /// <summary>
        /// Rebuilds the config data from its three properties into a new ModuleConfigData. A null
        /// source stays null.
        /// </summary>
        private IModuleConfigData ConfigDataInfoDeepCopy(
                                  IModuleConfigData moduleConfigData)
        {
            if (null == moduleConfigData)
            {
                return null;
            }
            return new ModuleConfigData
                       {
                           DefConfigData = moduleConfigData.DefConfigData,
                           MaxNumOfConfigData = moduleConfigData.MaxNumOfConfigData,
                           IsConfigToolSupported = moduleConfigData.IsConfigToolSupported
                       };
        }

        /// <summary>
        /// Creates a new ModuleChannel with the same input and output counts. A null source stays
        /// null.
        /// </summary>
        private IModuleChannel ChannelInfoDeepCopy(IModuleChannel moduleChannel)
        {
            if (null == moduleChannel)
            {
                return null;
            }
            return new ModuleChannel
                {
                    NumOfInputs = moduleChannel.NumOfInputs,
                    NumOfOutputs = moduleChannel.NumOfOutputs
                };
        }

        /// <summary>
        /// Shifts right by 8 and masks to one byte, taking bits 8 to 15; for 0x0A03 this returns
        /// "10".
        /// </summary>
        public override string GetModuleMajorRevision()
        {
            return ((this.ModuleRevision >> 8) & 0xFF).ToString();
        }

        /// <summary>
        /// Keeps only the low byte; for 0x0A03 this returns "3".
        /// </summary>
        public override string GetModuleMinorRevision()
        {
            return ((this.ModuleRevision) & 0xFF).ToString();
        }

        /// <summary>
        /// Produces an independent profile. Because null dictionaries become empty ones, the copy
        /// can differ from the source there, but it still compares equal because Equals ignores
        /// those fields.
        /// </summary>
        public UPModuleProfileDataModel DeepCopy()
        {
            return new UPModuleProfileDataModel
            {
                ProfileRevision = this.ProfileRevision,
                CatalogName = this.CatalogName,
                ChannelInfo = this.ChannelInfoDeepCopy(this.ChannelInfo),
                ConfigDataInfo = this.ConfigDataInfoDeepCopy(this.ConfigDataInfo),
                HelpFileCollections = this.HelpFileDeepCopy(this.HelpFileCollections),
                ImageResourceInfo = this.ImageResourceDeepCopy(this.ImageResourceInfo),
                MinFWOSVersion = this.MinFWOSVersion,
                ModuleProfilePath = this.ModuleProfilePath,
                ModuleRevision = this.ModuleRevision,
                PhysicalId = this.PhysicalId,
                VendorID = this.VendorID,
                ProductCode = this.ProductCode,
                ProductType = this.ProductType,
                VendorName = this.VendorName,
                ProductModuleDesciption = ProductModuleDesciptionDeepCopy(this.ProductModuleDesciption)
            };
        }

        /// <summary>
        /// Two profiles count as equal when PhysicalId, VendorID and ModuleRevision all match.
        /// Names, paths, product type and the collections are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            UPModuleProfileDataModel target = obj as UPModuleProfileDataModel;
            if (target == null)
            {
                return false;
            }

            return this.PhysicalId == target.PhysicalId &&
                    this.VendorID == target.VendorID &&
                    this.ModuleRevision == target.ModuleRevision;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
