/*
 * Shows the live feedback value, units, fault flag and status text of a DSI node's primary module.
 * The constructor first reads each value once from the control IO and device info. It then
 * registers those data items, plus the reference feedback definition, with a MultiUpdater set to
 * report changed data. Each update batch is matched by data interface to the property it
 * refreshes, and one PropertyChanged is raised per refreshed property. Polling is switched on and
 * off by setting the updater interval to 500 ms or to infinite.
 */
using System;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.DSI.ControlIo;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Utilities;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.DefaultPresentationBuilders.DsiNode.DeviceStatus
{
   public class DsiPresentationModel_DeviceStatus : IRepositoryItem, IFeedbackStatus
   {
      #region Variables

      private IDsiNode m_node;
      private IDsiControlIoClass m_controlIo;
      /// <summary>
      /// Polls the registered items on the node; its interval is set by EnableUpdates and
      /// DisableUpdates.
      /// </summary>
      private MultiUpdater m_updater;

      #endregion

      #region Construction

      public DsiPresentationModel_DeviceStatus(IDsiNode node)
      {
         m_node = node;
         // Kept in a field so the initial reads and the updater registrations use the same control
         // IO object.
         m_controlIo = m_node.PrimaryModule.ControlIo;
         InitializeProperties();
         InitializeUpdaters();
      }

      #endregion

      #region Member Functions

      private void InitializeProperties()
      {
         IsOnline = !m_node.Connection.IsOffline();
         FeedbackUnits = m_controlIo.Feedback.Units.Data.String;
         FeedbackValue = m_controlIo.Feedback.ScaledValue.Data.String;
         // True whenever the Faulted bit is set in the common status flags, whatever other bits
         // are set.
         IsFaulted = m_controlIo.DsiCommonStatus.Data.Value.HasFlag(DsiCommonStatuses.Faulted);
         Status = m_node.PrimaryModule.DeviceInfo.StatusText.Data.String;
      }

      private void InitializeUpdaters()
      {
         m_updater = new MultiUpdater(m_node);
         m_updater.Items.Add(m_controlIo.Feedback.ScaledValue);
         m_updater.Items.Add(m_controlIo.Feedback.Units);
         m_updater.Items.Add(m_node.PrimaryModule.DeviceInfo.StatusText);
         m_updater.Items.Add(m_controlIo.DsiCommonStatus);
         m_updater.Items.Add(m_controlIo.ReferenceFeedback);
         m_updater.CallbackData = CallbackData.OnlyChanged;
         m_updater.Update += GetLiveUpdates;
      }

      private void GetLiveUpdates(object sender, UpdaterEventArgs e)
      {
         foreach (var updatedItem in e.CurrentUpdates)
         {
            // Items are told apart by data interface: a double-typed value is taken as the
            // feedback value, a string-typed one as the units.
            if (updatedItem.ChangingData is IStdDriveRefFdbkDataValue<double>)
            {
               FeedbackValue = updatedItem.ChangingData.Data.String;
               // The event is raised with a null sender, not with this model.
               this.PropertyChanged?.Invoke(null, new System.ComponentModel.PropertyChangedEventArgs("FeedbackValue"));
            }
            if (updatedItem.ChangingData is IStdDriveRefFdbkDataValue<string>)
            {
               FeedbackUnits = updatedItem.ChangingData.Data.String;
               this.PropertyChanged?.Invoke(null, new System.ComponentModel.PropertyChangedEventArgs("FeedbackUnits"));
            }
            if (updatedItem.ChangingData is IDsiStatusText)
            {
               Status = updatedItem.ChangingData.Data.String;
               this.PropertyChanged?.Invoke(null, new System.ComponentModel.PropertyChangedEventArgs("Status"));
            }
            // The whole status word is re-tested, so IsFaulted follows the Faulted bit and ignores
            // changes to other bits.
            if (updatedItem.ChangingData is IDsiCommonStatusValue)
            {
               IsFaulted = (updatedItem.ChangingData as IDsiCommonStatusValue).Data.Value.HasFlag(
                  DsiCommonStatuses.Faulted);
               this.PropertyChanged?.Invoke(null, new System.ComponentModel.PropertyChangedEventArgs("IsFaulted"));
            }
            // For a reference feedback definition change, the shown value is re-read from the
            // control IO's scaled value instead of from the changed item.
            if (updatedItem.ChangingData is IDsiRefFdbkDefinitionValue)
            {
               FeedbackValue = m_controlIo.Feedback.ScaledValue.Data.String;
               this.PropertyChanged?.Invoke(null, new System.ComponentModel.PropertyChangedEventArgs("FeedbackValue"));
            }
         }
      }

      #region IFeedBackStatus
      public void EnableUpdates()
      {
         m_updater.UpdateInterval = TimeSpan.FromMilliseconds(500);
      }

      public void DisableUpdates()
      {
         // An infinite interval stops polling but keeps the items and handler registered, so
         // EnableUpdates can resume it.
         m_updater.UpdateInterval = System.Threading.Timeout.InfiniteTimeSpan;
      }

      public string FeedbackUnits { get; private set; }
      public string FeedbackValue { get; private set; }
      public bool IsFaulted { get; private set; }
      /// <summary>
      /// Set once from the connection state; live updates do not touch it.
      /// </summary>
      public bool IsOnline { get; private set; }
      public string Status { get; private set; }
      #endregion

      public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
      #endregion
   }
}
