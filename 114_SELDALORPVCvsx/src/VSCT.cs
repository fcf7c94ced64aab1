using System;

namespace SELDALOR.PVC.vsx
{
    /// <summary>
    /// Guids and ids that must match the command table and package registration; changing one here
    /// without changing it there breaks menus and node lookups.
    /// </summary>
    public class VSCT
    {
        /* To avoid conflicts it is strongly suggested that the guids 
            * that appear in this file are identical to any guids that appear
            * in a .vsz file associated with this project.
            */

        // The guid of this package registered in the manifest.
        // This guid should change when a new package is cloned.
        public const string GuidPvcVsxPkgString = "13739A08-C840-4870-9012-8EE697C5F0E3";
        /// <summary>
        /// Each readonly Guid is parsed once, when the class is first used, from the string
        /// constant above it; a malformed string would throw a TypeInitializationException at that
        /// point.
        /// </summary>
        public static readonly Guid GuidPvcVsxPkg = new Guid(GuidPvcVsxPkgString);

        // Command Set Guid, used by project and project item nodes
        public const string GuidPvcVsxCmdSetString = "D9EC9E4D-9131-474e-BFFE-26F603655FC5";
        /// <summary>
        /// Command set holding the context menus of the project and item nodes, as returned by the
        /// node types' ContextMenuGuid.
        /// </summary>
        public static readonly Guid GuidPvcVsxCmdSet = new Guid(GuidPvcVsxCmdSetString);

        // PVC Project Style
        public const string GuidPvcProjectStyleString = "5A6A272C-22F1-46f8-B6D1-8D755A855F1C";
        public static readonly Guid GuidPvcProjectStyle = new Guid(GuidPvcProjectStyleString);

        // The guid of the PVC Project node type
        public const string GuidPvcNodeString = "F541B815-6384-4706-9EF0-9FF1E73DE2B4";
        /// <summary>
        /// Parent node type that alarm nodes may be attached to.
        /// </summary>
        public static readonly Guid GuidPvcNode = new Guid(GuidPvcNodeString);

        // The guids of the PVC Project node types
        public const string GuidPvcNodeString_T6 = "EDB5F32E-02FB-43C2-AA94-033224E260EE";
        /// <summary>
        /// These string constants exist so they can be used in attributes, where a Guid value is
        /// not allowed.
        /// </summary>
        public const string GuidPvcNodeString_T4T = "9D2C6043-BA29-495D-B0B5-095CB1835E33";
        public const string GuidPvcNodeString_T3M = "BC4D96E6-50FC-4079-B5BD-F185EC3E26BB";
        public const string GuidPvcNodeString_K3M = "48B49F93-3D78-4EE5-966A-81A7C4243BBB";
        public const string GuidPvcNodeString_K2M = "4773A564-1963-4067-B4D6-2075DCF5A800";
        public const string GuidPvcNodeString_F2M = "79374495-0E2A-4472-84F6-119E101BE811";

        public static readonly Guid GuidPvcNode_T6 = new Guid(GuidPvcNodeString_T6);
        public static readonly Guid GuidPvcNode_T4T = new Guid(GuidPvcNodeString_T4T);
        public static readonly Guid GuidPvcNode_T3M = new Guid(GuidPvcNodeString_T3M);
        public static readonly Guid GuidPvcNode_K3M = new Guid(GuidPvcNodeString_K3M);
        public static readonly Guid GuidPvcNode_K2M = new Guid(GuidPvcNodeString_K2M);
        public static readonly Guid GuidPvcNode_F2M = new Guid(GuidPvcNodeString_F2M);

        // The guids of the Unsupported Project node types
        public const string GuidPvcNodeUnsupportedString = "E0540F62-87F5-495E-AC71-F280312917C4";
        /// <summary>
        /// One guid shared by every unsupported panel type.
        /// </summary>
        public static readonly Guid GuidPvcNodeUnsupported = new Guid(GuidPvcNodeUnsupportedString);

        // The guids of the PVC Retro Project node types
        public const string GuidPvcRNodeString_T10T = "C6B6B94B-80CE-4C99-B49B-8B8F986C5011";
        public const string GuidPvcRNodeString_T7T = "CDBE6E5A-AE45-4F4C-B509-77F8302C73BB";
        public const string GuidPvcRNodeString_T4T = "A3BAEDCC-7B20-48A3-AF93-B49A61DB2622";
        public static readonly Guid GuidPvcRNode_T10T = new Guid(GuidPvcRNodeString_T10T);
        public static readonly Guid GuidPvcRNode_T7T = new Guid(GuidPvcRNodeString_T7T);
        public static readonly Guid GuidPvcRNode_T4T = new Guid(GuidPvcRNodeString_T4T);

        // Guids of the other PVC project nodes
        public const string GuidPvcStartupScreenNodeString = "C400856A-A36B-4A22-9B2D-5292876DFAFA";
        public static readonly Guid GuidPvcStartupScreenNode = new Guid(GuidPvcStartupScreenNodeString);

