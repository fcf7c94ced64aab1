/*
 * View model for a requested packet interval that owns a DefaultIntervalDataViewModel built over
 * the model's IntervalData. The interval child raises PropertyChanged on each edit, and this class
 * copies the child's dirty flag at that moment. The increment value and feature flag are read live
 * from the model. Load and commit are passed on to the child, and model change notifications are
 * re-raised as ViewModelChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.ViewModels
{
   public class DefaultRpiViewModel : IRpiViewModel
   {
      private IRequestedPacketInterval m_model;
      private bool m_isDirty = false;

      private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent
         <EventArgs>();

      public event EventHandler<EventArgs> ViewModelChanged
      {
         add {m_viewModelChangedEventArgs.Add(value);}
         remove {m_viewModelChangedEventArgs.Remove(value);}
      }

      public DefaultRpiViewModel( IRequestedPacketInterval model)
      {
         m_model = model;
         IntervalDataViewModel = new DefaultIntervalDataViewModel(model.IntervalData);
         IntervalDataViewModel.PropertyChanged += IntervalDataViewModel_PropertyChanged;
         m_model.ModelChanged += ModelChangedAction;
      }

      private void IntervalDataViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         // The child built in the constructor sets its flag before notifying, so after an Interval
         // edit this reads true.
         this.m_isDirty = IntervalDataViewModel.IsDirty();
      }

      private void ModelChangedAction(object sender, EventArgs e)
      {
         m_viewModelChangedEventArgs.Invoke(this, EventArgs.Empty);
      }
      #region IRpiViewModel Members

      public double RpiIncrementValue { get { return m_model.RpiIncrementValue; } }
      public bool IsFeatureEnabled { get { return m_model.IsFeatureEnabled; } }
      public IIntervalDataViewModel IntervalDataViewModel { get; set; }

      #endregion

      #region IDataPresentationModel Members

      public void RetrieveFromModel()
      {
         IntervalDataViewModel.RetrieveFromModel();
      }

      /// <summary>
      /// Clears this flag and the child's. The child raises no notification when clearing, so the
      /// mirrored flag is not recomputed.
      /// </summary>
      public void UpdateToModel()
      {
         m_isDirty = false;
         IntervalDataViewModel.UpdateToModel();
      }

      public bool IsDirty()
      {
         return m_isDirty;
      }

      #endregion

      #region IValidationRulesSource Members

      public IEnumerable<Utilities.WPF.IValidationRule> Rules => m_model.Rules;

      #endregion
   }
}
