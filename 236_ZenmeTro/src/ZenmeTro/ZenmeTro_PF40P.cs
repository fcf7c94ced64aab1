/*
 * Decodes and builds 16-bit logic words for one drive family. Status_PF40P wraps a status word
 * read from the device and answers each flag by masking one bit. Command_PF40P supplies the bit
 * masks a caller combines into a command word. Both directions go through plain ints: a status is
 * made by assigning an int, and is read back by assigning it to an int. Several names in each
 * class share one bit, so those names always give the same answer or mask.
 */
using System;

namespace ZenmeTro
{
	#region Status_PF40P class
	/// <summary>
	/// The status is held only as the raw word m_nStatus, and nothing in the class writes it after
	/// construction, so each property reads a fixed snapshot.
	/// </summary>
	public class Status_PF40P : IStatus {
		// *** DO NOT REMOVE, MODIFY OR COMMENT OUT THE FOLLOWING LINE ***
		private int m_nStatus;

		#region Constructors

		/// <summary>
		/// Protected only, no need for user to explicitly create this object.
		/// </summary>
		protected Status_PF40P ()
		{
		}

		/// <summary>
		/// Both constructors are protected, so outside code gets an instance through the int
		/// conversion below rather than with new.
		/// </summary>
		protected Status_PF40P (int nStatus)
		{
			this.m_nStatus = nStatus;
		}
		#endregion

		#region Logic Status -> Status_PF40P Type Conversions

		public static implicit operator int (Status_PF40P status)
		{
			return status.m_nStatus;
		}

		/// <summary>
		/// Each conversion allocates a new object. For example, Status_PF40P s = 0x0203; makes
		/// Ready, Running, Active, AtPosition and CommFreqCnt true and every other flag false.
		/// </summary>
		public static implicit operator Status_PF40P (int nStatus)
		{

			return new Status_PF40P(nStatus);
		}
		#endregion

    #region Public Property members    
    public bool Ready { get { return (m_nStatus & 0x0001) != 0; } }
    /// <summary>
    /// Running has no bit of its own and returns Active, so the two are always equal.
    /// </summary>
    public bool Running { get { return Active; } }
    public bool Active { get { return (m_nStatus & 0x0002) != 0; } }
    public bool CommandedDir { get { return (m_nStatus & 0x0004) != 0; } }
    public bool ActualDir { get { return (m_nStatus & 0x0008) != 0; } }
    public bool Accelerating { get { return (m_nStatus & 0x0010) != 0; } }
    public bool Decelerating { get { return (m_nStatus & 0x0020) != 0; } }
    public bool ForwardTravel { get { return (m_nStatus & 0x0040) != 0; } }
    public bool Faulted { get { return (m_nStatus & 0x0080) != 0; } }
    public bool AtReference { get { return (m_nStatus & 0x0100) != 0; } }
    public bool AtPosition { get { return (m_nStatus & 0x0200) != 0; } }
    /// <summary>
    /// CommFreqCnt tests the same 0x0200 bit as AtPosition. The same holds for CommLogicCnt and
    /// AtHome, PLock and DriveHomed, and each Dig_In_n and the name after it, so each pair always
    /// reads the same.
    /// </summary>
    public bool CommFreqCnt { get { return (m_nStatus & 0x0200) != 0; } }
    public bool CommLogicCnt { get { return (m_nStatus & 0x0400) != 0; } }
    public bool AtHome { get { return (m_nStatus & 0x0400) != 0; } }
    public bool PLock { get { return (m_nStatus & 0x0800) != 0; } }
    public bool DriveHomed { get { return (m_nStatus & 0x0800) != 0; } }
    public bool Dig_In_1 { get { return (m_nStatus & 0x1000) != 0; } }
    public bool SyncHold { get { return (m_nStatus & 0x1000) != 0; } }
    public bool Dig_In_2 { get { return (m_nStatus & 0x2000) != 0; } }
    public bool SyncRamp { get { return (m_nStatus & 0x2000) != 0; } }
    public bool Dig_In_3 { get { return (m_nStatus & 0x4000) != 0; } }
    public bool TraverseOn { get { return (m_nStatus & 0x4000) != 0; } }
    public bool Dig_In_4 { get { return (m_nStatus & 0x8000) != 0; } }
    public bool TraverseDecel { get { return (m_nStatus & 0x8000) != 0; } }
    #endregion
	}
	#endregion

