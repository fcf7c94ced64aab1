using ZenmeTro;
namespace ZalmeNex
{
	/// <summary>
	/// Port-bound status view. Start, stop and status text all go through the shared
	/// AcquisitionUpdateDE for this object's PortNumber, so several objects on one port share one
	/// update stream.
	/// </summary>
	public class StatusAcquisitionDE : ZenmeTro.StatusAcquisition
	{
		private AcquisitionUpdateDE m_AcqUpdateDE;
		
		/// <summary>
		/// Reference and feedback information. Obtained from the latest status received from the drive.
		/// </summary>
		public StructReferenceOrFeedBackInfo RefAndFdbkInfo {
			// Read-only pass-through to the base class snapshot; it changes only when a new status
			// arrives, not when this property is read.
			get { return Last_ReferenceAndFeedbackInfo; }
		}
		
		/// <summary>
		/// Constructor. Use AcquisitionUpdateDE class to obtain objects of this class
		/// </summary>
		/// <param name="acqUpdateDE">AcquisitionUpdateDE object</param>
		/// <param name="nPortNumber">CAN Port number</param>
		internal StatusAcquisitionDE(AcquisitionUpdateDE acqUpdateDE, int nPortNumber) :
			base((ZenmeTro.DeviceAccess)acqUpdateDE.DeviceAccessObj, nPortNumber)
		{
			// Kept so the port-level calls below reach the same AcquisitionUpdateDE that created
			// this object and supplied its device access.
			m_AcqUpdateDE = acqUpdateDE;
		}
		
		/// <summary>
		/// Starts aquisition of status data on the CAN port.
		/// </summary>
		/// <returns>
		/// 	- RADrvAPI.DriveError.DE_NO_ERROR: Success.
		/// 	- RADrvAPI.DriveError.DE_CAN_CONNECT_ERROR: CAN message can not be sent caused by a CAN internal error.
		/// 	- RADrvAPI.DriveError.DE_NO_CONNECT_PORT: No CAN port is connected.
		/// 	If the method on the appropriate wrapper layer fails the following error values are also possible:
		/// 	- RADrvAPI.DriveError.DE_MK3_CAN_CONNECT_FAILED: CAN communication connection couldn't be established.
		/// 	- RADrvAPI.DriveError.DE_MK3_CAN_START_STATUS_FAILED: Status updates couldn't be started. Check if drive is configured properly and if any other program is getting other CAN informations. 
		/// 
		/// </returns>
		public override int StartUpdates()
		{
			return m_AcqUpdateDE.StartStatusUpdates(PortNumber);
		}
		
		
		/// <summary>
		/// Stops aquisition of status data on the CAN port.
		/// </summary>
		/// <returns>
		/// 	- RADrvAPI.DriveError.DE_NO_ERROR: Success.
		/// 	- RADrvAPI.DriveError.DE_NO_CONNECT_PORT: No CAN port is connected.
		/// </returns>
		public override int StopUpdates()
		{
			return m_AcqUpdateDE.StopStatusUpdates(PortNumber);
		}
		
		/// <summary>
		/// Returns a string specifying status and possible error message. 
		/// </summary>
		/// <param name="strStatusText">Variable that may contain status and possible error message after method execution</param>
		/// <returns>- RADrvAPI.DriveError.DE_NO_ERROR: Success. Status and possible error message are stored at strStatusText.
		/// - RADrvAPI.DriveError.DE_NO_CONNECT_PORT: No CAN port is connected.
		/// </returns>
		public override int GetStatusText(out string strStatusText)
		{
			// strStatusText is always assigned by the out contract, even when an error code is
			// returned, so check the return value before trusting the text.
			return m_AcqUpdateDE.GetStatusText(PortNumber, out strStatusText);
		}
	}
}
