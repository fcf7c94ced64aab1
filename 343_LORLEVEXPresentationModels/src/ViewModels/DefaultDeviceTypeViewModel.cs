/*
 * Read-only view model that exposes a device type string straight from an IDeviceType model; it
 * keeps no copy, raises no events and has no dirty state.
 */
using System;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;

namespace LORLEVEX.PresentationModels.ViewModels
{
   public class DefaultDeviceTypeViewModel : IDeviceTypeViewModel
   {
      private IDeviceType m_model;

      public DefaultDeviceTypeViewModel(IDeviceType model)
      {
         m_model = model;
      }

      #region IDeviceTypeViewModel Members

      public String DeviceType { get { return m_model.DeviceType; } }

      #endregion

      /// <summary>
      /// Builder that asks the repository to wrap its IDeviceType model.
      /// </summary>
      public static IComponentViewModel BuildDeviceTypeViewModel(ModelRepository repository)
      {
         return repository.CreateNewComponentViewModel(
            (IDeviceType model) => new DefaultDeviceTypeViewModel(model));
      }
   }
}
