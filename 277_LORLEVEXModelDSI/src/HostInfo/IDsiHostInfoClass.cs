namespace LORLEVEX.Model.DSI.HostInfo
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    using Core;
    using StdDrive;
    using Utilities;

    /// <summary>
    /// Defines properties and methods specific to the <see cref="IDsiHostInfoClass"/>.
    /// </summary>
    [Guid("EBB762EF-35D4-41B2-B11F-92401AF34D83")]
    public interface IDsiHostInfoClass
        : IDsiModuleData, IStdDriveModuleData
    {
        /// <summary>
        /// <c>True</c> when this HostInfo is for a single PowerFlex 520-series product.
        /// </summary>
        bool IsPf520_Single { get; }

        /// <summary>
        /// The foot 1 port number (not zero-based).
        /// </summary>
        byte PrimaryPort { get; }

        /// <summary>
        /// <c>True</c> if the order of the peripherals reversed to
        /// expectation.
        /// </summary>
        bool IsOrderedPorts { get; }

        /// <summary>
        /// Details of the peripherals found on this class.
        /// </summary>
        IDictionary<byte, PeripheralCatalogItemData> PeripheralInfo { get; }

        /// <summary>
        /// Catalog data that relates to the application file group.
        /// </summary>
        AppCatalogData AppCatalogData { get; }
    }
}
