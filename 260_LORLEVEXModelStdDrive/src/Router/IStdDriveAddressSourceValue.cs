namespace LORLEVEX.Model.StdDrive.Router
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Core;
    using Parameters;

    /// <summary>
    /// The source for an IP address in an Ethernet network.
    /// </summary>
    public interface IStdDriveAddressSourceValue : IWritableData<AddressSource>,  
                                                   IValidateData<AddressSource>,
                                                   ITrendData  
    {
        /// <summary>
        /// The manager for the current drive.
        /// </summary>
        IStdDriveRouterClass Manager { get; }

        /// <summary>
        /// The parameter for the address source.
        /// </summary>
        IStdDriveParameterItem Parameter { get; }

        /// <summary>
        /// Used to get the legal values returned from the Address Source parameter.
        /// This will always contain all address sources, even before the parameter
        /// has been read from the device.
        /// </summary>
        ICollection<AddressSource> GetLegalValues();

        /// <summary>
        /// The mapping from the drive's parameter values to the address source.
        /// </summary>
        IReadOnlyDictionary<AddressSource, ushort> SourceToParameterValue { get; }

        /// <summary>
        /// The mapping from the address sources to parameter values.
        /// </summary>
        IReadOnlyDictionary<ushort, AddressSource> ParameterValueToSource { get; }
    }
}
