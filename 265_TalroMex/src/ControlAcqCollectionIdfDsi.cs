/*
 * Adapts one drive port's control interface to the ControlAcquisition contract by reading and
 * writing the device model's command, reference, status and feedback items. Each ControlAcqIdfDsi
 * binds to its port's device info when it is built, and the collection looks these objects up by
 * port number. Starting or stopping control also switches the matching StatusAcqIdfDsi's polling
 * on or off through the shared AcquisitionUpdateIDFDsi. Lost-control notices from the node are
 * passed on through that same updater as LostControl events tagged with the port number. Failures
 * come back as -1 from the methods and as exceptions from the reference setters.
 */
using System ;
using System.Collections.Generic ;
using System.Linq ;

using ZenmeTro;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.ControlIo;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.Diagnostics;
using LORLEVEX.Model.DSI.DpiExtensions;
using LORLEVEX.Model.DSI.FileGroups;
using LORLEVEX.Model.DSI.Faults;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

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
        // A port number that is negative or not below Count yields null rather than an exception,
        // so callers must check the result before use.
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
    /// <summary>
    /// Shared updater that holds the per-port status objects used by StartControl and StopControl
    /// and raises the lost-control event.
    /// </summary>
    AcquisitionUpdateIDFDsi m_AcqUpdate;

		IDsiDeviceInfoClass m_devInfo;

    IStdDriveControl m_controlInfo;
    IStdDriveCommandValue m_commandInfo;
    IStdDriveReferenceItem m_referenceInfo;
    IStdDriveControlIoClass m_driveNetworkInfo;

    internal ControlAcqIdfDsi(
      AcquisitionUpdateIDFDsi acqUpdate, 
      IDsiDeviceInfoClass devInfo,
      StatusAcquisition statusAcq)
      :base(acqUpdate.DeviceAccess, (int)devInfo.PortNumber, statusAcq) // Device Access, Port, StatusAcq
    {
			m_AcqUpdate = acqUpdate;
			m_devInfo = devInfo;

      m_controlInfo = m_devInfo.Node.Control;
      // The drive-level control I/O class supplies the command, reference, status and feedback
      // items that the properties below read and write.
      m_driveNetworkInfo = m_devInfo.Owner.Data.GetValue<IStdDriveControlIoClass>();
      m_commandInfo = m_driveNetworkInfo.Command;
      m_referenceInfo = m_driveNetworkInfo.Reference;

      // Wired here so that any loss of control reported by the node reaches FireLostControl with
      // this port's number.
      m_controlInfo.LostControl += m_controlInfo_LostControl;
	  }

    void m_controlInfo_LostControl(object sender, Result e)
    {
      m_AcqUpdate.FireLostControl(new LostControlEventArgs(this.PortNumber, e.Message));
    }

    internal void Dispose()
    {
    }
		public override int StopControl()
		{
      // A zero command and zero reference are written before polling is released and the node
      // gives up control.
      this.SetLogicCommandAndReference(0, 0);
      
      var statusInfo = m_AcqUpdate.Status[this.PortNumber] as StatusAcqIdfDsi;
      // Drops only the control claim on polling; polling goes on if status updates were started
      // separately.
      statusInfo.StopControlUpdates(); 

      // Tell the internal Idf to stop DSI/DPI comms
      try
      {
        using (var task = new TaskToken())
        {
          m_controlInfo.StopControl(task);
        }
      }
      catch
      {
        // Any exception from the node gives -1, and the zero command and the polling change
        // already made stay in effect.
        return -1;
      }

			return 0;
		}

    public override int StartControl(ref int DriveControlTimeout)
    {
      var statusInfo = m_AcqUpdate.Status[this.PortNumber] as StatusAcqIdfDsi;
      statusInfo.StartControlUpdates();

      // Tell the internal Idf to start DSI/DPI comms
      bool started = true;
      try
      {
        using (var task = new TaskToken())
        {
          // DriveControlTimeout is in milliseconds and becomes whole seconds, with a floor of one:
          // 2500 gives 2 s, while 500 gives 0 and is raised to 1 s.
          m_controlInfo.StartControl(task, new TimeSpan(0, 0, Math.Max(1, DriveControlTimeout / 1000)));
        }
      }
      catch
      {
        started = false;
      }

      // The base start runs whether or not the node start succeeded, and -1 is reported only after
      // it.
      base.StartControl(ref DriveControlTimeout);

      if (started == false)
      {
        return -1;
      }

      return 0;
    }  

    public override int Reference
    {
      get
      {
        // Raw internal integer of the reference, not the scaled engineering value that
        // ReferenceText works with.
        int iValue = m_referenceInfo.InternalValue.Data.Value.Int32;
        return iValue;
      }
      set
      {
        // Any failure is raised as an exception, not a return code.
        var resultInfo = m_referenceInfo.InternalValue.SynchronousWrite(new Int32Float { Int32 = value });

        if (resultInfo.IsSuccess() == false)
        {
          throw new Exception(resultInfo.Message);
        }
      }
    }

    public override string ReferenceText
    {
      get
      {
        return m_referenceInfo.ScaledValue.Data.String;
      }
      set
      {
        Datum<double> data;
        // The text is parsed against the scaled item's format first; if parsing fails, the write
        // is skipped and the parse result's message is thrown below.
        var resultInfo = DataExtensions.TryGetData(m_referenceInfo.ScaledValue, value, DateTime.UtcNow, out data);
        if (resultInfo.IsSuccess())
        {
          resultInfo = m_referenceInfo.ScaledValue.SynchronousWrite(data.Value);
        }

        if (resultInfo.IsSuccess() == false)
        {
          throw new Exception(resultInfo.Message);
        }
      }
    }

    public override int LogicCommand
    {
      get
      {
        return (int)m_commandInfo.Data.Value;
      }
      set
      {
        m_commandInfo.SynchronousWrite((uint)value);
      }
    }

    public override int SetLogicCommandAndReference(int nLogicCommand, int nReference)
    {
      // Reference and logic command go out in one write of the node's command/reference word,
      // changing only this port's part. The reference is truncated to 16 bits, and the int
      // command is cast straight to DsiCommonCommands.
      var node = m_devInfo.Node;
      // Worked example of the 16-bit cast: an nReference of 70000 goes out as 4464, and -1 goes
      // out as 65535.
      var commandReference = node.CommandReference.Data.Value.SetPortCommand(m_devInfo.PortNumber, (DsiCommonCommands)nLogicCommand)
                                 .SetPortReference(m_devInfo.PortNumber, (ushort)nReference);
      var rm = node.CommandReference.SynchronousWrite(commandReference);

      if (rm.IsSuccess() == false)
      {
        return -1;
      }

      return 0;
    }

    public override int SetLogicCommandAndReference(int nLogicCommand, string strReference)
    {
      Datum<double> data;

      // The text passes through the scaled parse and then a scaled-to-internal conversion before
      // reaching the int overload, so text and number forms share one write path.
      var resultInfo = DataExtensions.TryGetData(m_referenceInfo.ScaledValue, strReference, DateTime.UtcNow, out data);
      if (resultInfo.IsSuccess() == false)
      {
        return -1;
      }

      Datum<Int32Float> internalData;
      if (m_referenceInfo.TryConvertScaledToInternal(data, out internalData).IsSuccess() == false)
      {
        return -1;
      }

      return SetLogicCommandAndReference(nLogicCommand, internalData.Value.Int32);
    }

    public override int LogicStatus
    {
      get
      {
        // Enum to int
        return (int)m_driveNetworkInfo.Status.Data.Value;
      }
    }

		public override string StatusText
		{
			get
			{
        return m_devInfo.StatusText.Data.Value;
      }
    }

    public override int Feedback
    {
      get
      {
        // Raw internal feedback integer; FeedbackText gives the same feedback as scaled text.
        int value = m_driveNetworkInfo.Feedback.InternalValue.Data.Value.Int32;
        return value;
      }
    }

    public override string FeedbackText
    {
      get
      {
        return m_driveNetworkInfo.Feedback.ScaledValue.Data.String;
      }
    }

	}
	#endregion
}
