namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    // The CIP codes that the controller's objects are read and written with: the common services,
    // the Ethernet Link (class 0xF6) and TCP/IP Interface (class 0xF5) objects and their
    // attributes, as the CIP specification numbers them.

    /// <summary>
    /// The services of a communication link: its status is its attributes read all at once, and
    /// get-and-clear reads its counters and zeroes them.
    /// </summary>
    public enum eGeneralServices : byte
    {
        COMMUNICATIONSRV_GETSTATUS = 0x01,
        Reset = 0x05,
        Get_Attribute_Single = 0x0E,
        LINK_SERVICE_GETANDCLEAR = 0x4B,
    }

    public enum eClassCode : ushort
    {
        EthernetLink = 0xF6,
    }

    public enum eCIPService : byte
    {
        GetAttributesAll = 0x01,
        GetAttributeSingle = 0x0E,
        GetAndClear = 0x4C,
    }

    /// <summary>Attributes of the Ethernet Link object.</summary>
    public enum eAttrCode : byte
    {
        InterfaceCounters = 4,
        MediaCounters = 5,
        InterfaceControl = 6,
        AdminState = 9,
    }

    /// <summary>Attributes of the TCP/IP Interface object.</summary>
    public enum CIPTCPInterfaceAttribute : ushort
    {
        InterfaceStatus = 1,
        InterfaceCapability = 2,
        InterfaceControl = 3,
        PhysicalLink = 4,
        InterfaceConfiguration = 5,
        HostName = 6,
        SelectAcd = 10,
        LastConflictDetected = 11,
        InactivityTimeout = 13,
    }

    /// <summary>The Win32 errors that opening a file reports.</summary>
    public enum eWin32ErrorCode
    {
        FileNotFound = 2,
        AccessDenied = 5,
    }
}
