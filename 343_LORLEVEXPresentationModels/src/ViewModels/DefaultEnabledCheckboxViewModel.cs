/*
 * Checkbox view model over an IEnabledStatus model, reused for several status flags by the four
 * builders at the bottom. IsSelected reads and writes the model directly, so RetrieveFromModel has
 * nothing to load and UpdateToModel only clears the dirty flag. The flag records whether the
 * checkbox changed since the last commit. Model change notifications are re-raised as
 * ViewModelChanged.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.ViewModels
{
   public class DefaultEnabledCheckboxViewModel : IEnabledCheckboxViewModel
   {
      private IEnabledStatus m_model;
      private bool m_isDirty;

      private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent
         <EventArgs>();

      public event EventHandler<EventArgs> ViewModelChanged
      {
         add {m_viewModelChangedEventArgs.Add(value);}
         remove {m_viewModelChangedEventArgs.Remove(value);}
      }

      public DefaultEnabledCheckboxViewModel(IEnabledStatus model)
      {
         m_model = model;
         m_model.ModelChanged += ModelChangedAction;
      }

      private void ModelChangedAction(object sender, EventArgs e)
      {
         m_viewModelChangedEventArgs.Invoke(this, EventArgs.Empty);
      }
      #region IEnabledCheckboxViewModel Members

      public bool IsSelected
      {
         get { return m_model.IsSelected; }
         set
         {
            // Only an actual change writes the model and marks the view model dirty; setting the
            // current value is ignored.
            if (m_model.IsSelected != value)
            {
               m_model.IsSelected = value;
               m_isDirty = true;
            }
         }
      }

      /// <summary>
      /// Read live from the model and not part of the dirty state.
      /// </summary>
      public bool IsFeatureEnabled { get { return m_model.IsFeatureEnabled; } }

      #endregion

      #region IDataPresentationModel Members

      public void RetrieveFromModel()
      {}

      /// <summary>
      /// The model already holds every change made through IsSelected, so committing just resets
      /// the flag.
      /// </summary>
      public void UpdateToModel()
      {
         m_isDirty = false;
      }

      public bool IsDirty()
      {
         return m_isDirty;
      }

      #endregion

      #region IValidationRulesSource Members

      public IEnumerable<Utilities.WPF.IValidationRule> Rules => m_model.Rules;

      #endregion

      /// <summary>
      /// Each builder requests a different model interface from the repository and passes it to the
      /// IEnabledStatus constructor, so each of these interfaces must convert to IEnabledStatus.
      /// </summary>
      public static IComponentViewModel BuildUnicastStatusViewModel(ModelRepository repository)
      {
         return repository.CreateNewComponentViewModel<IUnicastStatus>(
            (model) => new DefaultEnabledCheckboxViewModel(model));
      }

      public static IComponentViewModel BuildModuleInhibitedStatusViewModel(ModelRepository repository)
      {
         return repository.CreateNewComponentViewModel<IModuleInhibitedStatus>(
            (model) => new DefaultEnabledCheckboxViewModel(model));
      }

      public static IComponentViewModel BuildFaultedStatusViewModel(ModelRepository repository)
      {
         return repository.CreateNewComponentViewModel<IFaultedStatus>(
            (model) => new DefaultEnabledCheckboxViewModel(model));
      }

      public static IComponentViewModel BuildControlNetStatusViewModel(ModelRepository repository)
      {
         return repository.CreateNewComponentViewModel<IControlNetStatus>(
            (model) => new DefaultEnabledCheckboxViewModel(model));
      }
   }
}
