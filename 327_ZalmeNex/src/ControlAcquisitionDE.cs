using System;
using ZenmeTro;
namespace ZalmeNex
{
	/// <summary>
	/// Holds the last command, reference and received status for one CAN port. m_Command and
	/// m_Reference change only after the lower layer accepts a value, so the getters echo the last
	/// accepted value, not the last one attempted.
	/// </summary>
	public class ControlAcquisitionDE : ZenmeTro.ControlAcquisition
	{
		
		private AcquisitionUpdateDE m_AcqUpdateDE;
		
		internal int m_Status;
		internal int m_Reference;
		internal int m_Command;
		internal int m_Feedback;
		/// <summary>
		/// Decides how ReferenceText and TextToReference convert text and numbers, so it must be
		/// set before any text conversion runs.
		/// </summary>
		internal bool m_bIsSIConnection;
		internal string m_strStatus = "";
		internal string m_strFeedback = "";
		
		/// <summary>
		/// Constructor. Use AcquisitionUpdateDE class to obtain objects of this class.
		/// </summary>
		/// <param name="acqUpdateDE">AcquisitionUpdateDE object</param>
		/// <param name="nPortNumber">CAN Port number</param>
		internal ControlAcquisitionDE(AcquisitionUpdateDE acqUpdateDE, int nPortNumber) :
			base((ZenmeTro.DeviceAccess)acqUpdateDE.DeviceAccessObj, nPortNumber, acqUpdateDE.Status[nPortNumber])
		{
			m_AcqUpdateDE = acqUpdateDE;
			// Any failure to query the connection type falls back to false, so construction never
			// fails here and text conversion uses the non-SI form.
			try {
				LibWrap.IsSIConnection(out m_bIsSIConnection);
			}
			catch (Exception) {
				m_bIsSIConnection = false;
			}
		}
		
		/// <summary>
		/// Starts control and periodic update of CAN control information.
		/// </summary>
		/// <param name="DriveControlTimeout">Required update-rate of reference and command values ( &gt;50ms ). Set to zero if all other parameters of RADrvAPI.DriveControlTimeout may retain their previous values (set with RADrvAPI.ControlAcquisition.SetDriveControlTimeout, RADrvAPI.AcquisitionAuto.StartControl or RADrvAPI.ControlAcquisition.StartControl)</param>
		/// <returns>- RADrvAPI.DriveError.DE_NO_ERROR: Success.
		///  	- RADrvAPI.DriveError.DE_CAN_CONNECT_ERROR: CAN connection problem.
		///  	- RADrvAPI.DriveError.DE_NO_CONNECT_PORT: No CAN port is connected.
		///  
		///  	Additional 
		///  	- RADrvAPI.DriveError.DE_API_CONTROL_ALREADY_EXECUTED</returns>
		public override int StartControl(ref int DriveControlTimeout)
		{
			// set reference and command to 0, because the user will need to change them after StartControl to avoid unaccepted drive commands
			m_Command = 0;
			// Cleared before the base call, so even a failed start leaves command and reference at
			// 0.
			m_Reference = 0;
			// The base class checks and applies the timeout first. The port-level start runs only
			// when this returns 0, so a rejected timeout never starts control.
			int dcError = base.StartControl(ref DriveControlTimeout);
			if (dcError != 0) {
				return dcError;
			}
			return m_AcqUpdateDE.StartControl(PortNumber, ref DriveControlTimeout);
		}
		
		/// <summary>
		/// Stops control and periodic update of CAN control information.
		/// </summary>
		/// <returns>- RADrvAPI.DriveError.DE_NO_ERROR: Success.
		///  	- RADrvAPI.DriveError.DE_NO_CONNECT_PORT: No CAN port is connected.
		/// 
		///  	Additional
		/// 	- RADrvAPI.DriveError.DE_API_CONTROL_ALREADY_RUNNING</returns>
		public override int StopControl()
		{
			return m_AcqUpdateDE.StopControl(PortNumber);
		}
		
