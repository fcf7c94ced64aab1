/*
 * Decodes and builds the 16-bit logic words for the PF70 family. Status_PF70 wraps a status word
 * and tests one named bit per property, and Command_PF70 supplies the bit masks for a command
 * word. Status_PF70 keeps the word in a protected field and has protected constructors. This lets
 * Status_PF700, Status_PF700H and Status_PF_DC derive from it, add their own int conversions and
 * inherit every flag property unchanged. Command_PF700, Command_PF700H, Command_PF700S and
 * Command_PF_DC derive from Command_PF70 without adding members, so those families use exactly
 * these masks.
 */
using System;
namespace ZenmeTro
{
    #region Status_PF70 class
    /// <summary>
    /// Nothing in the class writes m_nStatus after construction, so each instance is a fixed
    /// snapshot of one status word.
    /// </summary>
    public class Status_PF70 : IStatus {
        #region Protected members
        // *** DO NOT REMOVE, MODIFY OR COMMENT OUT THE FOLLOWING LINE ***
        protected int m_nStatus;
        /// <summary>
        /// Protected constructors leave the int conversion as the way for outside code to get an
        /// instance, while subclasses can still chain to them.
        /// </summary>
        protected Status_PF70() { }
        protected Status_PF70(int nStatus)
        {
            this.m_nStatus = nStatus;
        }
        #endregion
        #region Status_PF70 <-> Logic Status Type Conversions
        /// <summary>
        /// Returns the stored word unchanged, so an int turned into a status and back is the same
        /// int.
        /// </summary>
        public static implicit operator int(Status_PF70 status)
        {
            return status.m_nStatus;
        }
        /// <summary>
        /// Always builds a new Status_PF70. A subclass needs its own operator to produce its own
        /// type, because this one returns only the base type.
        /// </summary>
        public static implicit operator Status_PF70(int nStatus)
        {
            return new Status_PF70(nStatus);
        }
        #endregion
        #region Public Property members
        /// <summary>
        /// The sixteen masks cover bits 0x0001 through 0x8000 once each, so no two status
        /// properties in this class share a bit.
        /// </summary>
        private const int PF70_READY = 0x0001;
        private const int PF70_RUNNING = 0x0002;
        private const int PF70_COMMANDED_DIR = 0x0004;
        private const int PF70_ACTUAL_DIR = 0x0008;
        private const int PF70_ACCELERATING = 0x0010;
        private const int PF70_DECELERATING = 0x0020;
        private const int PF70_ALARM = 0x0040;
        private const int PF70_FAULTED = 0x0080;
        private const int PF70_AT_SPEED = 0x0100;
        private const int PF70_LOCAL_ID0 = 0x0200;
        private const int PF70_LOCAL_ID1 = 0x0400;
        private const int PF70_LOCAL_ID2 = 0x0800;
        /// <summary>
        /// The four speed reference ID bits are exposed as four separate flags; no member returns
        /// them as one number.
        /// </summary>
        private const int PF70_SPEED_REF_ID0 = 0x1000;
        private const int PF70_SPEED_REF_ID1 = 0x2000;
        private const int PF70_SPEED_REF_ID2 = 0x4000;
        private const int PF70_SPEED_REF_ID3 = 0x8000;

        /// <summary>
        /// Each property masks one bit and compares the result with zero. For example, a word of
        /// 0x0183 gives Ready, Running, Faulted and AtSpeed true and every other flag false.
        /// </summary>
        public bool Ready { get { return ((m_nStatus & PF70_READY) != 0); } }
        public bool Running { get { return ((m_nStatus & PF70_RUNNING) != 0); } }
        public bool CommandedDir { get { return ((m_nStatus & PF70_COMMANDED_DIR) != 0); } }
        public bool ActualDir { get { return ((m_nStatus & PF70_ACTUAL_DIR) != 0); } }
        public bool Accelerating { get { return ((m_nStatus & PF70_ACCELERATING) != 0); } }
        public bool Decelerating { get { return ((m_nStatus & PF70_DECELERATING) != 0); } }
        public bool Alarm { get { return ((m_nStatus & PF70_ALARM) != 0); } }
        public bool Faulted { get { return ((m_nStatus & PF70_FAULTED) != 0); } }
        public bool AtSpeed { get { return ((m_nStatus & PF70_AT_SPEED) != 0); } }
        public bool Local_ID_0 { get { return ((m_nStatus & PF70_LOCAL_ID0) != 0); } }
        public bool Local_ID_1 { get { return ((m_nStatus & PF70_LOCAL_ID1) != 0); } }
        public bool Local_ID_2 { get { return ((m_nStatus & PF70_LOCAL_ID2) != 0); } }
        public bool SpeedRef_ID_0 { get { return ((m_nStatus & PF70_SPEED_REF_ID0) != 0); } }
        public bool SpeedRef_ID_1 { get { return ((m_nStatus & PF70_SPEED_REF_ID1) != 0); } }
        public bool SpeedRef_ID_2 { get { return ((m_nStatus & PF70_SPEED_REF_ID2) != 0); } }
        public bool SpeedRef_ID_3 { get { return ((m_nStatus & PF70_SPEED_REF_ID3) != 0); } }
        #endregion
    }
    #endregion

    #region Command_PF70 class

    /*
     * This class is published so that end-user API clients will have
     * access to commands for drives of this general family without requiring
     * exposure of the commands in the public interfaces they build.
     */

