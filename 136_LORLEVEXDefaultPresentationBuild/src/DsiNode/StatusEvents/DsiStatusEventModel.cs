/*
 * Presents the fault or event queue of one DSI module, plus its status text, for display. At
 * construction it builds one entry model per fault slot into a complete list and copies the
 * entries with a nonzero code into the observable list the UI binds to. It then subscribes to the
 * caller's MultiUpdater and registers the status text and every fault item with it. On each
 * update, a changed status text replaces Status; a changed fault refreshes its entry, rebuilds the
 * visible list and swaps it in when it differs. Clearing writes true to a clear item
 * asynchronously and shows an error message on failure.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LORLEVEX.DefaultPresentationBuilders.Properties;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Faults;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.DefaultPresentationBuilders.DsiNode.StatusEvents
{
   // This class transfers the data from the model to the presenation layer
   public class DsiStatusEventModel : NotifyPropertyChanged, IStatusEventModel
   {
      #region Properties

      #region IStatusEventModel

      public ObservableCollection<IEventEntryModel> EventEntryModels
      {
         get { return m_eventEntryModels; }
      }

      public bool IsClearQueueVisible
      {
         // Visible only while the clear-queue item reports it can be written.
         get { return m_faults.ClearFaultQueue.CanWrite.IsSuccess(); }
      }

      public bool IsClearStatusVisible
      {
         get { return m_faults.ClearFaults.CanWrite.IsSuccess(); }
      }

      public string Status
      {
         get { return m_statusText; }
         private set
         {
            m_statusText = value;
            RaisePropertyChanged("Status");
         }
      }

      public string StatusEventType
      {
         // Drive modules label their entries as faults, other modules as events; the same label is
         // passed to each entry model.
         get { return m_isDrive ? Resources.Faults : Resources.Events; }
      }

      public string TripInstance
      {
         // Always empty, matching IsTripInstanceSupported being false.
         get { return string.Empty; }
      }

      #endregion

      public bool IsStatusSupported { get; private set; }

      public bool IsTripInstanceSupported { get; private set; }

      #endregion

      #region Variables

      private readonly ObservableCollection<IParameterStatusEventModel> m_parameterStatusEventModels =
         new ObservableCollection<IParameterStatusEventModel>();

      /// <summary>
      /// UpdateFaults looks entries up here by position FaultNumber - 1, relying on m_faults.Faults
      /// enumerating in fault-number order; zero-code entries stay here but are hidden.
      /// </summary>
      private IList<DsiEventEntryModel> m_completeListOfEventEntryModels = new List<DsiEventEntryModel>();
      /// <summary>
      /// The visible subset of the complete list; live updates replace it with a new collection
      /// instead of editing it.
      /// </summary>
      private ObservableCollection<IEventEntryModel> m_eventEntryModels = new ObservableCollection<IEventEntryModel>();

      #endregion

      #region Construction

      public DsiStatusEventModel(IDsiFaultsClass faults, string helpFilePath, bool isDrive, MultiUpdater updater)
      {
         // Fault data must be loaded first, because AddItemsToUpdater reads m_faults.
         InitializeFaultData(faults, helpFilePath, isDrive);
         m_updater = updater;
         m_updater.Update += Update_FromLiveData;
         AddItemsToUpdater(m_updater);
      }

      #endregion

      #region Member Functions

      private void InitializeFaultData(IDsiFaultsClass faults, string helpFilePath, bool isDrive)
      {
         m_faults = faults;
         m_helpFilePath = helpFilePath;
         m_isDrive = isDrive;
         // The initial status uses the data's Value, while live updates use Data.String.
         Status = m_faults.DeviceInfo.StatusText.Data.Value;
         IsStatusSupported = true;
         IsTripInstanceSupported = false;
         LoadEventEntryModels();
      }

      public void ClearQueue()
      {
         ClearQueueAction();
      }

      /// <summary>
      /// async void: the write is awaited and checked here, and ClearQueue gets nothing back, so
      /// callers cannot await completion or see the result.
      /// </summary>
      private async void ClearQueueAction()
      {
         var result = await DataExtensions.WriteAsync(m_faults.ClearFaultQueue, true);
         ValidateResult(result);
      }

      public void ClearStatus()
      {
         ClearStatusAction();
      }

      private async void ClearStatusAction()
      {
         var result = await DataExtensions.WriteAsync(m_faults.ClearFaults, true);
         ValidateResult(result);
      }

      private void ValidateResult(Result result)
      {
         if (!result.IsSuccess())
         {
            // A failed write is reported to the user in a message box; nothing is retried.
            BasicMessageHelper.ShowMessageBox(new ErrorMessage(result));
         }
      }

      private void LoadEventEntryModels()
      {
         m_eventEntryModels.Clear();
         foreach (var kvp in m_faults.Faults)
         {
            var entryModel = new DsiEventEntryModel(kvp.Value, StatusEventType, m_helpFilePath);
            m_completeListOfEventEntryModels.Add(entryModel);
            // Example: slots with codes 0, 12 and 0 give three entries in the complete list but
            // only the code-12 entry in the visible list.
            if (IsValidEntry(entryModel))
            {
               m_eventEntryModels.Add(entryModel);
            }
         }
      }

      private void AddItemsToUpdater(MultiUpdater updater)
      {
         updater.Items.Add(m_faults.DeviceInfo.StatusText);
         // Fault items are registered here at construction; StartUpdates adds them again and
         // StopUpdates removes them.
         updater.Items.AddRange(m_faults.Faults.Values);
      }

      private void Update_FromLiveData(object sender, UpdaterEventArgs e)
      {
         foreach (var updatedItem in e.CurrentUpdates)
         {
            UpdateStatus(updatedItem);
            UpdateFaults(updatedItem);
         }
      }

      private void UpdateStatus(UpdateInfo updatedStatus)
      {
         if (updatedStatus.ChangingData.RefEquals(m_faults.DeviceInfo.StatusText))
         {
            Status = updatedStatus.ChangingData.Data.String;
         }
      }

      private void UpdateFaults(UpdateInfo updatedFault)
      {
         DsiEventEntryModel model = null;

         // Items that are not faults, such as the status text, leave this method at the null
         // check.
         var fault = updatedFault.ChangingData as IDsiFault;
         if (fault.IsNull())
         {
            return;
         }

         // Example: FaultNumber 3 reads the entry at index 2 of the complete list.
         m_completeListOfEventEntryModels.TryGetAt(fault.FaultNumber - 1, out model);

         if (model.IsNull())
         {
            return;
         }

         model.UpdateInfo(fault);
         // Rebuilding from the complete list lets an entry whose code became zero drop out and one
         // that became nonzero appear in its slot order.
         var updatedList = new ObservableCollection<IEventEntryModel>(
            m_completeListOfEventEntryModels.Where(a => IsValidEntry(a)));

         // SequenceEqual compares entries in order with their default equality, so the collection
         // is replaced and EventEntryModels raised only when membership or order changed.
         if (!updatedList.SequenceEqual(m_eventEntryModels))
         {
            m_eventEntryModels = updatedList;
            RaisePropertyChanged("EventEntryModels");
         }
      }

      private bool IsValidEntry(DsiEventEntryModel fault)
      {
         return (fault.Code != 0);
      }

      public void StartUpdates()
      {
         // The status text stays registered whether or not fault updates are running.
         m_updater.Items.AddRange(m_faults.Faults.Values);
      }

      public void StopUpdates()
      {
         foreach (var fault in m_faults.Faults.Values)
         {
            m_updater.Items.Remove(fault);
         }
      }

      #endregion

      #region Variables

      private IDsiFaultsClass m_faults;
      private string m_helpFilePath;
      private bool m_isDrive;
      private string m_statusText;
      private MultiUpdater m_updater;

      #endregion
   }
}
