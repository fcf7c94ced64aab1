/*
 * Gives identity object lookups in two forms. IdentityConsts holds integer attribute numbers, and
 * IdentityObjectFullNames holds slash-separated full-name strings of the kind CIPUtil's
 * Get/SetCIPObjectValue take as fullname.
 */
namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// Identity object constant value from CIP link spec.
    /// </summary>
    public static class IdentityConsts
    {
        /// <summary>
        /// Verdor ID
        /// </summary>
        public static readonly int VendorID = 1;

        public static readonly int Revision = 4;

        public static readonly int ProductName = 7;

        public static readonly int SupportedLanguageList = 12;

        public static readonly int AssignedName = 15;

        public static readonly int AssignedDesc = 16;
    }

    /// <summary>
    /// Every path shares one prefix, followed by the attribute name and its data type.
    /// </summary>
    public static class IdentityObjectFullNames
    {
        public static readonly string VendorID = "000100010100/VendorID/UINT";

        public static readonly string DeviceType = "000100010100/DeviceType/UINT";

        public static readonly string ProductCode = "000100010100/ProductCode/UINT";

        /// <summary>
        /// The 0 and 1 before USINT select the first and second members of the Revision STRUCT,
        /// major and then minor.
        /// </summary>
        public static readonly string MajorRevision = "000100010100/Revision/STRUCT/0USINT";

        public static readonly string MinorRevision = "000100010100/Revision/STRUCT/1USINT";

        /// <summary>
        /// Name and description both use the STRINGI type, unlike the UINT and USINT numeric
        /// entries.
        /// </summary>
        public static readonly string AssignedName = "000100010100/Assigned_Name/STRINGI";

        public static readonly string AssignedDescription = "000100010100/Assigned_Description/STRINGI";
    }
}