    public class Command_PF70 : ICommand
    {
        #region Private Parameters
        /// <summary>
        /// Command masks are single bits, except PF70_NONE, so they can be OR-ed into one word. For
        /// example, Start | Forward | Accel_1 gives 0x0112.
        /// </summary>
        private const int PF70_STOP              = 0x0001;
        private const int PF70_START             = 0x0002;
        private const int PF70_JOG               = 0x0004;
        private const int PF70_CLEAR_FAULT       = 0x0008;
        private const int PF70_FORWARD           = 0x0010;
        private const int PF70_REVERSE           = 0x0020;
        private const int PF70_LOCAL_CONTROL     = 0x0040;
        private const int PF70_MOP_INC           = 0x0080;
        private const int PF70_ACCEL_1           = 0x0100;
        private const int PF70_ACCEL_2           = 0x0200;
        private const int PF70_DECEL_1           = 0x0400;
        private const int PF70_DECEL_2           = 0x0800;
        /// <summary>
        /// The top bit 0x8000 carries PF70_MOP_DEC, so the command word has three speed reference
        /// ID bits where the status word has four.
        /// </summary>
        private const int PF70_SPEED_REF_ID0     = 0x1000;
        private const int PF70_SPEED_REF_ID1     = 0x2000;
        private const int PF70_SPEED_REF_ID2     = 0x4000;
        private const int PF70_MOP_DEC           = 0x8000;
        private const int PF70_NONE              = 0x0000;

        /// <summary>
        /// The underscore-prefixed constants equal the plain ones one for one, and every public
        /// member below reads these. Changing a plain constant therefore changes both the static
        /// and the instance member for that command.
        /// </summary>
        private const int _PF70_STOP = PF70_STOP;
        private const int _PF70_START = PF70_START;
        private const int _PF70_JOG = PF70_JOG;
        private const int _PF70_CLEAR_FAULT = PF70_CLEAR_FAULT;
        private const int _PF70_FORWARD = PF70_FORWARD;
        private const int _PF70_REVERSE = PF70_REVERSE;
        private const int _PF70_LOCAL_CONTROL = PF70_LOCAL_CONTROL;
        private const int _PF70_MOP_INC = PF70_MOP_INC;
        private const int _PF70_ACCEL_1 = PF70_ACCEL_1;
        private const int _PF70_ACCEL_2 = PF70_ACCEL_2;
        private const int _PF70_DECEL_1 = PF70_DECEL_1;
        private const int _PF70_DECEL_2 = PF70_DECEL_2;
        private const int _PF70_SPEED_REF_ID0 = PF70_SPEED_REF_ID0;
        private const int _PF70_SPEED_REF_ID1 = PF70_SPEED_REF_ID1;
        private const int _PF70_SPEED_REF_ID2 = PF70_SPEED_REF_ID2;
        private const int _PF70_MOP_DEC = PF70_MOP_DEC;
        private const int _PF70_NONE = PF70_NONE;
        #endregion
        #region Public Property members:
        /// <summary>
        /// Static members let a caller build a command word without an instance, for example
        /// Command_PF70.Start | Command_PF70.Forward.
        /// </summary>
        public static int Stop { get { return _PF70_STOP; } }
        public static int Start { get { return _PF70_START; } }
        public static int Jog { get { return _PF70_JOG; } }
        public static int ClearFault { get { return _PF70_CLEAR_FAULT; } }
        public static int Forward { get { return _PF70_FORWARD; } }
        public static int Reverse { get { return _PF70_REVERSE; } }
        public static int LocalControl { get { return _PF70_LOCAL_CONTROL; } }
        public static int MOP_Inc { get { return _PF70_MOP_INC; } }
        public static int Accel_1 { get { return _PF70_ACCEL_1; } }
        public static int Accel_2 { get { return _PF70_ACCEL_2; } }
        public static int Decel_1 { get { return _PF70_DECEL_1; } }
        public static int Decel_2 { get { return _PF70_DECEL_2; } }
        public static int SpdRef_ID_0 { get { return _PF70_SPEED_REF_ID0; } }
        public static int SpdRef_ID_1 { get { return _PF70_SPEED_REF_ID1; } }
        public static int SpdRef_ID_2 { get { return _PF70_SPEED_REF_ID2; } }
        public static int MOP_Dec { get { return _PF70_MOP_DEC; } }
        /// <summary>
        /// None is zero, so OR-ing it into a word leaves the word unchanged.
        /// </summary>
        public static int None { get { return _PF70_NONE; } }
        #region Instance versions of the members
        /// <summary>
        /// Instance versions return the same values as the static ones. The trailing underscore is
        /// needed because C# does not let a static and an instance member share a name. The derived
        /// command classes inherit these members as well.
        /// </summary>
        public int Stop_ { get { return _PF70_STOP; } }
        public int Start_ { get { return _PF70_START; } }
        public int Jog_ { get { return _PF70_JOG; } }
        public int ClearFault_ { get { return _PF70_CLEAR_FAULT; } }
        public int Forward_ { get { return _PF70_FORWARD; } }
        public int Reverse_ { get { return _PF70_REVERSE; } }
        public int LocalControl_ { get { return _PF70_LOCAL_CONTROL; } }
        public int MOP_Inc_ { get { return _PF70_MOP_INC; } }
        public int Accel_1_ { get { return _PF70_ACCEL_1; } }
        public int Accel_2_ { get { return _PF70_ACCEL_2; } }
        public int Decel_1_ { get { return _PF70_DECEL_1; } }
        public int Decel_2_ { get { return _PF70_DECEL_2; } }
        public int SpdRef_ID_0_ { get { return _PF70_SPEED_REF_ID0; } }
        public int SpdRef_ID_1_ { get { return _PF70_SPEED_REF_ID1; } }
        public int SpdRef_ID_2_ { get { return _PF70_SPEED_REF_ID2; } }
        public int MOP_Dec_ { get { return _PF70_MOP_DEC; } }
        public int None_ { get { return _PF70_NONE; } }
        #endregion //Instance versions of the members
        #endregion //Public Property members
    }
    #endregion
}
