using System ;
using System.Collections.Generic ;
using System.Timers ;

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
	////////////////////////////////////////////////////////////////////////////
	// ACQUISITION COLLECTION CLASS 
	////////////////////////////////////////////////////////////////////////////
	#region StatusAcqCollectionIDF
	internal class StatusAcqCollectionIdfDsi : StatusAcquisitionCollection
	{
		// Constructor
		internal StatusAcqCollectionIdfDsi(IList<StatusAcquisition> list)
      : base(list)
    {
    }

    // Indexer
    public override StatusAcquisition this[int nPortValue]
    {
      get
      {
        // Valid ports run from 0 to Count - 1; anything outside throws rather than returning null,
        // unlike the control collection.
        if (nPortValue < 0 || nPortValue >= Count)
        {
          throw new System.ArgumentException();
        }
        return Items[nPortValue];
      }
    }
	}

	#endregion

	////////////////////////////////////////////////////////////////////////////
	// INDIVIUUAL STATUS ACQUISITION PACKAGE CLASS 
	////////////////////////////////////////////////////////////////////////////
	#region StatusAcq

	internal class StatusAcqIdfDsi : StatusAcquisition
	{
    AcquisitionUpdateIDFDsi m_AcqUpdate;
		IDsiDeviceInfoClass m_devInfo ;

    IStdDriveStatusValue m_statusInfo;
    IDsiStatusText m_statusTextInfo;
    IStdDriveRefFdbkItem m_feedbackInfo;
    MultiUpdater m_listenUpdates;

    string m_statusText = String.Empty;
    bool m_StatusRunning = false;
    bool m_ControlRunning = false;

    int m_status = 0;
    int m_feedback = 0;

		internal StatusAcqIdfDsi(AcquisitionUpdateIDFDsi acqUpdate, IDsiDeviceInfoClass devInfo)
      : base(acqUpdate.DeviceAccess, (int) devInfo.PortNumber)
    {
			m_AcqUpdate = acqUpdate;
			m_devInfo = devInfo;
            
      // Polls every 500 ms. The same TimedUpdates object serves both status polling and control,
      // so its start and stop are reference-gated by the two running flags below.
      // The node's updaters read (TimedUpdates) and listen (m_listenUpdates); both wait at an
      // infinite interval until StartUpdates sets the 500 ms one.
      this.TimedUpdates = new MultiUpdater(devInfo.Node) { UpdateInterval = ThreadInvoker.InfiniteTimeout, MessagePriority = MessagePriority.High, CallbackData = CallbackData.AllReturned };
      m_listenUpdates = new MultiUpdater(devInfo.Node) { UpdateInterval = ThreadInvoker.InfiniteTimeout, MessagePriority = MessagePriority.High, CallbackData = CallbackData.AllReturned };

      IDsiControlIoClass controlIo = devInfo.Owner.Data.GetValue<IDsiControlIoClass>();
      m_statusInfo = controlIo.Status;
      m_feedbackInfo = controlIo.Feedback;
      m_statusTextInfo = devInfo.StatusText;

      // Status bits and feedback are listened to, not read, because another read brings them in;
      // status text and the node's combined status/feedback are actively read.
      m_listenUpdates.Items.Add(m_statusInfo);
      m_listenUpdates.Items.Add(m_feedbackInfo.InternalValue);

      this.TimedUpdates.Items.Add(devInfo.Node.StatusFeedback);
      this.TimedUpdates.Items.Add(m_statusTextInfo);

      this.TimedUpdates.Update += TimedUpdates_Update;
      m_listenUpdates.Update += TimedUpdates_Update;
    }

    internal protected MultiUpdater TimedUpdates { get; private set; }

    internal void Dispose()
    { 
      this.TimedUpdates.Close();
      m_listenUpdates.Close();
    }

    /// <summary>
    /// Called when any of the owned update values is read.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void TimedUpdates_Update(object sender, UpdaterEventArgs e)
    {
      // Set when any of the three watched sources arrived in this batch; updates from other
      // sources leave the cached values untouched and fire nothing.
      bool statusChanged = false;

      foreach (UpdateInfo updateCompleted in e.CurrentUpdates)
      {
        // Get everyone's latest real-time.
        if (updateCompleted.ChangingData == m_statusInfo)
        {
          m_status = (int)((Datum<uint>)updateCompleted.Data).Value;
          statusChanged = true;
        }
        else if (updateCompleted.ChangingData == m_statusTextInfo)
        {
          m_statusText = updateCompleted.Data.String;
          statusChanged = true;
        }
        else if (updateCompleted.ChangingData == m_feedbackInfo.InternalValue)
        {
          m_feedback = m_feedbackInfo.InternalValue.Data.Value.Int32;
          statusChanged = true;
        }
      }

      if (statusChanged == false) return; // Other cases that don't interest us.

      // The feedback text is the model's scaled value of the feedback just read; with none, no
      // event is raised for this batch.
      Datum<double> scaledData = m_feedbackInfo.ScaledValue.Data;
      if (scaledData == null)
      {
        return;
      }

      // Both raw and scaled feedback are reported, together with the last known status and text,
      // including values that did not change in this batch.
      m_AcqUpdate.FireStatusFeedbackUpdate(new StatusFeedbackEventArgs((int)m_devInfo.PortNumber, m_status, m_statusText, m_feedback, scaledData.String));
    }
		// OK, we now have a TimedUpdates object that monitors the 3 resources we want to monitor.
		// It starts when needed and stops when not.

		public override int StartUpdates()
		{
      // The flag is set under the lock so a concurrent StopControlUpdates sees it and does not
      // stop the shared timer.
      lock (this)
      {
				m_StatusRunning = true;
			}

      // Delegates to the TimedUpdates class.
      this.TimedUpdates.UpdateInterval = m_listenUpdates.UpdateInterval = new TimeSpan(0, 0, 0, 0, 500);

      return 0;
    }

    internal void StartControlUpdates()
    {
      lock (this)
      {
        m_ControlRunning = true;
      }

      // Delegates to the TimedUpdates class.
      this.TimedUpdates.UpdateInterval = m_listenUpdates.UpdateInterval = new TimeSpan(0, 0, 0, 0, 500);

    }

		public override int StopUpdates()
		{
      lock (this)
      {
        // Updates stop only when neither status nor control still needs them. Clearing one flag
        // never stops polling the other side relies on.
        m_StatusRunning = false;
        // Don't stop Timed Updates while control is running!
        if (m_StatusRunning == false && m_ControlRunning == false)
        {
          // Delegates to the TimedUpdates class.
          this.TimedUpdates.UpdateInterval = m_listenUpdates.UpdateInterval = ThreadInvoker.InfiniteTimeout;
        }
      }

      return 0;
    }

    internal void StopControlUpdates()
    {
			lock (this)
			{
        m_ControlRunning = false;
        // Don't stop Timed Updates while status is running!
        if (m_StatusRunning == false && m_ControlRunning == false)
        {
          // Delegates to the TimedUpdates class.
          this.TimedUpdates.UpdateInterval = m_listenUpdates.UpdateInterval = ThreadInvoker.InfiniteTimeout;
				}
			}
		}

		public override int GetStatusText(out string strStatusText)
     {
       strStatusText = String.Empty;
 
      // Does a fresh synchronous read instead of returning the cached m_statusText, so it works
      // even when timed updates are stopped.
      var rm = m_devInfo.StatusText.SynchronousRead();

      if (!rm.Result.IsSuccess())
      {
        return -1;
      }

      strStatusText = rm.Data.Value;

      return 0;
		} 
	}
	#endregion

}
