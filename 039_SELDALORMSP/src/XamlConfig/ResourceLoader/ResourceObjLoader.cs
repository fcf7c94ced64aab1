/*
 * Turns one resource file into an MspPkgResource by passing it to CreateInstance, reached through
 * IXmlObjectLoader<MspPkgResource>.
 */
using SELDALOR.MSP.MspPkgResourceDef;
using SELDALOR.MSP.XamlConfig.Base;

namespace SELDALOR.MSP.XamlConfig.ResourceLoader {
    internal class ResourceObjLoader : SELDALOR.MSP.XamlConfig.Base.IXmlObjectLoader<MspPkgResource> {
        public MspPkgResource LoadXmlObject(string file) {
            return this.CreateInstance(file);
        }
    }
}
