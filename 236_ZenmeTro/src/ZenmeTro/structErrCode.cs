namespace ZenmeTro
{
    /// <summary>
    /// Return codes of the DeviceAccess calls.
    /// </summary>
    public struct structErrCode
    {
        /// <summary>The call succeeded.</summary>
        public const int ERR_SUCCESS = 0;
    }
}
