/*
 * Wraps one DSI module as a status event port, named from the module's device info and offering a
 * single status event model for its fault queue. The constructor creates a MultiUpdater on the
 * owning node with polling off, then resolves the module's help file location and device info. It
 * hands that updater to the event model it creates, so the model's data items poll on this class's
 * schedule. EnableLiveUpdates and DisableLiveUpdates switch the shared updater between 500 ms and
 * an infinite interval.
 */
using System;
using System.Collections.ObjectModel;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Faults;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;

namespace LORLEVEX.DefaultPresentationBuilders.DsiNode.StatusEvents
{
   public class DsiStatusEventPortModel : IStatusEventPort
   {
      #region Properties

      #region IStatusEventPort

      public string PortName
      {
         get { return m_deviceInfo.FamilyText; }
      }

      public int PortNumber
      {
         get { return m_deviceInfo.PortNumber; }
      }

      public ObservableCollection<IStatusEventModel> StatusEventModels
      {
         get { return m_statusEventModels; }
      }

      #endregion

      #endregion

      #region Variables

      private const double m_TimeInterval = 500;
      private readonly ObservableCollection<IStatusEventModel> m_statusEventModels = new ObservableCollection<IStatusEventModel>();
      private IStdDriveDeviceInfoClass m_deviceInfo;
      private string m_helpFilePath;
      private Module m_port;
      private MultiUpdater m_updater;

      #endregion

      #region Construction

      public DsiStatusEventPortModel(Module port)
      {
         // The updater must exist before LoadStatusEventModels, since the event model subscribes
         // to it and registers its items in its constructor.
         InitializeMultiUpdater((IDsiNode)port.Node);
         m_port = port;
         // The casts require the module's node to be an IDsiNode and throw otherwise.
         m_helpFilePath = ((IDsiNode)m_port.Node).GetDeviceHelpLocation((DraroVioId)m_port.ModuleId);
         m_deviceInfo = m_port.Data.GetValue<IStdDriveDeviceInfoClass>();
         LoadStatusEventModels();
      }

      #endregion

      #region Member Functions

      #region IStatusEventPort

      private void InitializeMultiUpdater(IDsiNode node)
      {
         m_updater = new MultiUpdater(node);
         m_updater.CallbackData = CallbackData.OnlyChanged;
         // Polling stays off until EnableLiveUpdates is called.
         m_updater.UpdateInterval = System.Threading.Timeout.InfiniteTimeSpan;
      }

      private void LoadStatusEventModels()
      {
         m_statusEventModels.Clear();
         var faults = m_port.Data.GetValue<IDsiFaultsClass>();
         // The drive flag decides whether the event model labels its entries as faults or as
         // events.
         bool isDrive = ((IDsiNode)m_port.Node).IsDrive(m_port.ModuleId);
         m_statusEventModels.Add(new DsiStatusEventModel(faults, m_helpFilePath, isDrive, m_updater));
      }

      public void EnableLiveUpdates()
      {
         // 500 ms from m_TimeInterval; every model sharing this updater is polled at that rate.
         m_updater.UpdateInterval = TimeSpan.FromMilliseconds(m_TimeInterval);
      }
      public void DisableLiveUpdates()
      {
         m_updater.UpdateInterval = System.Threading.Timeout.InfiniteTimeSpan;
      }

      #endregion

      #endregion
   }
}
