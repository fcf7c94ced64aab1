/*
 * Defines the shared enums of the utility: process error codes spaced in tens and hundreds by
 * area, event notification targets, event severities, and the three firewall states.
 */
using System;
using Win32Security;

namespace SolviTo.WFCU
{
	#region Enum error types
	public enum ErrorEnum: int
	{
		ERR_NOERROR = 0,
		ERR_OS = 10,
		ERR_SECURITY = 20,
		ERR_HELP = 100,
		ERR_OPTIONS = 110,
		ERR_DATA = 120,
		ERR_FILE = 130,
		ERR_MULTIFILE = 131,
		ERR_DIR = 140,
		ERR_DECLINE = 200,
		ERR_WF = 300,
		ERR_WFFAIL = 310,
		ERR_DCOM = 320,
		ERR_UNKNOWN = 400,
	}
	#endregion // Enum error types
	#region Enum Event Types
	/// <summary>
	/// WFCULOG is zero, so it cannot be tested as a flag bit. The other values are distinct bits.
	/// </summary>
	public enum WFCUEventNotification:int
	{
		WFCULOG			= 0x00000000,
		WFCUCHANGEDIALOG	= 0x00000001,
		FTDIAGNOSTICS   = 0x00000002,
		ERRORLOG		= 0x00000004,
	}
	#endregion // Enum Event Types

   /// <summary>
   /// Each severity is a separate bit, so severities can be combined or masked.
   /// </summary>
   public enum WFCUEventType : int
   {
      UNKNOWN = 0x00000000,
      INFORMATIONAL = 0x00000001,
      WARNING = 0x00000002,
      ERROR = 0x00000004
   }

	#region Enum FWState
	/// <summary>
	/// Values are implicit from 0: OnWithoutExceptions is 0, OnWithExceptions is 1 and Off is 2.
	/// </summary>
	public enum FWState : int
	{
		OnWithoutExceptions = 0,
		OnWithExceptions,
		Off
	} //endenum
	#endregion //endenum
}
