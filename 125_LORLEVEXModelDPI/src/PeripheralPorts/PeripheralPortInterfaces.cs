namespace LORLEVEX.Model.DPI.PeripheralPorts {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;
    using Core;
    using Model.Core;
    using Model.StdDrive;
    using Utilities;

    /**************************************************************
	 *
     * DPI Peripheral Ports Interfaces
     * 
     **************************************************************
     */

    public interface IDpiItemReferenceAndFeedbackValue : IDpiReferenceAndFeedbackValue {
        /// <summary>
        /// The item this value belongs to; the class-wide reference and feedback value has no item
        /// and is reached through Manager instead.
        /// </summary>
        IDpiPeripheralPortItem Item { get; }
    } // IDpiItemReferenceAndFeedbackValue

    /// <summary>
    /// Read-only view of the manual reference information, shared by the whole peripheral-port
    /// class rather than held per port.
    /// </summary>
    public interface IDpiManualReferenceInformationValue : IChangingData<ManualReferenceInformation> {
        IDpiPeripheralPortsClass Manager { get; }
    } // IDpiManualReferenceInformationValue

    /// <summary>
    /// One writable port mask value; the class exposes three of these (logic, port and write), and
    /// each is bound to its own reader-writer by the factory.
    /// </summary>
    public interface IDpiMaskActiveValue : IWritableData<PortMaskFlags>, ITrendData {
        IDpiPeripheralPortsClass Manager { get; }
    } // IDpiMaskActiveValue

    /// <summary>
    /// One peripheral port of the device, keyed in PeripheralPorts by PortInstance.
    /// </summary>
    public interface IDpiPeripheralPortItem {
        IDpiPeripheralPortsClass Manager { get; }
        /// <summary>
        /// Key of this item in the owning class's PeripheralPorts list; it must stay unique within
        /// that list.
        /// </summary>
        ushort PortInstance { get; }
        IDpiPortAllocationValue PortAllocation { get; }
        IDpiAccessLevelValue AccessLevel { get; }
        IDpiItemReferenceAndFeedbackValue ReferenceAndFeedbackInformation { get; }
        /// <summary>
        /// Drivers that can serve this port, exposed read-only so callers cannot change the set.
        /// </summary>
        ReadOnlyCollection<DriverInfo> CompatibleDrivers { get; }
    } // IDpiPeripheralPortItem

    /// <summary>
    /// The interface GUID is part of the interface's COM identity, so changing it breaks any
    /// binding that looks the interface up by GUID.
    /// </summary>
    [GuidAttribute("DE0256A2-451A-42A8-A55C-52613A022258")]
    public interface IDpiPeripheralPortsClass : IDpiModuleData {
        PeripheralPortsDefinitionData DefinitionData { get; set; }
        PeripheralPortCatalogData CatalogData { get; set; }
        /// <summary>
        /// The UTC time stamp and the UpdatedDataSet go with the data, so that changes made by this
        /// call can be collected and time-tagged together.
        /// </summary>
        void SetLiveData(PeripheralPortsLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater);
        /// <summary>
        /// Only the record types asked for in loadTypes are gathered into the returned live data.
        /// </summary>
        PeripheralPortsLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options);
        void SetLanguageData(PeripheralPortsLanguageData langData);
        /// <summary>
        /// Sorted by port instance, so iteration runs in ascending port order.
        /// </summary>
        ReadOnlySortedList<ushort, IDpiPeripheralPortItem> PeripheralPorts { get; }
        IReadOnlyList<SelectionChoice> AccessLevelSelections { get; }
        bool IsPasswordObjSupported { get; }
        /// <summary>
        /// Tells whether a peripheral with this id is left out of the port model.
        /// </summary>
        bool IsPeripheralExcluded(DpiId id);
        /// <summary>
        /// LogicMaskActive, PortMaskActive and WriteMaskActive share one interface, so callers must
        /// pick the property that matches the mask they mean.
        /// </summary>
        IDpiMaskActiveValue LogicMaskActive { get; }
        IDpiManualReferenceInformationValue ManualReferenceInfo { get; }
        IDpiMaskActiveValue PortMaskActive { get; }
        IDpiReferenceAndFeedbackValue ReferenceAndFeedbackInfo { get; }
        RequiredVirtualDevices RequiredVirtualDevs { get; }
        /// <summary>
        /// Reference and feedback for the SI class, held apart from ReferenceAndFeedbackInfo and
        /// built by its own factory adapter.
        /// </summary>
        IDpiSIClassReferenceAndFeedbackValue SIReferenceAndFeedbackInfo { get; }
        /// <summary>
        /// Write-side command value; the command codes it carries are listed in UserSetCommand.
        /// </summary>
        IDpiUserSetCommandValue UserSetCommandWrite { get; }
        IReadOnlyList<SelectionChoice> UserSetSelections { get; }
        IDpiMaskActiveValue WriteMaskActive { get; }
    } // IDpiPeripheralPortsClass

    /// <summary>
    /// Port allocation of one item; Owner is that item and Manager is the class that owns it.
    /// </summary>
    public interface IDpiPortAllocationValue : IChangingData<PortAllocationRead> {
        IDpiPeripheralPortItem Owner { get; }
        IDpiPeripheralPortsClass Manager { get; }
    } // IDpiPortAllocationValue

    public interface IDpiReferenceAndFeedbackValue : IChangingData<ReferenceAndFeedbackInformation> {
        IDpiPeripheralPortsClass Manager { get; }
    } // IDpiReferenceAndFeedbackValue

    public interface IDpiSIClassReferenceAndFeedbackValue : IChangingData<SIReferenceAndFeedbackInformation> {
        IDpiPeripheralPortsClass Manager { get; }
    } // IDpiSIClassReferenceAndFeedbackValue

    public interface IDpiUserSetCommandValue : IWritableData<UserSetCommandData> {
        IDpiPeripheralPortsClass Manager { get; }
    } // IDpiUserSetCommandValue

    /// <summary>
    /// Builds the live read and write adapters for each value object; every method takes the value
    /// that will own the adapter.
    /// </summary>
    public interface IReadSourceFactory {
        /// <summary>
        /// The three mask methods share one signature, so each call must pass the mask value that
        /// matches its name.
        /// </summary>
        IWritable<PortMaskFlags> GetActiveWriteMaskReaderWriter(IDpiMaskActiveValue owner);
        IWritable<PortMaskFlags> GetActiveLogicMaskReaderWriter(IDpiMaskActiveValue owner);
        IWritable<PortMaskFlags> GetActivePortMaskReaderWriter(IDpiMaskActiveValue owner);
        IReadable GetClassReferenceFeedbackAdapter(IDpiReferenceAndFeedbackValue owner);
        IReadable GetSIClassReferenceFeedbackAdapter(IDpiSIClassReferenceAndFeedbackValue owner);
        IReadable GetItemReferenceFeedbackAdapter(IDpiItemReferenceAndFeedbackValue owner);
        /// <summary>
        /// Access level is carried as a raw byte on the wire; the meaning of each value comes from
        /// AccessLevelSelections.
        /// </summary>
        IWritable<byte> GetAccessLevelReaderWriter(IDpiAccessLevelValue owner);
        IReadable GetManualReferenceInformationAdapter(IDpiManualReferenceInformationValue owner);
        IWritable<UserSetCommandData> GetUserSetCommandWriter(IDpiUserSetCommandValue owner);
        IReadable GetPortAllocationAdapter(IDpiPortAllocationValue owner);
    } // IReadSourceFactory

    /// <summary>
    /// Byte-sized command code; zero (Nop) is the resting value the command returns to after a
    /// transfer.
    /// </summary>
    public enum UserSetCommand : byte {
        /// <summary>
        /// No Operation)
        ///
        /// No transfer. Value 0x00 supports joint access. After transfer 
        /// complete, the UserSet Cmd parameter returns to Nop.
        /// (2)
        /// </summary>
        Nop = 0,
        /// <summary>
        /// Transfer Source to Destination
        ///
        /// Transfer Source parameters to Destination parameters.
        /// After transfer complete, the UserSet Cmd parameter returns to Nop.
        /// The Configuration Lock is temporarily disabled during the transfer. (1)
        /// </summary>
        TransferSourceToDestination = 1,
        /// <summary>
        /// Set Defaults to Destination
        ///
        /// Set Destination parameters to their factory default values. The
        /// Device Profile defines the group of parameters affected by
        /// this function. After transfer complete, the UserSet Cmd
        /// parameter returns to Nop.
        /// The Configuration Lock is temporarily disabled during the transfer. (2)
        /// </summary>
        SetDefaultValuesToDestination = 2

    } // UserSetCommand

    /// <summary>
    /// Port Bits
    /// Bits 00...15
    /// Source - Port Bits
    /// </summary>
    [Flags]
    public enum PortBitFlags : ushort
    {
        /// <summary>
        /// Port 0 (Integrated Comm Host)
        /// </summary>
        Host = (1 << 0),
        // Physical ports (Driver or Module)
        /// <summary>
        /// Port 1 (First Physical)
        /// </summary>
        Port01 = (1 << 1),
        /// <summary>
        /// Port 2 (Second Physical)
        /// </summary>
        Port02 = (1 << 2),
        /// <summary>
        /// Port 3 (Third Physical)
        /// </summary>
        Port03 = (1 << 3),
        /// <summary>
        /// Port 4 (Fourth Physical)
        /// </summary>
        Port04 = (1 << 4),
        /// <summary>
        /// Port 5 (Fifth Physical)
        /// </summary>
        Port05 = (1 << 5),
        /// <summary>
        /// Port 6 (Sixth Physical)
        /// </summary>
        Port06 = (1 << 6),
        /// <summary>
        /// Port 7 (Seventh Physical)
        /// </summary>
        Port07 = (1 << 7),
        /// <summary>
        /// Port 8 (Fixed Eighth Physical)
        /// </summary>
        Port08 = (1 << 8),
        /// <summary>
        /// Port 9 (Ninth Physical)
        /// </summary>
        Port09 = (1 << 9),
        /// <summary>
        /// Port 10 (Tenth Physical)
        /// </summary>
        Port10 = (1 << 10),
        /// <summary>
        /// Port 11 (Eleventh Physical)
        /// </summary>
        Port11 = (1 << 11),
        /// <summary>
        /// Port 12 (Twelfth Physical)
        /// </summary>
        Port12 = (1 << 12),
        /// <summary>
        /// Port 13 (Thirteenth Physical)
        /// </summary>
        Port13 = (1 << 13),
        /// <summary>
        /// Port 14 (Fourtheenth Physical)
        /// </summary>
        Port14 = (1 << 14),
        /// <summary>
        /// All Port Bits (0...15)
        /// </summary>
        AllPorts = (1 << 16) - 1,

    } 
    /// <summary>
    /// Port Mask
    /// Bits 00...15
    /// Destination - Port Mask
    /// </summary>
    [Flags]
    public enum PortMaskFlags : ushort
    {
        /// <summary>
        /// Port 0 (Integrated Comm Host)
        /// </summary>
        Host = (1 << 0),
        // Physical ports (Driver or Module)
        /// <summary>
        /// Port 1 (First Physical)
        /// </summary>
        Port01 = (1 << 1),
        /// <summary>
        /// Port 2 (Second Physical)
        /// </summary>
        Port02 = (1 << 2),
        /// <summary>
        /// Port 3 (Third Physical)
        /// </summary>
        Port03 = (1 << 3),
        /// <summary>
        /// Port 4 (Fourth Physical)
        /// </summary>
        Port04 = (1 << 4),
        /// <summary>
        /// Port 5 (Fifth Physical)
        /// </summary>
        Port05 = (1 << 5),
        /// <summary>
        /// Port 6 (Sixth Physical)
        /// </summary>
        Port06 = (1 << 6),
        /// <summary>
        /// Port 7 (Seventh Physical)
        /// </summary>
        Port07 = (1 << 7),
        /// <summary>
        /// Port 8 (Eigth Physical)
        /// </summary>
        Port08 = (1 << 8),
        /// <summary>
        /// Port 9 (Ninth Physical)
        /// </summary>
        Port09 = (1 << 9),
        /// <summary>
        /// Port 10 (Tenth Physical)
        /// </summary>
        Port10 = (1 << 10),
        /// <summary>
        /// Port 11 (Eleventh Physical)
        /// </summary>
        Port11 = (1 << 11),
        /// <summary>
        /// Port 12 (Twelfth Physical)
        /// </summary>
        Port12 = (1 << 12),
        /// <summary>
        /// Port 13 (Thirteenth Physical)
        /// </summary>
        Port13 = (1 << 13),
        /// <summary>
        /// Port 14 (Fourtheenth Physical)
        /// </summary>
        Port14 = (1 << 14),
        /// <summary>
        /// Port 0 EmbeddedEthernet
        /// </summary>
        Port0EmbeddedEthernet = (1 << 15)

    }
} // namespace LORLEVEX.Model.DPI.PeripheralPorts

