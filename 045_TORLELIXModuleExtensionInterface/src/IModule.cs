using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;
using System;
using System.Collections.Generic;

namespace TORLELIX.ModuleExtensionInterface
{
    /// <summary>
    /// A module that can be offered for a plug-in slot, ordered through IComparable.
    /// </summary>
    public interface IModule : IComparable
    {
        IModuleIdentity Identity { get; }

        MajorMinorRevision Revision { get; set; }

        /// <summary>
        /// Slot indexes in which this module may be placed.
        /// </summary>
        List<int> SupportedSlots { get; set; }

        bool IsDefault { get; set; }

        /// <summary>
        /// Null means no per-controller limit is given; see CheckMaxNumOfModule.
        /// </summary>
        byte? MaxNumInController { get; set; }

        string DeviceDetailImage { get; set; }

        string HelpTopic { get; set; }

        List<DeviceCatagory> TargetFamily { get; set; }

        //The module cip file doesn't contain
        //digital/ethernet module configuration created by pac, so here an additional 
        //configuration field is introduced for the module
        byte[] DefaultConfigData { get; set; }

        IModuleIO ModuleIOInfo { get; set; }
    }
}
