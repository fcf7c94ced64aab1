using System.Diagnostics.CodeAnalysis;
using SELDALOR.MSP.XamlConfig.Base;
using SELDALOR.DataAccessor;

namespace SELDALOR.IOFramework.GenericProfileBasedModule
{
    /// <summary>
    /// Interface to abstract away the level of knowledge we need about Generic Profiles
    /// outside of IOFramework DLL
    /// </summary>
    public interface IGenericModuleResourceMgr :
        IModuleResourceMgr
    {
        /// <summary>
        /// Looks up a string by id for the given culture.
        /// </summary>
        string GetString(string id,
            System.Globalization.CultureInfo ci);

        /// <summary>
        /// Gives access to the package resource manager behind these strings.
        /// </summary>
        IPkgResMgr GetPkgResManager();
    }
}
