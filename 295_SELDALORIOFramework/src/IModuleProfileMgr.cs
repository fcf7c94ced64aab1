using System.Collections.Generic;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// IModuleProfileMgr
    /// Define the basic interface for module profile access.
    /// Default XML profile parser, XAML profile parser and other profile parser not only get profile objects but delegate other external extenstion.
    /// </summary>
    public interface IModuleProfileMgr
    {
        /// <summary>
        /// Module profiles
        /// </summary>
        List<IIOModule> ModuleProfiles { get; }
    }
}
