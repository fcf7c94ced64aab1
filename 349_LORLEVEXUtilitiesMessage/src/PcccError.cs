namespace LORLEVEX.Utilities.Message
{
    // ext sts codes are 11 bit codes. IE:   C00. The two most significant bits
    // are the error grouping. An ENUM was not used for this because the values should
    // never be sent over the wire. Its only local to each instance of the control.
    // the values should match the documention, and must match with the application

    /// <summary>
    /// Locally Generated errors. These errors occured locally so there are no extended status codes
    /// isssued for these errors. Instead, some of the more applicable codes are grouped by reading the
    /// upper two bits of the status byte.
    /// </summary>
    public enum PcccLocalError : int
    {
        /// <summary>
        /// Errors produced on the local side, held in the low bits of the status.
        /// </summary>
        NoError = 0x00,     // 0x0400 to override only
        CannotDeliver = 0x02,
        DuplicateToken = 0x03,
        Disconnected = 0x04,
        ApplicationTimedOut = 0x05,
        DuplicateNode = 0x06,
        StationOffline = 0x07,
        HardwareFault = 0x08,
        CannotFindAddress = 0x09,
        IllegalLsap = 0x0A,
    }

    /// <summary>
    /// Remote statuses sit in the upper nibble, in steps of 0x10, so they can be combined with the
    /// local codes in the low nibble without overlap.
    /// </summary>
    public enum PcccRemoteError : int
    {
        NoError = 0x00,     // 0x0400 to override only
        IllegalCmdOrFormat = 0x10,     // MSG~ Destination Node
        HostProblem = 0x20,     // MSG~ Excluded from connection
        MissingRemoteStation = 0x30,     // MSG~ Rejected
        HardwareFault = 0x40,     // MSG~ No resources
        AddressOrMemory = 0x50,
        FunctionDisallowed = 0x60,
        ProgramMode = 0x70,     // typically seen when selfishlocking is enabled but data clear is disabled
                                // MSG~ Not Privileged
        Compatibility = 0x80,     // Incompatible mode file
                                  // MSG~ SFCScanner~ Man.Rung Enabled~ Link Active~ Max Retries~ Max Link Extension~ Exceed Time Limit~ Rung Not Installed~ FBC Suspended~ IMC Suspended~ No Link Control Block~ No Association Table~ No Schedule List~ No Response from Module~ IO Size Too Big
        CannotBufferCommand = 0x90,     // MSG~ Incompatible with recipient~ Message Limit
        StationProblem = 0xB0,     // MSG~ No Config to get~ Allocation Denied~ Allocation Full
        CannotExecute = 0xC0,     // MSG~ Not Ack Resp
        CannotRoute = 0xD0,     // MSG~ Network Path
        AsaError = 0xE0,
        /// <summary>
        /// ExtendedError means that the detail is in the extended status byte, decoded with
        /// PcccExtStsForCmdF.
        /// </summary>
        ExtendedError = 0xF0,
    }

    /// <summary>
    /// Extended status codes read when the remote status is ExtendedError.
    /// </summary>
    public enum PcccExtStsForCmdF : int
    {
        /// <summary>
        /// None means that no extended status is present.
        /// </summary>
        None = 0x00,
        IllegalFieldValue = 0x01,
        NotEnoughFields = 0x02,
        TooManyFields = 0x03,
        SymbolNotFound = 0x04,
        SymbolIs0 = 0x05,
        AddressDoesNotExist = 0x06,
        IllegalSize = 0x07,             // too many elements, too large word count
        CannotComplete = 0x08,
        DataTooLarge = 0x09,
        RequestTooLarge = 0x0A,
        AccessDenied = 0x0B,
        ResourceNotAvailable = 0x0C,
        ResourceAlreadyAvailable = 0x0D,
        CannotExecuteCommand = 0x0E,
        Overflow = 0x0F,
        NoAccess = 0x10,
        IllegalDataType = 0x11,
        InvalidParameter = 0x12,
        ReferencingDeletedArea = 0x13,
        UnknownExecutionFailure = 0x14,  // can be overflow for 5'f codes
        ConversionError = 0x15,
        ScannerNotCommunicating = 0x16,
        ModuleNotCommunicating = 0x17,
        InvalidModuleResponse = 0x18,
        DuplicatedLabel = 0x19,
        FileIsOpen = 0x1A,
        AnotherProgramOwner = 0x1B,
        FileWriteProtected = 0x1C,
        FileInUse = 0x1D,
        ProtectionViolation = 0x1E,
        TemporaryCondition = 0x1F,
    }
}
