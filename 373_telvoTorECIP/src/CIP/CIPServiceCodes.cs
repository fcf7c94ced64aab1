namespace telvoTor.ECIP.CIP
{
    /// <summary>
    /// Common and connection manager service codes of the CIP specification (Vol. 1, Appendix A
    /// and chapter 3). A reply carries the same code with bit 0x80 set; GenericResponse masks it
    /// off. The vendor-specific codes are in aldeDorServiceCodes.
    /// </summary>
    public enum CIPServiceCodes : byte
    {
        GetAttributesAll = 0x01,
        SetAttributesAll = 0x02,
        GetAttributeList = 0x03,
        SetAttributeList = 0x04,
        Reset = 0x05,
        Start = 0x06,
        Stop = 0x07,
        Create = 0x08,
        Delete = 0x09,
        MultipleServicePacket = 0x0A,
        ApplyAttributes = 0x0D,
        GetAttributeSingle = 0x0E,
        SetAttributeSingle = 0x10,
        FindNextObjectInstance = 0x11,
        Restore = 0x15,
        Save = 0x16,
        NoOperation = 0x17,
        GetMember = 0x18,
        SetMember = 0x19,
        InsertMember = 0x1A,
        RemoveMember = 0x1B,
        GroupSync = 0x1C,
        ForwardClose = 0x4E,
        UnconnectedSend = 0x52,
        ForwardOpen = 0x54,
        GetConnectionOwner = 0x5A,
        LargeForwardOpen = 0x5B
    }
}
