/*
 * Edits a device image held in an IDeviceImages model through a local copy. RetrieveFromModel
 * copies the model's image into DeviceImage, UpdateToModel writes it back, and IsDirty compares
 * the two. Model change notifications are re-raised as ViewModelChanged, with this view model as
 * sender.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;

namespace LORLEVEX.PresentationModels.ViewModels
{
   public class DefaultDeviceImageViewModel : IDeviceImageViewModel
   {
      private IDeviceImages m_model;

      private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent
         <EventArgs>();

      public event EventHandler<EventArgs> ViewModelChanged
      {
         add { m_viewModelChangedEventArgs.Add(value); }
         remove { m_viewModelChangedEventArgs.Remove(value); }
      }

      public DefaultDeviceImageViewModel(IDeviceImages model)
      {
         m_model = model;
         m_model.ModelChanged += ModelChangedAction;
      }

      private void ModelChangedAction(object sender, EventArgs e)
      {
         m_viewModelChangedEventArgs.Invoke(this, EventArgs.Empty);
      }

      #region IDeviceImageViewModel Members

      public System.Drawing.Image DeviceImage
      {
         get; set;
      }

      public void RetrieveFromModel()
      {
         DeviceImage = m_model.DeviceImage;
      }

      public void UpdateToModel()
      {
         m_model.DeviceImage = DeviceImage;
      }

      /// <summary>
      /// Compares references, not pixels. Assigning a different Image object with identical content
      /// still counts as dirty, and before the first RetrieveFromModel the view model is dirty
      /// whenever the model holds an image.
      /// </summary>
      public bool IsDirty()
      {
         return !ReferenceEquals(DeviceImage, m_model.DeviceImage);
      }

      #endregion

      #region IValidationRulesSource Members

      public IEnumerable<Utilities.WPF.IValidationRule> Rules => m_model.Rules;

      #endregion

      /// <summary>
      /// Hands the repository a factory that wraps its IDeviceImages model.
      /// </summary>
      public static IComponentViewModel BuildDeviceImageViewModel(ModelRepository repository)
      {
         return repository.CreateNewComponentViewModel(
            (IDeviceImages model) => new DefaultDeviceImageViewModel(model));
      }
   }
}
