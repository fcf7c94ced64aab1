using System.Diagnostics.CodeAnalysis;
using SELDALOR.DataAccessor;
using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// A generic profile-based module, with the extra data needed to find its help file and profile
    /// folder and to limit its configuration size.
    /// </summary>
    public interface IGenericIOModule : IIOModuleEx, IGenericModuleEx
    {
        /// <summary>
        /// Gets the name of the helping file.
        /// </summary>
        string HelpFileName { get; }

        /// <summary>
        /// Gets the profile folder path.
        /// </summary>
        string ProfileFolderPath { get; }

        /// <summary>
        /// Gets the length of the maximum configuration data.
        /// </summary>
        byte MaxConfigDataLen { get; }
    }
}
