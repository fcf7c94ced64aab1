/*
 * Turns an already-loaded profile XML element into the IO modules it describes. A null element is
 * rejected with FileNotFoundException. Otherwise the profile path and its directory are wrapped in
 * a XamlModuleProfileProvider for IOModuleFactory.GetIOModules, and ModuleProfiles returns the
 * resulting list unchanged.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// This class is used to manage the .MSPx profiles.
    /// </summary>
    internal class XAMLModuleProfileMgr : IModuleProfileMgr
    {
        private List<IIOModule> moduleProfiles;

        public XAMLModuleProfileMgr(XElement xeModuleProfile, IModuleConfigPageMgr moduleMgr, string profile)
        {
            if (xeModuleProfile == null)
            {
                throw new FileNotFoundException("Module Profile file isn't found!");
            }

            XamlModuleProfileProvider defaultProfileFolderProvider = new XamlModuleProfileProvider(Path.GetDirectoryName(profile), profile);
            moduleProfiles = IOModuleFactory.GetIOModules(xeModuleProfile, moduleMgr, defaultProfileFolderProvider);
        }

        public List<IIOModule> ModuleProfiles
        {
            get
            {
                return moduleProfiles;
            }
        }
    }
}
