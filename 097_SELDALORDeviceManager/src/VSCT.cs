/*
 * Holds the package's identifiers: GUID strings as constants, the same GUIDs parsed into
 * System.Guid values, and the numeric command, group and menu IDs. The string constants can appear
 * in attribute arguments, as in the package's Guid attribute. The Guid fields serve code such as
 * InitializeStyles, which registers the project style and the four device-node styles under them.
 */
namespace SELDALOR.DeviceManager
{
    /// <summary>VSCT references the assets defined in the .vsct file that are shared by the editor and DSL.</summary>
    public class VSCT
    {
        /// <summary>
        /// Because this is const, the string is compiled into the package's Guid attribute, so
        /// changing it changes the identity the package registers under.
        /// </summary>
        public const string GuidSeldaLorDeviceManagerPkgString = "CB5AECF7-BB07-4d46-8097-08A76F69CD31";
        public const string GuidImagesString = "BE92A7AB-8952-4c9c-86EC-3F7C421AEAAE";
        public const string GuidIdfProjectStyleString = "B1802F81-70C7-4c72-AF62-22748366ED9B";
        public const string GuidRADeviceMenuCmdSetString = "75D061AA-C605-428a-9FC4-8B3D29C6D9F3";
        public const string GuidRAProjectMenuCmdSetString = "F8F0C94A-F830-4988-BF86-3EF4FDD26031";
        public const string GuidRADeviceNodeString = "75D061AA-C605-428a-9FC4-8B3D29C6D9F3";
        public const string GuidRADeviceNodeStringCreating = "26E02535-6810-4d9a-8D94-600582DF991D";
        public const string GuidRADeviceNodeStringOnline = "BFF59CA7-F170-4dd8-A048-8E5A1837778F";
        public const string GuidRADeviceNodeStringFaulted = "8146AEED-6002-4223-A9B6-2341ED385391";
        public const string GuidRAProjectNodeString = "C0DB683C-FF91-4a0d-91E3-DFA6F860E2A4";

        /// <summary>
        /// GUIDs as System.Guid for all constants defined above
        /// </summary>
        public static readonly System.Guid GuidSeldaLorDeviceManagerPkg = new System.Guid(GuidSeldaLorDeviceManagerPkgString);
        /// <summary>
        /// Each Guid is parsed once, when VSCT is first used; a malformed string above would make
        /// that type initialization throw and fail every later access to VSCT.
        /// </summary>
        public static readonly System.Guid GuidImages = new System.Guid(GuidImagesString);
        public static readonly System.Guid GuidIdfProjectStyle = new System.Guid(GuidIdfProjectStyleString);
        public static readonly System.Guid GuidRADeviceMenuCmdSet = new System.Guid(GuidRADeviceMenuCmdSetString);
        public static readonly System.Guid GuidRAProjectMenuCmdSet = new System.Guid(GuidRAProjectMenuCmdSetString);
        public static readonly System.Guid GuidRADeviceNode = new System.Guid(GuidRADeviceNodeString);
        /// <summary>
        /// The Creating, Online and Faulted GUIDs each key a separate style in InitializeStyles,
        /// each with its own name and bitmap, alongside the plain device-node style.
        /// </summary>
        public static readonly System.Guid GuidRADeviceNodeCreating = new System.Guid(GuidRADeviceNodeStringCreating);
        public static readonly System.Guid GuidRADeviceNodeOnline = new System.Guid(GuidRADeviceNodeStringOnline);
        public static readonly System.Guid GuidRADeviceNodeFaulted = new System.Guid(GuidRADeviceNodeStringFaulted);
        public static readonly System.Guid GuidRAProjectNode = new System.Guid(GuidRAProjectNodeString);

        #region Command ID's (from vsct file)

        /// <summary>
        /// These IDs are static readonly rather than const, so they cannot serve as switch case
        /// labels or attribute arguments; they are read at run time from the type's fields.
        /// </summary>
        public static readonly int CmdCatalog = 0x4006;
        public static readonly int CmdImport = 0x4007;

        /// <summary>
        /// Unlike the other numeric IDs, this one is const, so its value is copied into any code
        /// that uses it at compile time, and callers must be rebuilt to see a change.
        /// </summary>
        public const int BmpRADeviceItemImage = 1;

        public static readonly int IdgRaDeviceNodeProperties = 8300;
        public static readonly int IdgRaDeviceNodeEdit = 8301;
        public static readonly int IdgRaDeviceNoceAdd = 8302;
        public static readonly int IdgRaDeviceNodeOpen = 8303;
        public static readonly int IdgRaAddDeviceToProject = 8304;

        public static readonly int CmdOpenDeviceWindow = 0x400B;
        public static readonly int CmdAddDeviceToProject = 0x400C;

        public static readonly int IdmxRaDeviceNode = 4200;

        public static readonly int IdmxRaProjectNode = 4201;
        #endregion
    }
}
