using System.Collections.Generic;
using System.Globalization;

namespace SELDALOR.MSP.XamlConfig.Base
{
    /// <summary>
    /// The localized strings of one package resource (Name.xml and its Name.xx-YY.xml siblings).
    /// </summary>
    public interface IPkgResMgr
    {
        string GetString(string id, CultureInfo ci);

        IEnumerable<int> SupportedLCIDs { get; }

        IDictionary<string, string> GetAllLocalizedText(CultureInfo ci);

        IEnumerable<string> ResourceFiles { get; }
    }

    /// <summary>
    /// A versioned loader of package resources, found through the resource loader factory.
    /// </summary>
    public interface IPkgResourceLoader
    {
        IPkgResMgr LoadPkgResource(string file);
    }
}
