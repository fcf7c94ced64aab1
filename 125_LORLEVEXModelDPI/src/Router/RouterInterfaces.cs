namespace LORLEVEX.Model.DPI.Router {
    using System;
    using System.Runtime.InteropServices;
    using LORLEVEX.Model.Core;

    /***************************************************************
     *
     * Router Interfaces
     *
     ***************************************************************/

    [GuidAttribute("87845762-FB32-44dd-8335-DAC850329735")]
    public interface IDpiRouterClass : IDpiModuleData, LORLEVEX.Model.StdDrive.Router.IStdDriveRouterClass {
        /// <summary>
        /// Trendable status byte made of the DpiNetworkStatusOptions flags.
        /// </summary>
        IDpiNetworkStatusBits NetworkStatus { get; }
        /// <summary>
        /// NetworkDescriptor is only meaningful when this is true.
        /// </summary>
        bool IsDescriptorSupported { get; }
        DpiNetworkDescriptorOptions NetworkDescriptor { get; }
        RouterDefinitionData DefinitionData { get; set; }
        /// <summary>
        /// Changes are collected in the updater and stamped with the UTC time that is given.
        /// </summary>
        void SetLiveData(RouterLiveData data, Model.Core.SetLiveDataOptions options, DateTime utcTimeStamp, Model.Core.UpdatedDataSet updater);
        RouterLiveData GetLiveData(Model.Core.RecordTypes loadTypes, Model.Core.GetLiveDataOptions options);
    }

    /// <summary>
    /// The status flags, which can be read and trended.
    /// </summary>
    public interface IDpiNetworkStatusBits : Model.Core.IChangingData<DpiNetworkStatusOptions>, Model.Core.ITrendData {
        IDpiRouterClass Manager { get; }
    }

    /// <summary>
    /// Network Status Options
    /// </summary>
    [Flags]
    public enum DpiNetworkStatusOptions : byte {
        /// <summary>
        /// ModuleOK = bit 0 = (1)  1 = Module operating normally
        /// </summary>
        ModuleOK = (1 << 0),
        /// <summary>
        /// NetworkActive = bit 1 = (2) 1 = Network is active
        /// </summary>
        NetworkActive = (1 << 1),
        /// <summary>
        /// NetworkConnectionsEstablished = bit 2 = (4) 1 = connection(s) have been established
        /// </summary>
        NetworkConnectionsEstablished = (1 << 2),
        /// <summary>
        /// ControlIOInUse = bit 3 = (8) 1 = control I/O is being controlled across the network
        /// </summary>
        ControlIOInUse = (1 << 3),
        /// <summary>
        /// NetworkIdeMode = bit 4 = (16) 1=Network communicating; but there are no connections established
        /// </summary>
        NetworkIdleMode = (1 << 4),
        /// <summary>
        /// NetworkError = bit 5 = (32) 1 = Network error occurred
        /// </summary>
        NetworkError = (1 << 5)
    }

    /// <summary>
    /// options and supported features OR gathered in a single UINT32 value
    /// </summary>
    [Flags]
    public enum DpiNetworkDescriptorOptions : ulong {
        /// <summary>
        /// 0x00000001: Node address is writable
        /// </summary>
        NodeAddressWritable = (1 << 0),
        /// <summary>
        /// 0x00000002: EtherNet + IP is supported
        /// </summary>
        EtherNetIPSupported = (1 << 1),
        /// <summary>
        /// 0x00000004: DHCP enable is supported
        /// </summary>
        DHCPEnableSupported = (1 << 2),
        /// <summary>
        /// 0x00000008: Network switch(es) are present and active
        /// </summary>
        SwitchesActiveSupported = (1 << 3)
    }

    /// <summary>
    /// Builds the live reader for the network status bits.
    /// </summary>
    public interface IRouterDpiLiveAdapterFactory {
        IReadable GetNetworkStatusReader(IDpiNetworkStatusBits owner);
    }
} // namespace LORLEVEX.Model.DPI.Router
