using System ;
using System.Collections.Generic ;
using System.Linq ;

using ZenmeTro ;
using RA.IDF.DataModel ;
using RA.IDF.BasicObjects ;
using RA.IDF.Utilities ;
using RA.IDF.StdDrive.DPI ;
using RA.IDF.StdDrive.DSI ;

namespace TalroMex
{
	#region ControlAcqCollectionIDF
	////////////////////////////////////////////////////////////////////////////
	// ACQUISITION COLLECTION CLASS 
	////////////////////////////////////////////////////////////////////////////
	internal class ControlAcqCollectionIdfDsi : ControlAcquisitionCollection
	{
		// Constructor
    internal ControlAcqCollectionIdfDsi(IList<ControlAcquisition> list)
      : base(list)
		{
		}

    // Indexer
    public override ControlAcquisition this[int nPortValue]
		{
			get
			{
        // Returns null for an out-of-range port, so callers must check the result; the status
        // collection throws instead.
        if (nPortValue < 0 || nPortValue >= Count)
        {
          return null;
        }
        return Items[nPortValue];
      }
    }
	}

	#endregion

	////////////////////////////////////////////////////////////////////////////
	// INDIVIUUAL CONTROL ACQUISITION PACKAGE CLASS 
	////////////////////////////////////////////////////////////////////////////
	#region ControlAcq

	internal class ControlAcqIdfDsi : ControlAcquisition
	{
    AcquisitionUpdateIDFDsi m_AcqUpdate;

		IDsiDeviceInfo m_devInfo;

    IDsiControl m_controlInfo;
    IDsiCommand m_commandInfo;
    IDsiReference m_referenceInfo;
    IDsiDriveNetworkIo m_driveNetworkInfo;

    internal ControlAcqIdfDsi(
      AcquisitionUpdateIDFDsi acqUpdate, 
      IDsiDeviceInfo devInfo,
      StatusAcquisition statusAcq)
      :base(acqUpdate.DeviceAccess, (int)devInfo.Port, statusAcq) // Device Access, Port, StatusAcq
    {
			m_AcqUpdate = acqUpdate;
			m_devInfo = devInfo;

      m_controlInfo = (m_devInfo.Node as IDsiNode).Control;
      m_driveNetworkInfo = m_devInfo.Owner.Data_GetValue<IDsiDriveNetworkIo>();
      m_commandInfo = m_driveNetworkInfo.CommandBits;
      m_referenceInfo = m_driveNetworkInfo.Reference;

      // Loss of control reported by the node is passed on as a LostControl event for this port.
      m_controlInfo.LostControl += m_controlInfo_LostControl;
	  }

    void m_controlInfo_LostControl(object sender, ResponseMessage<Node> e)
    {
      m_AcqUpdate.FireLostControl(new LostControlEventArgs(this.PortNumber, e.ResultInfo.ErrorMessage.Message));
    }

    internal void Dispose()
    {
    }
		public override int StopControl()
		{
      // Zeros the command and reference before control is released, so the drive is not left
      // running on the last values written.
      this.SetLogicCommandAndReference(0, 0);
      
      // Assumes the status entry for this port is a StatusAcqIdfDsi; any other type gives null and
      // the next call throws.
      var statusInfo = m_AcqUpdate.Status[this.PortNumber] as StatusAcqIdfDsi;
      // Releases only the control side of the shared updates; status polling goes on if it was
      // started separately.
      statusInfo.StopControlUpdates(); 

      // Tell the internal Idf to stop DSI/DPI comms
      var rm = m_controlInfo.StopControl();

      if (rm.ResultInfo.IsSuccess == false)
      {
        return -1;
      }

			return 0;
		}

    public override int StartControl(ref int DriveControlTimeout)
    {
      // Control updates start before control is taken, so status and feedback are already being
      // polled when commands begin.
      var statusInfo = m_AcqUpdate.Status[this.PortNumber] as StatusAcqIdfDsi;
      statusInfo.StartControlUpdates();

      // Tell the internal Idf to start DSI/DPI comms
      var rm = m_controlInfo.StartControl(new TimeSpan(0, 0, Math.Max(1, DriveControlTimeout / 1000)));

      // The base is called even if starting control failed; the failure is reported only through
      // the return value.
      base.StartControl(ref DriveControlTimeout);

      if (rm.ResultInfo.IsSuccess == false)
      {
        return -1;
      }

      return 0;
    }  

    public override int Reference
    {
      get
      {
        int iValue = (int)m_referenceInfo.InternalValue.LastWritten.Value_Data.Value;
        return iValue;
      }
      set
      {
        // The internal reference is written as its decimal string, and any failure is raised as an
        // exception, not a return code.
        var resultInfo = m_referenceInfo.InternalValue.SynchronousWrite(value.ToString(), MessagePriority.Immediate)
          .ResultInfo;

        if (resultInfo.IsSuccess == false)
        {
          throw new Exception(resultInfo.ErrorMessage.Message);
        }
      }
    }

    public override string ReferenceText
    {
      get
      {
        return m_referenceInfo.ScaledValue.LastWritten.Value_String;
      }
      set
      {
        var resultInfo = m_referenceInfo.ScaledValue.SynchronousWrite(value, MessagePriority.Immediate)
          .ResultInfo;

        if (resultInfo.IsSuccess == false)
        {
          throw new Exception(resultInfo.ErrorMessage.Message);
        }
      }
    }

    public override int LogicCommand
    {
      get
      {
        return (int)m_commandInfo.LastWritten.Value_Data;
      }
      set
      {
        // The result of the write is not checked; a failed command write goes unreported.
        m_commandInfo.SynchronousWrite((DsiNetworkCommands)value, MessagePriority.Send);
      }
    }

    public override int SetLogicCommandAndReference(int nLogicCommand, int nReference)
    {
      // Reference and logic command go out in one write. The reference is truncated to 16 bits,
      // and the int command is cast straight to DsiNetworkCommands.
      var rm = m_referenceInfo.InternalValue.SynchronousWrite(new DsiInternalValue((ushort)nReference, DsiParameterType.UINT16), (DsiNetworkCommands)nLogicCommand, MessagePriority.Send);

      if (rm.ResultInfo.IsSuccess == false)
      {
        return -1;
      }

      return 0;
    }

    public override int SetLogicCommandAndReference(int nLogicCommand, string strReference)
    {
      KindredData<DsiScaledValue> data;

      // The text is first parsed with the reference's scaling; text that cannot be parsed returns
      // -1 before anything is sent.
      var resultInfo = m_referenceInfo.ScaledValue.TryParse(strReference, out data);
      if (resultInfo.IsSuccess == false)
      {
        return -1;
      }

      var rm = m_referenceInfo.ScaledValue.SynchronousWrite(data.Value_Data, (DsiNetworkCommands)nLogicCommand, MessagePriority.Send);

      if (rm.ResultInfo.IsSuccess == false)
      {
        return -1;
      }

      return 0;
    }

    public override int LogicStatus
    {
      get
      {
        // Enum to int
        return (int)m_driveNetworkInfo.StatusBits.LastRead.Value_Data;
      }
    }

		public override string StatusText
		{
			get
			{
        return m_devInfo.StatusText.LastRead.Value_Data;
      }
    }

    public override int Feedback
    {
      get
      {
        int value = (int)m_driveNetworkInfo.Feedback.InternalValue.LastRead.Value_Data.Value;
        return value;
      }
    }

    public override string FeedbackText
    {
      get
      {
        return m_driveNetworkInfo.Feedback.ScaledValue.LastRead.Value_String;
      }
    }

	}
	#endregion
}
