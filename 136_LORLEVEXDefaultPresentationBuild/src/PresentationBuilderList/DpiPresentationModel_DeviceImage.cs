/*
 * Holds a DPI node's large image for presentation. DeviceImage stays null until
 * RetrieveFromSourceObject copies the image in, and UpdateToSourceObject writes nothing back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
   public class DpiPresentationModel_DeviceImage : IDeviceImages, LORLEVEX.PresentationModels.Repository.IRepositoryItem
   {
      public DpiPresentationModel_DeviceImage(IDpiNode node)
      {
         m_node = node;
      }

      public Image DeviceImage { get; set; }

      public void RetrieveFromSourceObject()
      {
         DeviceImage = m_node.LargeImage;
      }

      public void UpdateToSourceObject()
      {
      }

      public IEnumerable<IValidationRule> Rules
      {
         get
         {
            // A new empty list is returned on each read, so no validation rules apply to this
            // model.
            return new List<IValidationRule>();
         }
      }

      public event EventHandler<EventArgs> ModelChanged
      {
         add
         {
            m_modelChangedEventArgs.Add(value);
         }
         remove
         {
            m_modelChangedEventArgs.Remove(value);
         }
      }

      private IDpiNode m_node;
      /// <summary>
      /// Subscriptions are kept in a WeakEvent rather than an ordinary delegate field.
      /// </summary>
      private Utilities.WeakEvent<EventArgs> m_modelChangedEventArgs = new Utilities.WeakEvent<EventArgs>();
   }
}
