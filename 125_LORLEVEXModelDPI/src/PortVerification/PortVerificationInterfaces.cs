/*
 * Declares the contracts for port verification in a DPI module. A class object exposes its items,
 * a conflict-bits value, its definition data and a port-accept command, and each item carries
 * device information. Every value object points back to the class through Manager. The factory
 * takes each value object as its owner and returns the reader or writer that backs it.
 */
namespace LORLEVEX.Model.DPI.PortVerification {
    /* System References */
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Utilities;
    /* UDC References */
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DPI.PeripheralPorts;
    using Core;
    using StdDrive;

    /**************************************************************
	 *
     * DPI PortVerification Interfaces
     * 
     **************************************************************
     */

    [GuidAttribute("C9FFD24F-4433-428D-B5D7-374892424ADA")]
    public interface IDpiPortVerificationClass : IDpiModuleData
    {
        IReadOnlyList<IDpiPortVerificationItem> Items { get; }
        IDpiDeviceConflictBits DeviceConflictBits { get; }
        PortVerificationDefinitionData DefinitionData { get; set; }
        IDpiPortAcceptCommand PortAcceptCommand { get; }
    }

    public interface IDpiPortVerificationItem
    {
        IDpiPortVerificationClass Manager { get; }
        ushort Instance { get; }
        IDpiDeviceInformation DeviceInformation { get; }
    }

    public interface IDpiDeviceInformation : IChangingData<DpiPortVerifDeviceInfo> {
        IDpiPortVerificationClass Manager { get; }
        /// <summary>
        /// Item links the device information back to the item that holds it, whose Instance tells
        /// items apart.
        /// </summary>
        IDpiPortVerificationItem Item { get; }
    }

    public interface IDpiDeviceConflictBits : IChangingData<ConflictBits>
    {
        IDpiPortVerificationClass Manager { get; }
    }

    /// <summary>
    /// Writes use PortBitFlags, the ushort bit set from the peripheral ports namespace, so a single
    /// write can set bits for several ports at once.
    /// </summary>
    public interface IDpiPortAcceptCommand : IWritableData<PortBitFlags>
    {
        IDpiPortVerificationClass Manager { get; }
    }

    /// <summary>
    /// Device information and conflict bits derive from IChangingData and get only an IReadable;
    /// the accept command is the one value that gets a typed writer.
    /// </summary>
    public interface IReadSourceFactory
    {
        IReadable                           GetDeviceConflictBitsReader(IDpiDeviceConflictBits owner);
        IWritable<PortBitFlags>             GetPortAcceptCommandWriter(IDpiPortAcceptCommand owner);
        IReadable                           GetDeviceInformationReader(IDpiDeviceInformation owner);
    }

} // namespace LORLEVEX.Model.DPI.PortVerification
