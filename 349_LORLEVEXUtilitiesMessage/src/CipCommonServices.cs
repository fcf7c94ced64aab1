namespace LORLEVEX.Utilities.Message
{
    /// <summary>
    /// This class contains the common services which are specified in the CIP Architecture document.
    /// </summary>
    /// <remarks>
    /// Number locations based on DE Volume 1: Table 4-9.2, Volume 3 Table 4--4.12 and Volume 4 Chapter 4-4.1
    /// </remarks>
    public static class CipCommonServices
    {
        #region Public Constant Fields

        /// <summary>
        /// Command code for get all attributes.
        /// </summary>
        public const byte GetAllAttributes = 0x01;

        /// <summary>
        /// Command code for set all attributes.
        /// </summary>
        public const byte SetAllAttributes = 0x02;

        /// <summary>
        /// Command code for get attribute list.
        /// </summary>
        public const byte GetAttributeList = 0x03;

        /// <summary>
        /// Command code for set attribute list.
        /// </summary>
        public const byte SetAttributeList = 0x04;

        /// <summary>
        /// Command code for reset.
        /// </summary>
        public const byte Reset = 0x05;

        /// <summary>
        /// Command code for start.
        /// </summary>
        public const byte Start = 0x06;

        /// <summary>
        /// Command code for stop.
        /// </summary>
        public const byte Stop = 0x07;

        /// <summary>
        /// Command code for create object instance.
        /// </summary>
        public const byte Create = 0x08;

        /// <summary>
        /// Command code for delete object instance.
        /// </summary>
        public const byte Delete = 0x09;

        /// <summary>
        /// Command code for Multiple Service Packet.
        /// </summary>
        public const byte MultipleServicePacket = 0x0A;

        /// <summary>
        /// Command code for Apply Attributes.
        /// </summary>
        public const byte ApplyAttributes = 0x0D;

        /// <summary>
        /// Command code for getting an attribute
        /// </summary>
        public const byte GetAttributeSingle = 0x0E;

        /// <summary>
        /// Command code for setting an attribute
        /// </summary>
        public const byte SetAttributeSingle = 0x10;

        /// <summary>
        /// Command code for find the next object instance
        /// </summary>
        public const byte FindNextObjectInstance = 0x11;

        /// <summary>
        /// Command code for DeviceNet error response
        /// </summary>
        public const byte ErrorResponseDnet = 0x14;

        /// <summary>
        /// Command code for restore
        /// </summary>
        public const byte Restore = 21;

        /// <summary>
        /// Command code for save
        /// </summary>
        public const byte Save = 22;

        /// <summary>
        /// Command code for no operation
        /// </summary>
        public const byte NoOperation = 23;

        /// <summary>
        /// Command code for getting a member
        /// </summary>
        public const byte GetMember = 24;

        /// <summary>
        /// Command code for setting a member
        /// </summary>
        public const byte SetMember = 25;

        /// <summary>
        /// Command code for inserting a member
        /// </summary>
        public const byte InsertMember = 26;

        /// <summary>
        /// Command code for removing a member
        /// </summary>
        public const byte RemoveMember = 27;

        /// <summary>
        /// Command code for group sync
        /// </summary>
        public const byte GroupSync = 28;
        #endregion
    }
}