		/// <summary> <lui>RADrvAPI.ControlAcquisitionDE.Reference</lui> property.
		/// Changes the current reference value in the control-structure (see LibWrap.Control1_SetReference), if control is running and does not write the control data to the drive (does not change drive control).
		/// </summary>
		/// <param name="i_Value">New int value</param>
		public override int Reference {
			get { return m_Reference; }
			set {
				// The current command is passed back in with the new reference, because the lower
				// layer always sets the pair together.
				if (SetLogicCommandAndReference(m_Command, value) != 0) {
					throw new Exception(My.Resources.ZalmeNexResource.Reference_Error);
				}
			}
		}
		
		/// <summary> <lui>RADrvAPI.ControlAcquisitionDE.ReferenceText</lui> property.
		/// Changes the current reference value in the control-structure to the value calculated from the text representation (e.g. "300 rpm")
		/// </summary>
		/// <param name="strReference">The reference as text string. A human-readable representation of the characters of the reference; e.g. "300 rpm" or 
		/// "-80 °C" depending on (m_CalcInfo.NormFactorSpeed). If the number is out of range, ERROR.DE_FORMAT_FIRST_ERROR+ ERROR.DE_FORMAT_NUMBER_OUT_OF_RANGE is 
		/// returned. Can be changed at runtime, while the control is running (after starting the control with Control1_Start() ). See Remarks-section of 
		/// ReferenceToText-function for detailed info about formatting (which formats are allowed as input, etc.).
		/// The "text" can also be simply the double value of the reference e.g. "300.5" or "-80" and it will be rounded as expected.
		/// 
		/// This method does not send the control data to the drive. Use the DriveControl.StartControl or the DriveControl.TransmitCANData method to send it.
		/// </param>
		/// <remarks>Setting the value will throw an exception if any kind of error occurs</remarks>
		public override string ReferenceText {
			
			get {
				try {
					// A conversion exception gives an empty string, so an empty string means
					// either no text or a failed conversion.
					return base.StatusAcq.ReferenceToText(m_Reference, m_bIsSIConnection);
				}
				catch (Exception) {
					return "";
				}
			}
			
			// Text is converted with the base class status object, then goes through the Reference
			// setter, so a rejected value throws here as well.
			set { Reference = (base.StatusAcq.TextToReference(value, m_bIsSIConnection)); }
		}
		
		
		/// <summary> <lui>RADrvAPI.ControlAcquisitionDE.LogicCommand</lui> property.
		/// Changes the current command value in the control-structure (see LibWrap.Control1_SetLogicCommon).
		/// </summary>
		/// <param name="i_Value">New int value</param>
		public override int LogicCommand {
			get { return m_Command; }
			set {
				// The pair is sent with the cached reference unchanged. A nonzero result throws
				// and leaves both cached fields untouched.
				if (SetLogicCommandAndReference(value, m_Reference) != 0) {
					throw new Exception(My.Resources.ZalmeNexResource.LogicCommand_Error);
				}
			}
		}
		
		/// <summary>
		/// Changes the current logic command and reference in the control-structure. Their values are used when control is running.
		/// </summary>
		/// <param name="nLogicCommand">The logic command that should be sent to the drive</param>
		/// <param name="nReference">The reference that should be sent to the drive</param>
		/// <returns>- RADrvAPI.DriveError.DE_NO_ERROR: Success.
		/// - RADrvAPI.DriveError.DE_NO_CONNECT_PORT: No CAN-port is connected.
		/// - RADrvAPI.DriveError.DE_MK3_CAN_SET_REFERENCEANDLOGICCOMMAND_FAILED: The reference could not be set in control (check wrapper-dlls).
		///  
		/// Additionally,  if the method on the appropriate wrapper layer fails the following error value is also possible:
		/// -  RADrvAPI.DriveError.DE_MK3_CAN_SETREFERENCEANDCOMMAND_FAILED: LogicCommand/Reference could not be set (control wrapper dll) </returns>
		public override int SetLogicCommandAndReference(int nLogicCommand, int nReference)
		{
			// The cache is updated only on success, so after an error the getters still report the
			// last pair the lower layer accepted.
			int error = m_AcqUpdateDE.SetLogicCommandAndReference(PortNumber, nLogicCommand, nReference);
			if (error == 0) {
				m_Command = nLogicCommand;
				m_Reference = nReference;
			}
			return error;
		}
		
