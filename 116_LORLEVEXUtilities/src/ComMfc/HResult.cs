namespace LORLEVEX.Utilities.ComMfc
{
    /// <summary>
    /// COM result codes as returned by the [PreserveSig] members of the MFC storage, stream and
    /// DeviceLogix plug-in interfaces. Negative values are failures, see <see cref="HResultExtensions"/>.
    /// </summary>
    public enum HResult : int
    {
        S_OK = 0,
        Ok = S_OK,
        S_FALSE = 1,
        E_UNEXPECTED = unchecked((int)0x8000FFFF),
        NotImplemented = unchecked((int)0x80004001),
        Aborted = unchecked((int)0x80004004),
        InvalidHandle = unchecked((int)0x80070006),
        Cancelled = unchecked((int)0x800704C7),
        ReferencedObjectDisposed = unchecked((int)0x80000013),
        /// <summary>Interface-specific failure (FACILITY_ITF): the device has no edit-time DeviceLogix data.</summary>
        DeviceLogixEditTimeDataNotAvailable = unchecked((int)0x80040201),
        /// <summary>Interface-specific failure (FACILITY_ITF): the DeviceLogix data read from the device is incomplete.</summary>
        DeviceLogixDataIncomplete = unchecked((int)0x80040202),
    }
}
