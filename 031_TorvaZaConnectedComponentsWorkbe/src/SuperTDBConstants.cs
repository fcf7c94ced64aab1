/*
 * Central identifiers for device-detail metadata: text labels, a template cache path, two memory
 * block limits, and three families of Guid values that name property-page objects, property-page
 * subcategories and actions. Everything is static, so the values are shared across the process and
 * need no setup call. A Guid cannot be a C# constant, so each one is a static readonly field built
 * when the class is first used. The strings and numbers are const, so every assembly that uses
 * them gets its own copy when it is compiled. Most Guids in a family share their last groups and
 * differ only in the first, so a new entry needs a first group that no other entry uses.
 */
using System;

#region

using TorvaZa.ConnectedComponentsWorkbench.Utilities;

#endregion

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    /// <summary>
    /// Device data load page type of constants class
    /// (change the comment type when you add a GUID (last group) to define a new module 26 property page type.
    /// </summary>

    public static class SuperTDBConstants
    {    
        /// <summary>
        /// Constants to hold the value used in order to Identify Retentive memory subcategory
        /// element. This should be get change based on the PPICD constant
        /// value in order to have consistency.
        /// </summary>
        public const uint Micro820MaxRetentiveMemoryBlockBeforeR11 = 400;

        #region Persistent memory

        /// <summary>
        /// Constants to hold the value used in order to Identify Persistent memory subcategory
        /// element. This should be get change based on the PPICD constant
        /// value in order to have consistency.
        /// </summary>
        public const uint Micro810MaxRetentiveMemoryBlock = 400;

        #endregion Persistent memory

        
        #region local file path in the cache folder

        /// <summary>
        /// The path is relative and written with escaped Windows backslashes, so it only points
        /// somewhere once it is joined to a base folder.
        /// </summary>
        public const string ProjectTemplatesCachePath = "Templates\\ProjectTemplatesCache\\TorvaZa";

        #endregion

        #region global constant definitions

        /// <summary>
        /// These are display or lookup labels, and most have a GUID_ field with a similar name
        /// further down. Nothing in this class ties a label to its Guid, so renaming or changing
        /// one leaves the other as it was. As const values they are copied into calling assemblies,
        /// which must be rebuilt to see an edit.
        /// </summary>
        public const string String_SerialPort = "Serial Port";
        public const string String_DF1 = "DF1";
        public const string String_Modbus = "Modbud";
        public const string String_IOConfig = "I/O Config";
        public const string String_IOAutoConfig = "I/O Auto Config";
        public const string String_StatusFile = "Status File";
        public const string String_File = "File";
        public const string String_TrimPot = "TrimPot";
        public const string String_CIPObject = "CIP Object";
        public const string String_ASCII = "ASCII";
        public const string String_USB = "USB";
        public const string String_Composite = "Composite Serial";
        public const string String_RTCFile = "RTC File";
        public const string String_MemoryModule = "Memory Module";
        public const string String_UPConfig = "UP Config";
        public const string String_UPAutoConfig = "UP AutoConfig";
        public const string String_TechSupportFaultLog = "Technical Support Fault Log";
        public const string String_PHI = "PHI";
        public const string String_Port = "Port";
        public const string String_DeviceInfo = "Device Info";
        public const string String_EDS = "EDS";
        public const string String_WCT = "WCT";
        public const string String_EMPTY_UP = "Empty";
        public const string String_ExpasnionIOAutoConfig = "Expansion I/O Auto Config";
        /// <summary>
        /// The second label is the first one followed by " Class", so a prefix or substring match
        /// on the first label would also match the second.
        /// </summary>
        public const string String_IXLConfig = "IXL Configuration";
        public const string String_IXLConfigClass = "IXL Configuration Class";
        public const string String_RemoteLCD = "Remote LCD";

		/// <summary>
		/// These labels share their names with GUID_First and GUID_Last below, but they are plain
		/// text and hold none of the Guid values.
		/// </summary>
		public const string String_First = "FirstGUID";
		public const string String_Last = "LastGUID";

        //group guid's defined below

		public static readonly string CIPNetworkName = "CIPNetwork";

        /// <summary>
        /// GUID_First holds the same value as GUID_SerialPort, the first page entry, so an equality
        /// test against either one matches the same object.
        /// </summary>
        public static readonly Guid GUID_First = new System.Guid("b1b85c5a-370d-11df-bda3-005056c00008");
        /// <summary>
        /// Guid.CompareTo orders by the first group before the others, so under it every b1b85c…
        /// Guid in this class sorts from GUID_First (inclusive) up to GUID_Last.
        /// </summary>
        public static readonly Guid GUID_Last = new System.Guid("b1b86041-370d-11df-bda3-005056c00008");

		#region "Begin - Property page object GUID listing"
		

		/// <summary>
		/// From here to GUID_IXLConfigClass the first group rises by one per line, from b1b85c5a to
		/// b1b85c7e, while the trailing groups stay the same. The one exception is
		/// GUID_TechSupportFaultLogEnhanced.
		/// </summary>
		public static readonly Guid GUID_SerialPort = new System.Guid("b1b85c5a-370d-11df-bda3-005056c00008");
		
		public static readonly Guid GUID_DF1 = new System.Guid("b1b85c5b-370d-11df-bda3-005056c00008");
		
        public static readonly Guid GUID_Modbus = new System.Guid("b1b85c5c-370d-11df-bda3-005056c00008");
		

		public static readonly Guid GUID_IOConfig = new System.Guid("b1b85c5d-370d-11df-bda3-005056c00008");
		
		public static readonly Guid GUID_IOAutoConfig = new System.Guid("b1b85c5e-370d-11df-bda3-005056c00008");
		
		public static readonly Guid GUID_StatusFile = new System.Guid("b1b85c5f-370d-11df-bda3-005056c00008");
		
		public static readonly Guid GUID_File = new System.Guid("b1b85c60-370d-11df-bda3-005056c00008");
		public static readonly Guid GUID_TrimPot = new System.Guid("b1b85c61-370d-11df-bda3-005056c00008");
		
		public static readonly Guid GUID_CIPObject = new System.Guid("b1b85c62-370d-11df-bda3-005056c00008");
		
		public static readonly Guid GUID_ASCII = new System.Guid("b1b85c63-370d-11df-bda3-005056c00008");
		
        public static readonly Guid GUID_USB = new System.Guid("b1b85c64-370d-11df-bda3-005056c00008");
        public static readonly Guid GUID_CompositeSerial = new System.Guid("b1b85c65-370d-11df-bda3-005056c00008");
        public static readonly Guid GUID_Port = new System.Guid("b1b85c66-370d-11df-bda3-005056c00008");

        
        public static readonly Guid GUID_RTCFile = new System.Guid("b1b85c67-370d-11df-bda3-005056c00008");
		public static readonly Guid GUID_MemoryModule = new System.Guid("b1b85c68-370d-11df-bda3-005056c00008");
		
		public static readonly Guid GUID_UPConfig = new System.Guid("b1b85c69-370d-11df-bda3-005056c00008");		
		public static readonly Guid GUID_UPAutoConfig = new System.Guid("b1b85c6a-370d-11df-bda3-005056c00008");
		
		public static readonly Guid GUID_TechSupportFaultLog = new System.Guid("b1b85c6b-370d-11df-bda3-005056c00008");
        /// <summary>
        /// This matches GUID_TechSupportFaultLog in every group except the final digit (9 instead
        /// of 8), so it is a separate Guid and equals no other value in the class.
        /// </summary>
        public static readonly Guid GUID_TechSupportFaultLogEnhanced = new Guid("b1b85c6b-370d-11df-bda3-005056c00009");
		
		public static readonly Guid GUID_PHI = new System.Guid("b1b85c6c-370d-11df-bda3-005056c00008");
		public static readonly Guid GUID_DeviceInfo = new System.Guid("b1b85c6d-370d-11df-bda3-005056c00008");
		
		public static readonly Guid GUID_EDS = new System.Guid("b1b85c6e-370d-11df-bda3-005056c00008");
		public static readonly Guid GUID_WallClockTime = new System.Guid("b1b85c6f-370d-11df-bda3-005056c00008");
		public static readonly Guid GUID_CIPClass = new System.Guid("b1b85c70-370d-11df-bda3-005056c00008");
		
		public static readonly Guid GUID_EmptyUP = new System.Guid("b1b85c71-370d-11df-bda3-005056c00008");
		
		/// <summary>
		/// This is a separate value from GUID_Modbus (b1b85c5c), so code that checks for one Modbus
		/// page does not match the other.
		/// </summary>
		public static readonly Guid GUID_MODBUSMAP = new System.Guid("b1b85c72-370d-11df-bda3-005056c00008");
		public static readonly Guid GUID_Identify = new System.Guid("b1b85c73-370d-11df-bda3-005056c00008");
		
		public static readonly Guid GUID_LCDOBJ = new System.Guid("b1b85c74-370d-11df-bda3-005056c00008");
		
		public static readonly Guid GUID_TCPIP = new System.Guid("b1b85c75-370d-11df-bda3-005056c00008");
		public static readonly Guid GUID_EthernetLink= new System.Guid("b1b85c76-370d-11df-bda3-005056c00008");
		public static readonly Guid GUID_CIPMotionStatus = new System.Guid("b1b85c77-370d-11df-bda3-005056c00008");		
		public static readonly Guid GUID_CIPMotionEngineDiag = new System.Guid("b1b85c78-370d-11df-bda3-005056c00008");
		public static readonly Guid GUID_CIPMotion = new System.Guid("b1b85c79-370d-11df-bda3-005056c00008");
				
		public static readonly Guid GUID_ExpansionIOAutoConfig = new System.Guid("b1b85c7a-370d-11df-bda3-005056c00008");
		public static readonly Guid GUID_ExpansionIOConfig =new System.Guid("b1b85c7b-370d-11df-bda3-005056c00008");
		public static readonly Guid GUID_ExpansionIOInputData = new System.Guid("b1b85c7c-370d-11df-bda3-005056c00008");
		public static readonly Guid GUID_IXLConfig = new System.Guid("b1b85c7d-370d-11df-bda3-005056c00008");
		public static readonly Guid GUID_IXLConfigClass = new System.Guid("b1b85c7e-370d-11df-bda3-005056c00008");

		/// <summary>
		/// The sequence continues at b1b85c80. Values b1b85c84, 85 and 87 of this family are used
		/// by the CAT_MajorFault, CAT_Startup and CAT_NetworkDiagnostic subcategories further down,
		/// so a new page Guid must avoid those first groups too.
		/// </summary>
		public static readonly Guid GUID_RemoteLCDConfig = new System.Guid("b1b85c80-370d-11df-bda3-005056c00008");
		public static readonly Guid GUID_RemoteLCDBootConfig = new System.Guid("b1b85c81-370d-11df-bda3-005056c00008");
		public static readonly Guid GUID_DatalogConfig = new System.Guid("b1b85c82-370d-11df-bda3-005056c00008");	
		public static readonly Guid GUID_RecipeConfig = new System.Guid("b1b85c83-370d-11df-bda3-005056c00008");

		/// <summary>
		/// The page entries with first groups b1b85c88 to b1b85c8c are spread over the rest of this
		/// block, mixed with Guids from other families.
		/// </summary>
		public static readonly Guid GUID_DataProtectionConfig = new Guid("b1b85c88-370d-11df-bda3-005056c00008");

        /// <summary>
        /// These mixed-case entries come from outside the b1b85c family. Guid parsing ignores case,
        /// so uppercase and lowercase hex give the same value.
        /// </summary>
        public static readonly Guid GUID_MiscellaneousConfig = new Guid("D8F806C4-3429-48A9-B9DC-AD71FEE56D8A");
        public static readonly Guid GUID_MiscellaneousConfig2 = new Guid("6FF0978F-803D-4EAF-853A-FFFFDD17FF56");
        
        public static readonly Guid GUID_FileManagerObject = new Guid("6C9A3860-91D2-4BB0-A3A2-552FF1B753A8");
        /// <summary>
        /// This line takes b1b85c89 and the next lines take 8a, 8b and 8c, which makes b1b85c8c the
        /// highest first group used in this family.
        /// </summary>
        public static readonly Guid GUID_CIPFBMotion = new System.Guid("b1b85c89-370d-11df-bda3-005056c00008");
        public static readonly Guid GUID_MotionHSCApplicationCIP = new Guid("b1b85c8a-370d-11df-bda3-005056c00008");

        public static readonly Guid GUID_CIPFBMotionStatus = new System.Guid("b1b85c8b-370d-11df-bda3-005056c00008");
        public static readonly Guid GUID_HSCInstructionCIP = new Guid("071E108B-F368-4029-B169-B7BA36428A59");
        public static readonly Guid GUID_CIPSocketCounterFile = new Guid("b1b85c8c-370d-11df-bda3-005056c00008");
               
		#endregion "End - Property page object GUID listing"

		#region "Begin - Subcategories Property page object GUID listing"
		
		/// <summary>
		/// Subcategory Guids share the trailing groups 6e74-11df-ace8-005056c00008 but are not
		/// listed in numeric order: CAT_Controller (c7d859ac) comes before CAT_General (c7d859a0).
		/// </summary>
		public static readonly Guid CAT_Controller = new System.Guid("c7d859ac-6e74-11df-ace8-005056c00008"); 
        public static readonly Guid CAT_General = new System.Guid("c7d859a0-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_Memory = new System.Guid("c7d859a1-6e74-11df-ace8-005056c00008");

		public static readonly Guid CAT_Comms = new System.Guid("c7d859a2-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_Serial = new System.Guid("c7d859a3-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_USB = new System.Guid("c7d859a4-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_EmbeddedIO = new System.Guid("c7d859a5-6e74-11df-ace8-005056c00008");
		


		public static readonly Guid CAT_UP = new System.Guid("c7d859a6-6e74-11df-ace8-005056c00008");
		/// <summary>
		/// CAT_UPInstance (c7d859ab) sits between CAT_UP (a6) and CAT_DateTime (a7). To find a free
		/// first group you must scan the whole listing, not just the last line.
		/// </summary>
		public static readonly Guid CAT_UPInstance = new System.Guid("c7d859ab-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_DateTime = new System.Guid("c7d859a7-6e74-11df-ace8-005056c00008");




		public static readonly Guid CAT_Interrupts = new System.Guid("c7d859a8-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_Protections = new System.Guid("c7d859a9-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_StartupFaults = new System.Guid("c7d859aa-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_AddressMapping = new System.Guid("c7d859ad-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_RTC = new System.Guid("c7d859ae-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_Ethernet = new System.Guid("c7d859af-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_InternetProt = new System.Guid("c7d859b0-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_EthernetPort = new System.Guid("c7d859b1-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_EthernetDiag = new System.Guid("c7d859b2-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_Motion = new System.Guid("c7d859b3-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_Axis = new System.Guid("c7d859b4-6e74-11df-ace8-005056c00008");
        public static readonly Guid CAT_MotionAxisGeneral = new System.Guid("c7d859b5-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_MotionAxisMotorLoad = new System.Guid("c7d859b6-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_MotionAxisLimits = new System.Guid("c7d859b7-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_MotionAxisDynamics = new System.Guid("c7d859b8-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_MotionAxisHoming = new System.Guid("c7d859b9-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_ExpansionIO = new System.Guid("c7d859ba-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_ExpansionIOInstance = new System.Guid("c7d859bb-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_MotionAxisStatus = new Guid("c7d859bc-6e74-11df-ace8-005056c00008");
        /// <summary>
        /// Values c7d859bd to c7d859c2 go to the remote LCD, SD card, datalog, recipe, LCD module
        /// and UP general subcategories in that order.
        /// </summary>
        public static readonly Guid CAT_RemoteLCD = new System.Guid("c7d859bd-6e74-11df-ace8-005056c00008");
        public static readonly Guid CAT_SDCard = new System.Guid("c7d859be-6e74-11df-ace8-005056c00008");
        public static readonly Guid CAT_Datalog = new System.Guid("c7d859bf-6e74-11df-ace8-005056c00008");
        public static readonly Guid CAT_Recipe = new System.Guid("c7d859c0-6e74-11df-ace8-005056c00008");
        public static readonly Guid CAT_LCDModule = new System.Guid("c7d859c1-6e74-11df-ace8-005056c00008");
		public static readonly Guid CAT_UPGeneral = new System.Guid("c7d859c2-6e74-11df-ace8-005056c00008");
		

		/// <summary>
		/// These three subcategories use first groups b1b85c84, 85 and 87 from the page-object
		/// family, not the c7d859 family that the other subcategories use.
		/// </summary>
		public static readonly Guid CAT_MajorFault = new System.Guid("b1b85c84-370d-11df-bda3-005056c00008");
		public static readonly Guid CAT_Startup = new System.Guid("b1b85c85-370d-11df-bda3-005056c00008");
		public static readonly Guid CAT_NetworkDiagnostic = new System.Guid("b1b85c87-370d-11df-bda3-005056c00008");

        /// <summary>
        /// CAT_FBAxis takes c7d859c6, while the two lines after it take c3 and c4, continuing on
        /// from CAT_UPGeneral at c2.
        /// </summary>
        public static readonly Guid CAT_FBAxis = new System.Guid("c7d859c6-6e74-11df-ace8-005056c00008");
        public static readonly Guid CAT_FBMotionAxisGeneral = new Guid("c7d859c3-6e74-11df-ace8-005056c00008");
        public static readonly Guid CAT_FBMotionAxisMotorLoad = new Guid("c7d859c4-6e74-11df-ace8-005056c00008");
        /// <summary>
        /// This shares the first group c7d859c0 with CAT_Recipe but has 6ec5 as its second group
        /// instead of 6e74, so the two are separate values.
        /// </summary>
        public static readonly Guid CAT_FBMotionAxisLimits = new Guid("c7d859c0-6ec5-11df-ace8-005056c00008");
        public static readonly Guid CAT_HscInstructionCounters = new Guid("F141EC7D-0E02-46B9-96A4-3D4EB23A84AF");

        
		#endregion "End - Subcategories Property page object GUID listing"

        #region "Begin - Action GUID listing"
        /// <summary>
        /// Action Guids share the trailing groups 3bd2-11df-bdb4-005056c00008 and appear in no
        /// numeric order. The first groups in use are ea382c08 to 0e, 10, 12 to 17, 19 and 1a.
        /// </summary>
        public static readonly Guid GUID_BulkUpload = new System.Guid("ea382c19-3bd2-11df-bdb4-005056c00008");
		public static readonly Guid GUID_BulkDownload = new System.Guid("ea382c1a-3bd2-11df-bdb4-005056c00008");
		public static readonly Guid GUID_Upload = new System.Guid("ea382c0b-3bd2-11df-bdb4-005056c00008");
		public static readonly Guid GUID_Download = new System.Guid("ea382c0c-3bd2-11df-bdb4-005056c00008");
		public static readonly Guid GUID_Get = new System.Guid("ea382c08-3bd2-11df-bdb4-005056c00008");
		public static readonly Guid GUID_Set = new System.Guid("ea382c09-3bd2-11df-bdb4-005056c00008");
		public static readonly Guid GUID_Apply = new System.Guid("ea382c0a-3bd2-11df-bdb4-005056c00008");
		public static readonly Guid GUID_AddTrimPot = new System.Guid("ea382c12-3bd2-11df-bdb4-005056c00008");
		/// <summary>
		/// Restore, backup, partial restore and the two fault-log actions take the first groups 10
		/// and 14 to 17.
		/// </summary>
		public static readonly Guid GUID_Restore = new System.Guid("ea382c10-3bd2-11df-bdb4-005056c00008");
		public static readonly Guid GUID_Backup = new System.Guid("ea382c14-3bd2-11df-bdb4-005056c00008");
		public static readonly Guid GUID_Partial_restore = new System.Guid("ea382c15-3bd2-11df-bdb4-005056c00008");
		public static readonly Guid GUID_FaultLog_Restore = new System.Guid("ea382c16-3bd2-11df-bdb4-005056c00008");
		public static readonly Guid GUID_FaultLog_Backup = new System.Guid("ea382c17-3bd2-11df-bdb4-005056c00008");
		public static readonly Guid GUID_GetClass = new System.Guid("ea382c13-3bd2-11df-bdb4-005056c00008");
        public static readonly Guid GUID_GetAndClear = new Guid("ea382c0e-3bd2-11df-bdb4-005056c00008");
        public static readonly Guid GUID_Reset = new Guid("ea382c0d-3bd2-11df-bdb4-005056c00008");
        #endregion  "End - Action GUID listing"
				        
    }
    #endregion
}
