/*
 * View model for a nullable interval value and its limits and precision, all read live from an
 * IIntervalData model. Setting Interval writes the model at once, marks the view model dirty and
 * raises PropertyChanged, which is how owning RPI view models learn to refresh their own dirty
 * state. UpdateToModel only clears the flag, and model change notifications are re-raised as
 * ViewModelChanged.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using System.Diagnostics.CodeAnalysis;

namespace LORLEVEX.PresentationModels.ViewModels
{
   [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
   public class DefaultIntervalDataViewModel : NotifyPropertyChanged, IIntervalDataViewModel
   {
      private IIntervalData m_model;
      private bool m_isDirty = false;

      private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent
         <EventArgs>();

      public event EventHandler<EventArgs> ViewModelChanged
      {
         add {m_viewModelChangedEventArgs.Add(value);}
         remove {m_viewModelChangedEventArgs.Remove(value);}
      }

      public DefaultIntervalDataViewModel(IIntervalData model)
      {
         m_model = model;
         m_model.ModelChanged += ModelChangedAction;
      }

      private void ModelChangedAction(object sender, EventArgs e)
      {
         m_viewModelChangedEventArgs.Invoke(this, EventArgs.Empty);
      }
      #region IIntervalDataViewModel Members

      public double? Interval
      {
         get
         {
            return m_model.Interval;
         }
         set
         {
            // This is a lifted comparison on double?: null and null are equal, while null and 5
            // differ. So clearing a value counts as a change, but repeating it does not.
            if (m_model.Interval != value)
            {
               this.m_model.Interval = value;
               // The flag is set before the notification so that a listener calling IsDirty from
               // its handler already sees true.
               this.m_isDirty = true;
               RaisePropertyChanged("Interval");
            }
         }
      }

      #endregion

      public double MaxInterval
      {
         get {return m_model.MaxInterval;}
      }

      public double MinInterval
      {
         get {return m_model.MinInterval;}
      }

      public ushort MinimumPrecision
      {
         get {return m_model.MinimumPrecision;}
      }

      public ushort MaximumPrecision
      {
         get {return m_model.MaximumPrecision;}
      }

      /// <summary>
      /// Stored only; nothing in this class reads or sets it.
      /// </summary>
      public bool HasValidationErrors { get; set; }

      #region IDataPresentationModel Members
      public void RetrieveFromModel()
      {
      }

      public void UpdateToModel()
      {
         this.m_isDirty = false;
      }

      public bool IsDirty()
      {
         return this.m_isDirty;
      }

      #endregion

      #region IValidationRulesSource Members
      
      public IEnumerable<Utilities.WPF.IValidationRule> Rules => m_model.Rules;

      #endregion
   }
}
