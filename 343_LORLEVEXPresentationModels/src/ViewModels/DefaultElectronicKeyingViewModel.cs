/*
 * View model for choosing an electronic keying option. It reads and writes the selection directly
 * on an IElectronicKeying model, which also supplies the option list and the enabled state. A
 * change of selection marks it dirty, and model change notifications are re-raised as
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
   public class DefaultElectronicKeyingViewModel : IElectronicKeyingViewModel
   {
      private IElectronicKeying m_model;
      /// <summary>
      /// Set by the SelectedElectronicKeying setter and not cleared anywhere in this class.
      /// </summary>
      private bool m_isDirty;

      private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent
         <EventArgs>();

      public event EventHandler<EventArgs> ViewModelChanged
      {
         add {m_viewModelChangedEventArgs.Add(value);}
         remove {m_viewModelChangedEventArgs.Remove(value);}
      }

      public DefaultElectronicKeyingViewModel(IElectronicKeying model)
      {
         m_model = model;
         m_model.ModelChanged += ModelChangedAction;
      }

      private void ModelChangedAction(object sender, EventArgs e)
      {
         m_viewModelChangedEventArgs.Invoke(this, EventArgs.Empty);
      }
      #region IElectronicKeyingViewModel Members

      public int SelectedElectronicKeying
      {
         get { return m_model.SelectedElectronicKeying; }
         set
         {
            // Assigning the current value is ignored, so rebinding the same selection does not
            // mark the view model dirty. For example, with 2 selected, setting 2 changes nothing,
            // while setting 3 writes 3 and sets the flag.
            if (m_model.SelectedElectronicKeying != value)
            {
               m_isDirty = true;
               m_model.SelectedElectronicKeying = value;
            }
         }
      }

      public ICollection<KeyValuePair<int, string>> ElectronicKeyingOptions { get { return m_model.ElectronicKeyingOptions; } }

      public bool IsElectronicKeyingEnabled { get { return m_model.IsElectronicKeyingEnabled; } }

      #endregion

      #region IDirtyState Members

      public bool IsDirty()
      {
         return m_isDirty;
      }

      #endregion

      public static IComponentViewModel BuildDefaultElectronicKeyingViewModel(ModelRepository repository)
      {
         return repository.CreateNewComponentViewModel(
            (IElectronicKeying model) => new DefaultElectronicKeyingViewModel(model));
      }

      /// <summary>
      /// Overload for callers that already hold the model; a null model gives a BlankViewModel
      /// instead of a wrapper.
      /// </summary>
      public static IComponentViewModel BuildDefaultElectronicKeyingViewModel(IElectronicKeying model)
      {
         if (model != null)
            return new DefaultElectronicKeyingViewModel(model);
         else
            return new BlankViewModel();
      }
   }
}