		/// <summary>
		/// Changes the current logic command and reference in the control-structure. (uses strReference)
		/// </summary>
		/// <param name="nLogicCommand">The logic command that should be sent to the drive</param>
		/// <param name="strReference">The reference as text string. A human-readable representation of the characters of the reference; e.g. "300 rpm" or "-80 °C" depending on (m_CalcInfo.NormFactorSpeed). If the number is out of range, ERROR.DE_FORMAT_FIRST_ERROR+ ERROR.DE_FORMAT_NUMBER_OUT_OF_RANGE is returned. Can be changed at runtime, while the control is running (after starting the control with Control1_Start() ). See Remarks-section of ReferenceToText-function for detailed info about formatting (which formats are allowed as input, etc.)
		/// The "text" can also be simply the double value of the reference e.g. "300.5" or "-80" and it will be rounded as expected.</param>
		/// <returns>- RADrvAPI.DriveError.DE_NO_ERROR: Success.
		/// - RADrvAPI.DriveError.DE_FORMAT_FIRST_ERROR: Various formatting errors. For more details see  RADrvAPI.DriveErrorFromat. method description (remarks-section)
		/// - RADrvAPI.DriveError.DE_NO_CONNECT_PORT: No CAN-port is connected.
		/// - RADrvAPI.DriveError.DE_MK3_CAN_SET_REFERENCEANDLOGICCOMMAND_FAILED: The reference could not be set in control (check wrapper-dlls).
		/// 
		/// Additionally,  if the method on the appropriate wrapper layer fails the following error value is also possible:
		/// -  RADrvAPI.DriveError.DE_MK3_CAN_SETREFERENCEANDCOMMAND_FAILED: LogicCommand/Reference could not be set (control wrapper dll) </returns>
		public override int SetLogicCommandAndReference(int nLogicCommand, string strReference)
		{
			// Conversion happens before anything is sent. Whatever TextToReference does on bad
			// text happens before the port is touched.
			int nReference = base.StatusAcq.TextToReference(strReference, m_bIsSIConnection);
			return SetLogicCommandAndReference(nLogicCommand, nReference);
		}
		
		/// <summary> <lui>RADrvAPI.ControlAcquisitionDE.LogicStatus</lui> property (read-only).
		/// Last received control status data (actual speed value, drive status bits etc.)
		/// </summary>
		public override int LogicStatus {
			// Returns cached fields only. Nothing in this class writes m_Status, m_Feedback or the
			// two strings, so they stay at 0 or "" unless other code in the assembly sets them.
			get { return m_Status; }
		}
		
		/// <summary> <lui>RADrvAPI.ControlAcquisitionDE.StatusText</lui> read-only property.
		/// Status text
		/// </summary>
		public override string StatusText {
			get { return m_strStatus; }
		}
		
		/// <summary> <lui>RADrvAPI.ControlAcquisitionDE.Feedback</lui> read-only property.
		/// Last received feedback value
		/// </summary>
		public override int Feedback {
			get { return m_Feedback; }
		}
		
		/// <summary> <lui>RADrvAPI.ControlAcquisitionDE.FeedbackText</lui> read-only property.
		/// Last received feedback text
		/// </summary>
		public override string FeedbackText {
			get { return m_strFeedback; }
		}
	}
}
