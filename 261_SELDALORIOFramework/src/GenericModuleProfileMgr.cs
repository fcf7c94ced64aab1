using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using SELDALOR.IOFramework.Globalization;
using System.Windows.Forms;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Generic as a helper class instantiates all IO Modules with Profile type as Generic.
    /// </summary>
    internal class GenericModuleProfileMgr: IModuleProfileMgr
    {
        /// <summary>
        /// Profile data for the all modules.
        /// </summary>
        private List<IIOModule> moduleProfiles;

        ///<summary>
        /// Constructor for this class
        ///</summary>
        public GenericModuleProfileMgr(XElement xeModuleProfile, IModuleConfigPageMgr moduleMgr, string profile)
        {
            // A null element is reported as a missing file so callers see the same error as an
            // absent profile.
            if (null == xeModuleProfile)
            {
                throw new FileNotFoundException("Module Profile file isn't found!");
            }
            // The provider receives the profile's directory as well as the path itself.
            GenericMoudleProfileProvider provider = new GenericMoudleProfileProvider(Path.GetDirectoryName(profile),profile);
            // Built once here; ModuleProfiles returns this same list instance, so edits by a
            // caller are visible to others.
            moduleProfiles = IOModuleFactory.GetIOModules(xeModuleProfile, moduleMgr, provider);
        }

        /// <summary>
        /// Returns module profiles.
        /// </summary>
        public List<IIOModule> ModuleProfiles
        {
            get
            {
                return moduleProfiles;
            }
        }
    }
}
