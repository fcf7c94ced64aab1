namespace LORLEVEX.Model.DSI.Faults
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections.ObjectModel;

    using Core;
    using Utilities;
    using StdDrive;
    using DpiFileGroups = Model.DPI.FileGroups;

    /// <summary>
    /// Defines properties and methods specific to the
    /// <see cref="IDsiFaultsClass"/>.
    /// </summary>
    [Guid("ae9f14a7-f0b5-4a65-9c43-edfa9d3c329d")]
    public interface IDsiFaultsClass : IDsiModuleData, IStdDriveModuleData
    {
        /// <summary>
        /// Elements representing the value data holders of each
        /// fault on the device.
        /// </summary>
        ReadOnlyDictionary<ushort, IDsiFault> Faults { get; }

        /// <summary>
        /// Data holder that knows how to clear all un-cleared
        /// faults on the device.
        /// </summary>
        IDsiFaultService ClearFaults { get; }

        /// <summary>
        /// Data holder that knows how to clear all of the
        /// un-cleared and cleared faults from the device
        /// and store this information.
        /// </summary>
        IDsiFaultService ClearFaultQueue { get; }

        /// <summary>
        /// Our copy of the device data.
        /// </summary>
        FaultsDefinitionData DefinitionData { get; set; }

        /// <summary>
        /// Whether the object supports unicode strings.
        /// </summary>
        bool IsUnicode { get; }
    }
}
