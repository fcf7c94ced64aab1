using System ;
using System.Collections.Generic ;
using System.Timers ;

using ZenmeTro ;
using RA.IDF.DataModel ;
using RA.IDF.BasicObjects ;
using RA.IDF.Utilities ;
using RA.IDF.StdDrive.DPI ;
using RA.IDF.StdDrive.DSI ;
using RA.IDF.Comm.Message ;
using RA.IDF.GUI.IBaseUserControl ;
using RA.IDF.GUI.ParameterEditor.IGenericParameterEditor ;
using RA.IDF.GUI.ParameterEditor.IStdDriveParameterEditor ;
using RA.IDF.GUI.ParameterEditor.DpiParameterEditor ;
using RA.IDF.GUI.ParameterEditor.DsiParameterEditor ;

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
		IDsiDeviceInfo m_devInfo ;

    IDsiStatus m_statusInfo;
    IDsiStatusText m_statusTextInfo;
    IDsiFeedback m_feedbackInfo;

    string m_statusText = String.Empty;
    bool m_StatusRunning = false;
    bool m_ControlRunning = false;

    int m_status = 0;
    int m_feedback = 0;

		internal StatusAcqIdfDsi(AcquisitionUpdateIDFDsi acqUpdate, IDsiDeviceInfo devInfo)
      : base(acqUpdate.DeviceAccess, (int) devInfo.Port)
    {
			m_AcqUpdate = acqUpdate;
			m_devInfo = devInfo;
            
      // Polls every 500 ms. The same TimedUpdates object serves both status polling and control,
      // so its start and stop are reference-gated by the two running flags below.
      this.TimedUpdates = new TimedUpdates(
        new TimeSpan(0, 0, 0, 0, 500),
        MessagePriority.Send,
        DataInvalidation.Immediate,
        CallbackData.Sequential,
        CallbackFrequency.Frequent);

      m_statusInfo = devInfo.Owner.Data_GetValue<IDsiDriveNetworkIo>().StatusBits;
      m_feedbackInfo = m_statusInfo.Owner.Feedback;
      m_statusTextInfo = devInfo.StatusText;

      // Status bits and feedback are listened to, not read, because another read brings them in;
      // status text and the node's combined status/feedback are actively read.
      this.TimedUpdates.ListenUpdates.Add(m_statusInfo);
      this.TimedUpdates.ListenUpdates.Add(m_feedbackInfo.InternalValue);

      this.TimedUpdates.ReadUpdates.Add((devInfo.Node as IDsiNode).StatusFeedback);
      this.TimedUpdates.ReadUpdates.Add(m_statusTextInfo);

      this.TimedUpdates.Update += TimedUpdates_Update;
    }

    internal protected TimedUpdates TimedUpdates { get; private set; }

    internal void Dispose()
    { 
      this.TimedUpdates.Dispose();
    }

    /// <summary>
    /// Called when any of the owned update values is read.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void TimedUpdates_Update(object sender, TimedUpdateEventArgs e)
    {
      // Set when any of the three watched sources arrived in this batch; updates from other
      // sources leave the cached values untouched and fire nothing.
      bool statusChanged = false;

      foreach (TimedUpdateInfo updateCompleted in e.CurrentUpdates)
      {
        // Get everyone's latest real-time.
        if (updateCompleted.DataSource == m_statusInfo)
        {
          m_status = (int)updateCompleted.Data.Value_Integer;                    
          statusChanged = true;
        }
        else if (updateCompleted.DataSource == m_statusTextInfo)
        {
          m_statusText = updateCompleted.Data.Value_String;
          statusChanged = true;
        }
        else if (updateCompleted.DataSource == m_feedbackInfo.InternalValue)
        {
          m_feedback = (int)updateCompleted.Data.Value_Integer;
          statusChanged = true;
        }
      }

      if (statusChanged == false) return; // Other cases that don't interest us.

      KindredData<DsiInternalValue> internalData;

      KindredData<DsiScaledValue> scaledData;

      // Rebuilds the feedback from the cached internal value, truncated to 16 bits. For example,
      // 70000 becomes 4464. It is stamped with the interval start so the scaled conversion uses
      // that moment's scaling.
      internalData = m_feedbackInfo.GetFullInternalData(new DsiInternalValue((ushort)m_feedback, m_feedbackInfo.Descriptor.ParameterType), e.IntervalStart);

      { // Convert to scaled value using last internal
        // If scaling fails, no event is raised for this batch even though status or text may have
        // changed.
        if (!m_feedbackInfo.TryConvertInternalToScaled(internalData, out scaledData).IsSuccess)
        {
          return;
        }
      }

      // Both raw and scaled feedback are reported, together with the last known status and text,
      // including values that did not change in this batch.
      m_AcqUpdate.FireStatusFeedbackUpdate(new StatusFeedbackEventArgs((int)m_devInfo.Port, m_status, m_statusText, m_feedback, scaledData.Value_String));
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
      this.TimedUpdates.StartUpdates();

      return 0;
    }

    internal void StartControlUpdates()
    {
      lock (this)
      {
        m_ControlRunning = true;
      }

      // Delegates to the TimedUpdates class.
      this.TimedUpdates.StartUpdates();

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
          this.TimedUpdates.StopUpdates();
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
          this.TimedUpdates.StopUpdates();
				}
			}
		}

		public override int GetStatusText(out string strStatusText)
     {
       strStatusText = String.Empty;
 
      // Does a fresh synchronous read instead of returning the cached m_statusText, so it works
      // even when timed updates are stopped.
      var rm = m_devInfo.StatusText.SynchronousRead(MessagePriority.Send);

      if (rm.ResultInfo.IsSuccess == false)
      {
        return -1;
      }

      strStatusText = rm.ResponseData.Value_Data;

      return 0;
		} 
	}
	#endregion

}
