/*
 * Holds the identity and support data shared by I/O module profiles and exposes them through
 * IGenericIOModule. Subclasses must supply the detailed revision text and the major and minor
 * revision parts, and ModuleRev joins those two parts on every read.
 */
using System;
using System.Collections.Generic;
using ModuleProfileToolBase;

namespace ModuleProfileTool.DataModel
{
    public abstract class ModuleProfileDataModelBase : IGenericIOModule
    {
        #region Module Identify Information
        public ushort PhysicalId { get; set; }
        public ushort ProfileRevision { get; set; }

        public ushort VendorID { get; set; }
        public string VendorName { get; set; }
        public ushort ProductCode { get; set; }
        public ushort ProductType { get; set; }
        public string CatalogName { get; set; }
        public ushort ModuleRevision { get; set; }
        public Version MinFWOSVersion { get; set; }

        #endregion

        #region Module Support Information

        public string ModuleProfilePath { get; set; }

        public IModuleChannel ChannelInfo { get; set; }

        public IModuleConfigData ConfigDataInfo { get; set; }

        public IModuleImageResource ImageResourceInfo { get; set; }

        public IDictionary<string, string> ProductModuleDesciption { get; set; }

        public IDictionary<string, string> HelpFileCollections { get; set; }

        #endregion

        public abstract string ModuleDetailedRevInfo { get; }

        public abstract string GetModuleMajorRevision();

        public abstract string GetModuleMinorRevision();

        /// <summary>
        /// Calls both abstract methods on each read and joins them with a dot, so a major of "2"
        /// and a minor of "011" give "2.011". string.Format turns a null part into an empty string,
        /// so a null major with minor "3" gives ".3".
        /// </summary>
        public string ModuleRev
        {
            get
            {
                string major = GetModuleMajorRevision();
                string minor = GetModuleMinorRevision();
                return string.Format("{0}.{1}", major, minor);
            }
        }
    }
}