namespace LORLEVEX.Model.DPI.PeripheralPorts {
    using System;

    /// <summary>
    /// PORT Reference Descriptor
    /// </summary>
    [Flags]
    public enum ReferenceDescriptorFlags : uint {
        /// <summary>
        /// Value = 0
        /// </summary>
        None = 0,
        /// <summary>
        /// Value = 1; Excludes all other DataType bits - REAL32
        /// </summary>
        DataTypeBit1 = (1 << 0),
        /// <summary>
        /// Value = 2: Excludes all other DataType bits - INT16
        /// </summary>
        DataTypeBit2 = (1 << 1),
        /// <summary>
        /// Value = 4: Excludes all other DataType bits * INT32
        /// </summary>
        DataTypeBit3 = (1 << 2),
        /// <summary>
        /// Value = 8: Sign Bit (1=Signed Value, 0=Unsigned Value)
        /// </summary>
        SignType = (1 << 3),
        ///<summary>
        ///unused  1 = 256
        ///</summary>
        DecimalPlaceBit0 = (1 << 8),
        ///<summary>
        /// 1 = 512
        ///</summary>
        DecimalPlaceBit1 = (1 << 9),
        ///<summary>
        /// 1 = 1024
        ///</summary>
        DecimalPlaceBit2 = (1 << 10),
        ///<summary>
        /// 1 = 2048
        ///</summary>
        DecimalPlaceBit3 = (1 << 11),
        ///<summary>
        /// Value - 16384;Parameter value must be pre-loaded before it is used
        ///</summary>
        UsePreload = (1 << 14),
        ///<summary>
        /// Value = 32768; Linear Reference, Unipolar=0; Bipolar=1
        ///</summary>
        Bipolar = (1 << 15)

    } // ReferenceDescriptorFlags

} // namespace LORLEVEX.Model.DPI.PeripheralPorts
