/*
 * Snapshot RPI view model built from another IRpiViewModel. The increment value and feature flag
 * are copied once at construction, and the interval data is wrapped in a
 * CacheIntervalDataViewModel. Its dirty state follows the wrapped interval view model through that
 * object's PropertyChanged notifications, and RetrieveFromModel is passed on to it.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.ViewModels
{
   public class CacheRpiViewModel : IRpiViewModel
   {
      WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent
         <EventArgs>();

      public event EventHandler<EventArgs> ViewModelChanged
      {
         add {m_viewModelChangedEventArgs.Add(value);}
         remove {m_viewModelChangedEventArgs.Remove(value);}
      }

      private void ModelChangedAction(object sender, EventArgs e)
      {
         m_viewModelChangedEventArgs.Invoke(this, EventArgs.Empty);
      }

      private bool m_isDirty = false;
      private double m_rpiIncrementValue = default(double);
      private bool m_isFeatureEnabled = default(bool);

      /// <summary>
      /// The source's values are read only here, so later changes on the source are not seen by
      /// RpiIncrementValue or IsFeatureEnabled.
      /// </summary>
      public CacheRpiViewModel(IRpiViewModel rpiViewmodel)
      {
         m_rpiIncrementValue = rpiViewmodel.RpiIncrementValue;
         m_isFeatureEnabled = rpiViewmodel.IsFeatureEnabled;

         IntervalDataViewModel = new CacheIntervalDataViewModel(rpiViewmodel.IntervalDataViewModel);
         IntervalDataViewModel.PropertyChanged += IntervalDataViewModel_IntervalDataChanged;
      }
      #region IRpiViewModel Members

      public double RpiIncrementValue { get { return m_rpiIncrementValue; } }
      public bool IsFeatureEnabled { get { return m_isFeatureEnabled; } }
      public IIntervalDataViewModel IntervalDataViewModel { get; set; }

      #endregion

      #region IDataPresentationModel Members

      public void RetrieveFromModel()
      {
         IntervalDataViewModel.RetrieveFromModel();
      }

      /// <summary>
      /// Writes nothing back, so a commit through this view model leaves the source unchanged.
      /// </summary>
      public void UpdateToModel()
      {
      }

      public bool IsDirty()
      {
         return this.m_isDirty;
      }

      #endregion

      #region IValidationRulesSource Members
      /// <summary>
      /// Reports null rather than an empty sequence, so any caller enumerating Rules must check for
      /// null first.
      /// </summary>
      public IEnumerable<IValidationRule> Rules => null;
      #endregion

      /// <summary>
      /// Copies the child's IsDirty on each property change, so IsDirty here reflects the child as
      /// of its last notification.
      /// </summary>
      private void IntervalDataViewModel_IntervalDataChanged(object sender, EventArgs e)
      {
         this.m_isDirty = IntervalDataViewModel.IsDirty();
      }
   }
}
