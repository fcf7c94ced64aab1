/*
 * Tracks live feedback and status for one drive port module of a DSI node, as the per-port item
 * held by the multi-device model. The constructor resolves the port's control IO and device info
 * through the module's data and records the connection state. It registers the watched items with
 * a MultiUpdater on the owning node, then reads the current values, port number and family text.
 * Update batches are dispatched by data interface to the matching property, each followed by a
 * notification through the NotifyPropertyChanged base. GoOnline and GoOffline let callers set the
 * online flag directly.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.ControlIo;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.DefaultPresentationBuilders.DsiNode.DeviceStatus
{
   public class MultiDeviceStatus : NotifyPropertyChanged, IFeedbackStatusPort
   {
      #region Variables

      public event EventHandler<EventArgs> ModelChanged
      {
         add
         {
         }
         remove
         {
         }
      }

      private IModule m_port;
      private IDsiControlIoClass m_controlIo;
      private MultiUpdater m_updater;

      #endregion

      #region Construction

      public MultiDeviceStatus(IModule port)
      {
         m_port = port;
         m_controlIo = port.Data.GetValue<IDsiControlIoClass>();
         IsOnline = !m_port.Node.Connection.IsOffline();
         InitializeUpdaters();
         FeedbackUnits = m_controlIo.Feedback.Units.Data.String;
         FeedbackValue = m_controlIo.Feedback.ScaledValue.Data.String;
         IsFaulted = m_controlIo.DsiCommonStatus.Data.Value.HasFlag(DsiCommonStatuses.Faulted);
         var deviceInfo = port.Data.GetValue<IDsiDeviceInfoClass>();
         Status = deviceInfo.StatusText.Data.String;
         // PortNum is the key under which the multi-device model stores this item and looks it up
         // again in its change handler.
         PortNum = deviceInfo.PortNumber;
         PortDescription = deviceInfo.FamilyText;
      }

      #endregion

      #region Member Functions

      private void InitializeUpdaters()
      {
         m_updater = new MultiUpdater(m_port.Node);
         m_updater.Items.Add(m_controlIo.Feedback.ScaledValue);
         m_updater.Items.Add(m_controlIo.Feedback.Units);
         m_updater.Items.Add(m_controlIo.ReferenceFeedback);
         // The device info is looked up again from module data, since this class keeps no field
         // for it.
         m_updater.Items.Add(m_port.Data.GetValue<IDsiDeviceInfoClass>().StatusText);
         m_updater.Items.Add(m_controlIo.DsiCommonStatus);
         m_updater.CallbackData = CallbackData.OnlyChanged;
         m_updater.Update += GetLiveUpdates;
      }

      private void GetLiveUpdates(object sender, UpdaterEventArgs e)
      {
         foreach (var updatedItem in e.CurrentUpdates)
         {
            // Items are recognised by data interface: a double-typed value is the scaled feedback,
            // a string-typed value the units.
            if (updatedItem.ChangingData is IStdDriveRefFdbkDataValue<double>)
            {
               FeedbackValue = (updatedItem.ChangingData as IStdDriveRefFdbkDataValue<double>).Data.String;
               RaisePropertyChanged("FeedbackValue");
            }
            // A definition change re-reads the scaled value from the control IO rather than using
            // the changed item; because the checks are separate ifs, an item matching several
            // interfaces updates each matching property.
            if (updatedItem.ChangingData is IDsiRefFdbkDefinitionValue)
            {
               FeedbackValue = m_controlIo.Feedback.ScaledValue.Data.String;
               RaisePropertyChanged("FeedbackValue");
            }
            if (updatedItem.ChangingData is IStdDriveRefFdbkDataValue<string>)
            {
               FeedbackUnits = updatedItem.ChangingData.Data.String;
               RaisePropertyChanged("FeedbackUnits");
            }
            if (updatedItem.ChangingData is IDsiStatusText)
            {
               Status = updatedItem.ChangingData.Data.String;
               RaisePropertyChanged("Status");
            }
            // Only the Faulted bit of the status word is kept, so a change in other bits still
            // raises IsFaulted with an unchanged value.
            if (updatedItem.ChangingData is IDsiCommonStatusValue)
            {
               IsFaulted = (updatedItem.ChangingData as IDsiCommonStatusValue).Data.Value.HasFlag(
                  DsiCommonStatuses.Faulted);
               RaisePropertyChanged("IsFaulted");
            }
         }
      }

      #region IFeedBackStatus

      public void EnableUpdates()
      {
         // Polls every 500 ms, the same period the single-device model and the status event port
         // model use.
         m_updater.UpdateInterval = TimeSpan.FromMilliseconds(500);
      }

      public void DisableUpdates()
      {
         // An infinite interval stops polling while the items stay registered for a later
         // EnableUpdates.
         m_updater.UpdateInterval = System.Threading.Timeout.InfiniteTimeSpan;
      }

      #endregion

      #region IFeedbackStatusPort

      public string FeedbackUnits { get; private set; }
      public string FeedbackValue { get; private set; }
      public bool IsFaulted { get; private set; }
      /// <summary>
      /// Set from the connection state at construction, and afterwards only through GoOnline and
      /// GoOffline.
      /// </summary>
      public bool IsOnline { get; private set; }
      public string PortDescription { get; private set; }
      public int PortNum { get; private set; }
      public string Status { get; private set; }
      #endregion

      #region IOnline

      public void GoOffline()
      {
         // Only the flag and its notification change; the connection and the updater are left as
         // they are.
         IsOnline = false;
         RaisePropertyChanged("IsOnline");
      }

      public void GoOnline()
      {
         IsOnline = true;
         RaisePropertyChanged("IsOnline");
      }

      #endregion

      #endregion
   }
}