	#region Command_PF40P class

  /*
  ** This class is published so that end-user API clients will have
  ** access to commands for drives of this general family without requiring
  ** exposure of the commands in the public interfaces they build.
  */

	public class Command_PF40P : ICommand
	{
		#region Public Property members:		
    /// <summary>
    /// Each mask is one bit, except None, which is zero, so masks can be OR-ed together. For
    /// example, Start | Forward gives 0x0012, and OR-ing None changes nothing.
    /// </summary>
    public static int Stop { get { return 0x0001; } }
    public static int Start { get { return 0x0002; } }
    public static int Jog { get { return 0x0004; } }
    public static int ClearFault { get { return 0x0008; } }
    public static int Forward { get { return 0x0010; } }
    public static int Reverse { get { return 0x0020; } }
    public static int LogicIn1 { get { return 0x0040; } }
    public static int LogicIn2 { get { return 0x0080; } }
    public static int Accel_1 { get { return 0x0100; } }
    /// <summary>
    /// Preset0 repeats Accel_1's 0x0100, and each pair down to FreqSel3/SyncEnable shares one bit,
    /// so either name sets the same bit.
    /// </summary>
    public static int Preset0 { get { return 0x0100; } }
    public static int Accel_2 { get { return 0x0200; } }
    public static int Preset1 { get { return 0x0200; } }
    public static int Decel_1 { get { return 0x0400; } }
    public static int Preset2 { get { return 0x0400; } }
    public static int Decel_2 { get { return 0x0800; } }
    public static int FindHome { get { return 0x0800; } }
    public static int FreqSel1 { get { return 0x1000; } }
    public static int HoldStep { get { return 0x1000; } }
    public static int FreqSel2 { get { return 0x2000; } }
    public static int PosRedefine { get { return 0x2000; } }
    public static int FreqSel3 { get { return 0x4000; } }
    public static int SyncEnable { get { return 0x4000; } }
    public static int TravDisable { get { return 0x8000; } }
    public static int None { get { return 0x0000; } }
    #region Instance versions of the members
    /// <summary>
    /// The instance versions return the same values as the static ones. The trailing underscore is
    /// needed because C# does not allow a static and an instance member with the same name.
    /// </summary>
    public int Stop_ { get { return 0x0001; } }
    public int Start_ { get { return 0x0002; } }
    public int Jog_ { get { return 0x0004; } }
    public int ClearFault_ { get { return 0x0008; } }
    public int Forward_ { get { return 0x0010; } }
    public int Reverse_ { get { return 0x0020; } }
    public int LogicIn1_ { get { return 0x0040; } }
    public int LogicIn2_ { get { return 0x0080; } }
    public int Accel_1_ { get { return 0x0100; } }
    public int Preset0_ { get { return 0x0100; } }
    public int Accel_2_ { get { return 0x0200; } }
    public int Preset1_ { get { return 0x0200; } }
    public int Decel_1_ { get { return 0x0400; } }
    public int Preset2_ { get { return 0x0400; } }
    public int Decel_2_ { get { return 0x0800; } }
    public int FindHome_ { get { return 0x0800; } }
    public int FreqSel1_ { get { return 0x1000; } }
    public int HoldStep_ { get { return 0x1000; } }
    public int FreqSel2_ { get { return 0x2000; } }
    public int PosRedefine_ { get { return 0x2000; } }
    public int FreqSel3_ { get { return 0x4000; } }
    public int SyncEnable_ { get { return 0x4000; } }
    public int TravDisable_ { get { return 0x8000; } }
    public int None_ { get { return 0x0000; } }
    #endregion //Instance versions of the members
    #endregion //Public Property members
	}
	#endregion

}