        // The guid of the Tag node type
        public const string GuidPvcTagNodeString = "1490EE48-ABA8-451a-85B6-DDB56F411662";
        public static readonly Guid GuidPvcTagNode = new Guid(GuidPvcTagNodeString);

        // The guid of the Recipe node type
        public const string GuidPvcRecipeNodeString = "FA999F23-5DB7-43e0-94A9-67E07617BA3A";
        public static readonly Guid GuidPvcRecipeNode = new Guid(GuidPvcRecipeNodeString);

        // The guid of the Screens node type
        public const string GuidPvcScreensNodeString = "F4C33948-1DA1-421e-B378-15941D6242BB";
        public static readonly Guid GuidPvcScreensNode = new Guid(GuidPvcScreensNodeString);

        // The guid of the Screen node type
        public const string GuidPvcScreenNodeString = "AEDDFB2C-1340-4045-8D31-DF0AD9889595";
        public static readonly Guid GuidPvcScreenNode = new Guid(GuidPvcScreenNodeString);

        // The guid of the Alarm node type
        public const string GuidPvcAlarmNodeString = "06ECCDE1-A15E-4664-AD4B-02DBDB0E8399";
        /// <summary>
        /// Also used as the Guid attribute of PvcAlarmNodeType and as its factory key, so all three
        /// must stay equal.
        /// </summary>
        public static readonly Guid GuidPvcAlarmNode = new Guid(GuidPvcAlarmNodeString);

        // Command set Guids
        public const string GuidPvcProjectMenuCmdSetString = "75ADE5DC-A27C-4d5b-829A-AEDF7E6E3EAF";
        public const string GuidPvcScreensVsxCmdSetString = "460903CB-B9CE-4c41-B0D4-3C346F8D7BB3";
        public const string GuidPvcScreenVsxCmdSetString = "DDC181A1-FF62-4381-BEDE-67B75D9D10AA";
        /// <summary>
        /// Command set of the shell's file import and export commands, defined outside this
        /// package.
        /// </summary>
        public const string GuidCCW_Shell_FileImportExportCmdSet = "ABDD2A2C-494E-4535-BAD8-A2513688545B";

        public static readonly Guid GuidPvcProjectMenuCmdSet = new Guid(GuidPvcProjectMenuCmdSetString);
        public static readonly Guid GuidPvcScreensVsxCmdSet = new Guid(GuidPvcScreensVsxCmdSetString);
        public static readonly Guid GuidPvcScreenVsxCmdSet = new Guid(GuidPvcScreenVsxCmdSetString);
        public static readonly Guid GuidCCWShellFileImportExportCmdSet = new Guid(GuidCCW_Shell_FileImportExportCmdSet);

        // Context Menu Ids
        public static readonly int IDMX_PanelViewComponent_Node = 0x1068; // for node
        /// <summary>
        /// These menu ids are numbered in sequence with the node menu id just above; 0x1069 is used
        /// by IdmxPvcProjectNode below.
        /// </summary>
        public static readonly int IDMX_PanelViewComponent_TagNode = 0x106a; // for Tag node
        public static readonly int IDMX_PanelViewComponent_RecipeNode = 0x106b; // for Recipe node
        public static readonly int IDMX_PanelViewComponent_ScreensNode = 0x106c; // for Screens node
        public static readonly int IDMX_PanelViewComponent_ScreenNode = 0x106d;// for Screen node
        /// <summary>
        /// Returned as the alarm node's context menu id, within GuidPvcVsxCmdSet.
        /// </summary>
        public static readonly int IDMX_PanelViewComponent_AlarmNode = 0x106e;// for Alarm node
        /// <summary>
        /// Sits between the node and Tag node menu ids.
        /// </summary>
        public static readonly int IdmxPvcProjectNode = 0x1069; // PVC Project node

        // Commands constants
        public static readonly int CMD_ValidateApplicationCommand = 0x4010; 
        /// <summary>
        /// The command ids are not in numeric order; 0x400C to 0x4016 are all taken, so a new
        /// command needs an id outside that range.
        /// </summary>
        public static readonly int CMD_ExportApplicationCommand = 0x400F; 
        public static readonly int CMD_GenerateReportCommand = 0x4012; 
        public static readonly int CMD_DownloadApplicationCommand = 0x4013; 
        public static readonly int CMD_UpdateFirmwareCommand = 0x4014;
        public static readonly int CMD_ChangeCatalogCommand = 0x4015;
        public static readonly int CMD_UploadApplicationCommand = 0x4016;

        public static readonly int CMD_AddScreenCommand = 0x400C;
        public static readonly int CMD_DeleteScreenCommand = 0x400D;
        public static readonly int CMD_SetStartupScreenCommand = 0x400E;

        /// <summary>
        /// 0x4011 fills the gap between the export and validate ids.
        /// </summary>
        public static readonly int CMD_ImportApplicationCommand = 0x4011;        
    }
}
