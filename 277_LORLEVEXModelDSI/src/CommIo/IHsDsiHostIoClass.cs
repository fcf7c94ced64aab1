namespace LORLEVEX.Model.DSI.CommIo
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    using Core;
    using Parameters;
    using StdDrive.CommIo;
    using Utilities;

    /// <summary>
    /// Defines properties and methods specific to the <see cref="IHsDsiHostIoClass"/>.
    /// </summary>
    [Guid("CDB1E883-2415-416D-A8C2-8A0422D000D8")]
    public interface IHsDsiHostIoClass : IDsiModuleData
    {
        /// <summary>
        /// Catalog data for the host I/O. It is settable so that the catalog can be assigned after
        /// construction.
        /// </summary>
        HsDsiHostIoCatalogData CatalogData { get; set; }

        /// <summary>
        /// Datalink values in the drive's to-drive direction. They are read-only lists, so callers
        /// cannot add or remove links through this property.
        /// </summary>
        IReadOnlyList<IStdDriveDatalinkValue> ToDriveDrvDatalinks { get; }

        /// <summary>
        /// Datalink values in the drive's to-network direction.
        /// </summary>
        IReadOnlyList<IStdDriveDatalinkValue> ToNetworkDrvDatalinks { get; }

        /// <summary>
        /// Datalink values for the option in the to-drive direction.
        /// </summary>
        IReadOnlyList<IStdDriveDatalinkValue> ToDriveOptDatalinks { get; }

        /// <summary>
        /// Datalink values for the option in the to-network direction.
        /// </summary>
        IReadOnlyList<IStdDriveDatalinkValue> ToNetworkOptDatalinks { get; }

        /// <summary>
        /// Needs to return the set of parameters that will be written
        /// when the device is in the given <paramref name="type"/>
        /// at the given <paramref name="portNumber"/>.
        /// This may be implemented by returning the
        /// set of parameters to write or by explicitly writing them.
        /// </summary>
        /// <returns>A list of parameters that should be written for the
        /// given <paramref name="type"/> at the given
        /// <paramref name="portNumber"/> (as a complete set).
        /// Return an empty list to opt out of this functionality.</returns>
        List<IDsiParameterItem> GetCommIoParameters(
            IoParameterSetType type,
            byte portNumber);

        /// <summary>
        /// Which set of parameters are currently blocked.
        /// </summary>
        /// <remarks>When Reset, this can be <see cref="IoParameterSetType.Stop"/>,
        /// <see cref="IoParameterSetType.Start"/> or no set at all - but it can
        /// never be <see cref="IoParameterSetType.Reset"/>/</remarks>
        IoParameterSetType CurrentBlockType { get; }

        /// <summary>
        /// Block all parameters.
        /// </summary>
        /// <param name="blockingSet">the write set type.</param>
        /// <param name="blockResult">Why the parameters are being blocked.</param>
        /// <param name="connectedCommPortNumber">Which port number
        /// we're currently connected over.</param>
        void BlockParameters(
            IoParameterSetType blockingSet,
            Result blockResult,
            byte connectedCommPortNumber);

        /// <summary>
        /// Compares the parameter class and specifies those not to pay attention to.
        /// Set this to prevent the module from writing parameters of these types
        /// when we otherwise would. This will be a combination of the flags
        /// in <see cref="IoParameterSetType"/>.
        /// </summary>
        IoParameterSetType CompareClassNotParameters { get; set; }
    }
}
