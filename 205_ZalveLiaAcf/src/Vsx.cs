#pragma warning disable 1591

namespace ZalveLia.Acf
{
    using System;
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    
    
    /// <summary>
    /// Helper class that encapsulates all CommandIDs
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("ZalveLia.VSCTCodeGeneratorVS2010.VSCTCodeGenerator", "1.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    public class Vsx
    {

        #region Package Members

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDMX_PROGRAMS_NODE = 4099;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDM_ADD = 4101;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDMX_FUNCTIONS_NODE = 4102;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDMX_FUNCTIONBLOCKS_NODE = 4104;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDMX_FOLDER_NODE = 4112;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDMX_FILE_NODE = 4122;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDMX_PROJECTVIEWS_NODE = 4123;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDMX_BUILD = 4124;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDMX_DATATYPES_NODE = 4125;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDMX_DEPENDENCIES_NODE = 4126;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDMX_VARIABLEGROUPS_NODE = 4128;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDMX_VARIABLEGROUP_NODE = 4129;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDMX_DEPENDENCY_NODE = 4127;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FOLDER_ADD = 8192;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_ADD = 8193;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_ITEM_NODE_ADD = 8450;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_ITEM_NODE_EDIT = 8451;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_PROJECT_ADD = 8453;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_BUILD = 8709;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_PROGRAMS_NODE_OPEN = 8961;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_PROGRAMS_NODE_ADD = 8962;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_PROGRAMS_NODE_EDIT = 8963;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_PROGRAMS_NODE_PROPERTIES = 8964;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_PROGRAM_NODE_ADD = 8966;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FUNCTIONS_NODE_OPEN = 8969;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FUNCTIONS_NODE_ADD = 8976;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FUNCTIONS_NODE_EDIT = 8977;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FUNCTIONS_NODE_PROPERTIES = 8978;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FUNCTION_NODE_OPEN = 8979;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FUNCTION_NODE_ADD = 8980;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FUNCTION_NODE_EDIT = 8981;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FUNCTION_NODE_PROPERTIES = 8982;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FUNCTIONBLOCKS_NODE_OPEN = 8983;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FUNCTIONBLOCKS_NODE_ADD = 8984;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FUNCTIONBLOCKS_NODE_EDIT = 8985;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FUNCTIONBLOCKS_NODE_PROPERTIES = 8992;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FUNCTIONBLOCK_NODE_OPEN = 8993;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FUNCTIONBLOCK_NODE_ADD = 8994;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FUNCTIONBLOCK_NODE_EDIT = 8995;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FUNCTIONBLOCK_NODE_PROPERTIES = 8996;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FOLDER_NODE_OPEN = 8997;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FOLDER_NODE_ADD = 8998;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FOLDER_NODE_EDIT = 8999;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FOLDER_NODE_PROPERTIES = 9000;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FILE_NODE_OPEN = 9001;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FILE_NODE_ADD = 9002;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FILE_NODE_EDIT = 9003;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_FILE_NODE_PROPERTIES = 9004;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_DATATYPES_OPEN = 9005;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_DATATYPES_ADD = 9006;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_DATATYPES_PROPERTIES = 9008;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_PROJECTVIEWS_NODE_ADD = 9009;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDMX_LIBRARY_NODE = 9010;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_LIBRARY_NODE_OPEN = 9011;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_LIBRARY_NODE_ADD = 9012;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_LIBRARY_NODE_EDIT = 9013;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_LIBRARY_NODE_PROPERTIES = 9014;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_VSX_REFRESH = 9015;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_IMPORT_EXPORT = 9216;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDM_IMPORT = 9217;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDM_EXPORT = 9218;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_IMPORT = 9219;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_EXPORT = 9220;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_DEPENDENCIES = 9221;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_DEPENDENCY = 9222;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_VARIABLEGROUPS_NODE_OPEN = 9223;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_VARIABLEGROUPS_NODE_ADD = 9224;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_VARIABLEGROUPS_NODE_EDIT = 9225;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_VARIABLEGROUPS_NODE_PROPERTIES = 9226;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_VARIABLEGROUP_NODE_OPEN = 9227;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_VARIABLEGROUP_NODE_ADD = 9228;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_VARIABLEGROUP_NODE_EDIT = 9229;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_VARIABLEGROUP_NODE_PROPERTIES = 9230;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_PASSWORD = 9472;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDM_VSC = 9474;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_VSC1 = 9475;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int IDG_VSC = 9473;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_ADD_PROGRAM = 20481;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_ADD_FUNCTION = 20482;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_ADD_FUNCTIONBLOCK = 20483;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_ADD_RESOURCE = 20484;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_SAVE_COPYOFSELECTION_AS = 20485;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_ADD_DEPENDENCY = 20486;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_ADD_VARIABLEGROUP = 20487;

        /// <summary>
        /// Bitmap ID.
        /// </summary>
        public const int bmpAboutAcf = 1;

        /// <summary>
        /// Bitmap ID.
        /// </summary>
        public const int pngDownload = 1;

        /// <summary>
        /// Bitmap ID.
        /// </summary>
        public const int pngUpload = 1;

        /// <summary>
        /// Bitmap ID.
        /// </summary>
        public const int pngOnlineChange = 1;

        /// <summary>
        /// Bitmap ID.
        /// </summary>
        public const int pngStartSimulation = 1;

        /// <summary>
        /// Bitmap ID.
        /// </summary>
        public const int pngStopSimulation = 1;

        /// <summary>
        /// Bitmap ID.
        /// </summary>
        public const int pngStartResource = 1;

        /// <summary>
        /// Bitmap ID.
        /// </summary>
        public const int pngStopResource = 1;

        /// <summary>
        /// Bitmap ID.
        /// </summary>
        public const int pngRealTimeMode = 1;

        /// <summary>
        /// Bitmap ID.
        /// </summary>
        public const int pngPause = 1;

        /// <summary>
        /// Bitmap ID.
        /// </summary>
        public const int pngExecuteOneCycle = 1;

        /// <summary>
        /// Bitmap ID.
        /// </summary>
        public const int pngStartSystemEvents = 1;

        /// <summary>
        /// Bitmap ID.
        /// </summary>
        public const int pngStopSystemEvents = 1;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int Toolbar = 4096;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int ToolbarGroup = 4176;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_Download = 24577;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_Upload = 24578;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_Online_Change = 24579;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_Start_Resource = 24582;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_Stop_Resource = 24583;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_Real_Time_Mode = 24584;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_Cycle_To_Cycle_Mode = 24585;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_One_Cycle = 24586;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_Start_System_Events = 24587;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_Stop_System_Events = 24588;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_Cycle_Timing = 24589;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_Cycle_Timing_Get_List = 24590;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_Password = 24591;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_CHECK_IN = 24592;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_VSC_ADD = 24593;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_CHECK_OUT = 24594;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_GET_LATEST_VERSION = 24595;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_REFRESH_STATUS = 24596;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_COMPARE = 24597;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_VIEW_HISTORY = 24598;

        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CMD_TargetPassword = 24599;

        #endregion

        #region Target Execution Members

        public static readonly Guid guidDownload = new Guid("{a3aa619e-ae13-4821-9039-fb80f3a4b490}");
        public static readonly Guid guidUpload = new Guid("{653494cc-a4ec-457f-b76d-48c6d57e3080}");
        public static readonly Guid guidOnlineChange = new Guid("{b4044980-9643-4822-ba6c-c6a57bf19630}");

        public static readonly Guid guidStartSimulation = new Guid("{239852a0-36a2-4515-95fb-258f48028fd3}");
        public static readonly Guid guidStopSimulation = new Guid("{188fbbf6-b480-4e42-820f-d109d2a9ad7d}");

        public static readonly Guid guidStartResource = new Guid("{930e8391-889c-4595-bb06-6e17078887df}");
        public static readonly Guid guidStopResource = new Guid("{d25635c9-00bb-41db-9dea-881a8e84f90a}");

        public static readonly Guid guidRealTimeMode = new Guid("{c0a045cc-675b-4ccd-a011-7dad01abe54b}");
        public static readonly Guid guidPause = new Guid("{f55c5f59-8199-4085-87df-3cc1a8b48773}");
        public static readonly Guid guidExecuteOneCycle = new Guid("{6dde1d22-35d2-44bc-a2c3-7b9f7a6d9676}");
        
        public static readonly Guid guidStartSystemEvents = new Guid("{4fe70170-2ef7-4c29-845b-d4d4e51b0400}");
        public static readonly Guid guidStopSystemEvents = new Guid("{69d44415-c2ef-4fb5-8014-14800e66f060}");

        public static readonly Guid guidTargetExecutionCmdSet = new Guid("{827abd9b-acbc-4d4f-935f-8caf96eb6b9c}");

        #endregion

        #region Package GUIDs

        public static readonly Guid guidVsxPkg = new Guid("{76ee56b9-6bf4-4fe9-b51c-56542fe1d0ee}");
        public static readonly Guid guidVsxCmdSet = new Guid("{b5e53a6b-e2a6-421b-b1a3-42ecb6cfe4d8}");
        public static readonly Guid guidImages = new Guid("{679799a2-864f-45d5-8e12-5483ac13351c}");

        public const string guidVsxPkgString = "76ee56b9-6bf4-4fe9-b51c-56542fe1d0ee";
        public const string guidVsxCmdSetString = "b5e53a6b-e2a6-421b-b1a3-42ecb6cfe4d8";
        public const string guidImagesString = "679799a2-864f-45d5-8e12-5483ac13351c";
        public const string guidDownloadString = "a3aa619e-ae13-4821-9039-fb80f3a4b490";
        public const string guidUploadString = "653494cc-a4ec-457f-b76d-48c6d57e3080";
        public const string guidOnlineChangeString = "b4044980-9643-4822-ba6c-c6a57bf19630";
        public const string guidStartSimulationString = "239852a0-36a2-4515-95fb-258f48028fd3";
        public const string guidStopSimulationString = "188fbbf6-b480-4e42-820f-d109d2a9ad7d";
        public const string guidStartResourceString = "930e8391-889c-4595-bb06-6e17078887df";
        public const string guidStopResourceString = "d25635c9-00bb-41db-9dea-881a8e84f90a";
        public const string guidRealTimeModeString = "c0a045cc-675b-4ccd-a011-7dad01abe54b";
        public const string guidPauseString = "f55c5f59-8199-4085-87df-3cc1a8b48773";
        public const string guidExecuteOneCycleString = "6dde1d22-35d2-44bc-a2c3-7b9f7a6d9676";
        public const string guidStartSystemEventsString = "4fe70170-2ef7-4c29-845b-d4d4e51b0400";
        public const string guidStopSystemEventsString = "69d44415-c2ef-4fb5-8014-14800e66f060";
        public const string guidTargetExecutionCmdSetString = "827abd9b-acbc-4d4f-935f-8caf96eb6b9c";
        #endregion

    }
}
#pragma warning restore 1591
