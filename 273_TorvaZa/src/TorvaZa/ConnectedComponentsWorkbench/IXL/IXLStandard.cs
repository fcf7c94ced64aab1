using System;
using System.Runtime.InteropServices;

namespace TorvaZa.ConnectedComponentsWorkbench.IXL
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IXLStandard
    {
        /// <summary>
        /// The message type code sits at this index in every packet built by IXLPacketBuilder.
        /// </summary>
        public const int IXL_COMMAND_INDEX = 2;
        
        public const byte  INL_ISXL_STARTDIALOG_QUE		 = (byte)7;		// Initiates Communicaiton Dialog with the target object
        /// <summary>
        /// Each answer code is its request code plus 128 (7 gives 135); the error answer is the
        /// request plus 192 (7 gives 199).
        /// </summary>
        public const byte  NORMAL_STARTDIALOG_ANS			 = (byte)135;	// Communication Dialog has been successfully initiated
        public const byte  STARTDIALOG_ERROR_ANS			 = (byte)199;	// Communication Dialog has been <i>not</i> initiated
	
        //Stops Communication Dialog with the target object
        public const byte  INL_ISXL_STOPDIALOG_QUE			 = (byte)8;		// Stops Communicaiton Dialog with the target object
        public const byte  NORMAL_STOPDIALOG_ANS		     = (byte)136;	// Communication Dialog has been successfully Stoped
        public const byte  STOPDIALOG_ERROR_ANS			 = (byte)200;	// Communication Dialog has been <i>not</i> Stoped.
	
        //Asks to read the target
        public const byte INL_ISXL_READ_QUE 				= (byte)1;    // Messages that Reads from the Target Object.
        public const byte NORMAL_READ_ANS   				= (byte)129;  // Received Values properly (Data Accessed Properly)
        public const byte GENERIC_MSG_PROCREAD_ANS			= (byte)193;  // Generic Error: Failed while reading
	
        //Asks to write to the target
        public const byte	INL_ISXL_WRITE_QUE				= (byte)2;    // Messages that Writes to the Target Object
        public const byte	NORMAL_WRITE_ANS				= (byte)130;   //Updated values are properly (Data Accessed Properly)
        public const byte	GENERIC_MSG_PROCWRITE_ANS		= (byte)194;   //Generic Error: Failed while writing
	
        //SEND MESSAGE to the Target Object (May be Write or Read..Depends on the Target Object)
        public const byte	INL_ISXS_MSG_PROC_QUE			= (byte)6;    //Product Error: Request was sent when wrong product was active
        public const byte	NORMAL_MSG_PROC_ANS				= (byte)134;   //Values are properly updated in the Target Object (Data Accessed Properly)
        public const byte	ERROR_MSG_PROC_ANS				= (byte)198;   //Generic Error: Failed while accessing


        // Sub commands for SendCommandToTarget
        public const byte ISA_RQ_CONFPASSWD_CHECK = 121;
        public const byte ISA_RQ_CONFPASSWD_CHANGE = 122;

        public enum eIXL_COMMAND_STATUS
        {
            /// <summary>
            /// 0x81 equals NORMAL_READ_ANS, the answer to a read request.
            /// </summary>
            SUCCESS = 0x81,
        }

        public const ushort IXL_CLASS_CODE_ = 0x0350;
        public const byte IXL_INSTANCE_CODE_ = 0x01;
        public const byte IXL_SERVICE_EXECUTE_ = 0x4B;

        public const ushort IXL_SYSVA_RESMODE = 0x0124;
        public const ushort IXL_SYSVA_REMOTE = 0x180;
        public const int IXL_SYSVAR_INDEX = 19;
        /// <summary>
        /// IXL_CMG masks the low twelve bits.
        /// </summary>
        public const uint IXL_CMG = 0x00000FFF;
        public const uint IXL_RESOURCEID = 0x00000001;

        /// <summary>
        /// Byte positions inside a run-mode reply; a reply shorter than MAX_OFFSET (20) bytes
        /// cannot hold the mode byte at 19.
        /// </summary>
        public enum eIXL_RESMODE_RESPONSE
        { 
            // Reads only status and mode value from menu and stops dialog
            StatusByteOffset = 0,
            ModeByteOffset = 19,
            MAX_OFFSET = 20,
        }




        public enum StartDialogResponse : byte
        {
            NoResponse = 0x00,
            FailedResponse = 0x01,
            SuccessResponse = 0x02,
        }


        public enum ControllerOperatingState : byte
        {
            Download = 0x00,
            Program = 0x01,
            RemoteProgram = 0x02,
            Run = 0x03,
            RemoteRun = 0x04,
            NotKnown = 0x05, // Other states like NoRes etc
            IsNull = 0xFF, // No answer from the controller
        }

        public enum ControllerRemoteSwitchPosition : byte
        {
            NotInRemotePosition = 0x00,
            /// <summary>
            /// A remote position does not by itself tell whether the controller runs or is in
            /// program mode; read the run mode too.
            /// </summary>
            InRemotePosition = 0x01, // Note that keyswitch may be in REM but controller is in RUN or PGM
            Unknown = 0xFF,
        }

        public enum ControllerMinorFaultStatus
        {
            NoMinorFault = 0,
            MinorUnrecoverableFault,
            MinorRecoverableFault,
        }

        public enum ControllerMajorFaultStatus
        {
            NoMajorFault = 0,
            MajorUnrecoverableFault,
            MajorRecoverableFault,
        }

        public enum ControllerInternalSysResMode
        {
            // These are the possible modes reported by IXL, including CIP & controller error states
            ISA_RESMODE_NORES = 0x00,                         // No Controller Resource This mode is invalid in normal operation
            ISA_RESMODE_STORED = 0x01,                        // Controller load state, cannot logon
            ISA_RESMODE_READY = 0x02,                         // Ready To Run
            ISA_RESMODE_RT = 0x03,                            // Running
            ISA_RESMODE_CC = 0x04,                            // Close Conductor - Cancel user, run ends
            ISA_RESMODE_BK = 0x05,                            // Break or pause for user conductor action
            /// <summary>
            /// Value 6 is unused; 7 comes straight after 5.
            /// </summary>
            ISA_RESMODE_STP = 0x07,                           // Tool stop - Include run stopped due to fault
            ISA_RESMODE_PRG = 0x08,                           // Programming mode - Run complete needs logoff
            ISA_RESMODE_SUS = 0x09,                           // Same as mode 1 after loading when supervised download was performed

            // IXL_ResModeResponse.Length checks removed for this and the following items
            // These are CIP or IXL error codes and MUST have a -'ve value as that is how we detect them
            ISA_RESMODE_RS = -1,                              // Status was RS - Reset (renamed from RESET due to conflict with VB6 type)

            ISA_RESMODE_STP_ERR_DIV0 = -3,                    // Status was STP + Tool fault - though Tool fault Div 0
            ISA_RESMODE_STP_ERR_BOUND = -4,                   // Status was STP + Tool fault - though Tool fault Out of Bounds

            /// <summary>
            /// -20 and -50 are chosen so they never collide with the -1 used for reset.
            /// </summary>
            ISA_RESMODE_ERROR_REPLYRECEIVED = -20,            // In case ref. to -1 indicates reset, collided, so used -20. Any CIP/IXL reply error in INL_ISXL_READ that ref. to enum eIXL_STATUS
            ISA_RESMODE_NO_REPLY_RECEIVED_TIMEDOUT = -21,     // No reply received at all.

            ISA_RESMODE_NOTSET = -50                          // In case ref. to -1 indicates reset, collided, so used -50. Not Connected during a function call. 
        }

    //end of class
    }
}
