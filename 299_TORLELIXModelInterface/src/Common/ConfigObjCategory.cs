/*
 * Numeric category codes for configuration objects, running from 0 for unknown to 6 for Ethernet.
 */
namespace TORLELIX.ModelInterface.Common
{
    public static class ConfigObjCategory
    {
        /// <summary>
        /// Equals default(ushort), the value an unassigned ushort holds.
        /// </summary>
        public static readonly ushort CAT_Unknown = 0;

        public static readonly ushort CAT_Object = 1;

        public static readonly ushort CAT_File = 2;

        public static readonly ushort CAT_Safety = 3;

        public static readonly ushort CAT_NonSafety = 4;

        public static readonly ushort CAT_Misc = 5;

        public static readonly ushort CAT_Ethernet = 6;
    }
}
