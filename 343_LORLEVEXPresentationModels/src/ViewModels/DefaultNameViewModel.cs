/*
 * View model for an editable name held by an IName model, also used for device, parent device and
 * vendor names through its builders. NameText is read and written straight on the model, and an
 * actual change sets the dirty flag and raises an "IsDirty" notification. The model's own NameText
 * and IsNameEnabled notifications are relayed as this object's PropertyChanged. RetrieveFromModel
 * snapshots the maximum length and the underscore setting into local properties, and UpdateToModel
 * only clears the dirty flag because edits already reach the model.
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
   public class DefaultNameViewModel : NotifyPropertyChanged, INameViewModel
   {
      private string m_name = string.Empty;
      private bool m_isDirty;
      private IName m_model;
      public bool IsNameEnabled { get { return m_model.IsNameEnabled; } }

      private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent
         <EventArgs>();

      public event EventHandler<EventArgs> ViewModelChanged
      {
         add {m_viewModelChangedEventArgs.Add(value);}
      remove {m_viewModelChangedEventArgs.Remove(value);}
   }

      public DefaultNameViewModel(IName model)
      {
         m_model = model;
         m_model.PropertyChanged += ModelPropertyChanged;
      }

      #region INameViewModel Members

      /// <summary>
      /// Filled by RetrieveFromModel and not refreshed afterwards; it stays null until that call.
      /// </summary>
      public Int32? NameMaxLength { get; set; }
      public string NameText
      {
         get { return m_model.NameText; }
         set
         {
            // Equal text is ignored, so setting the same string neither writes the model nor marks
            // the view model dirty.
            if (m_model.NameText != value)
            {
               m_model.NameText = value;
               IsDirtyProp = true;
            }
         }
      }
      public bool IsDirtyProp
      {
         get { return m_isDirty; }
         set
         {
            m_isDirty = value;
            // Raises the name "IsDirty", not "IsDirtyProp", so bindings must listen for that name.
            RaisePropertyChanged("IsDirty");
         }
      }
      public bool ShouldChangeSpacesToUnderscores { get; set; }

      public void RetrieveFromModel()
      {
         m_name = m_model.NameText;
         NameMaxLength = m_model.NameMaxLength;
         ShouldChangeSpacesToUnderscores = m_model.ShouldChangeSpacesToUnderscores;
      }

      /// <summary>
      /// Assigns the field directly, so clearing the flag raises no IsDirty notification.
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

      #region IComponentViewModelFactory Members

      /// <summary>
      /// The lambda passes the IDeviceIdentity to the IName constructor, so device identities are
      /// edited as names.
      /// </summary>
      public static IComponentViewModel BuildDeviceNameViewModel(ModelRepository repository)
      {
         return repository.CreateNewComponentViewModel(
            (IDeviceIdentity model) => new DefaultNameViewModel(model));
      }

      #endregion

      #region IComponentViewModelFactory Members

      /// <summary>
      /// Overload for a model already in hand; null gives a BlankViewModel.
      /// </summary>
      public static IComponentViewModel BuildDeviceNameViewModel(IDeviceIdentity model)
      {
         if (model != null)
            return new DefaultNameViewModel(model);
         else
            return new BlankViewModel();
      }

      #endregion

      #region IComponentViewModelFactory Members

      public static IComponentViewModel BuildDeviceParentNameViewModel(ModelRepository repository)
      {
         return repository.CreateNewComponentViewModel(
            (IDeviceIdentity model) =>
               {
                  // A missing parent device, or one whose NameText is null, yields a
                  // BlankViewModel instead of a name editor for the parent.
                  if (model.ParentDevice != null && model.ParentDevice.NameText != null)
                     return new DefaultNameViewModel(model.ParentDevice);
                  else
                     return new BlankViewModel();
               });
      }

      #endregion

      #region IComponentViewModelFactory Members

      public static IComponentViewModel BuildVendorNameViewModel(ModelRepository repository)
      {
         return repository.CreateNewComponentViewModel(
            (IVendorInfo model) => new DefaultNameViewModel(model));
      }

      #endregion

      #region IComponentViewModelFactory Members

      public static IComponentViewModel BuildVendorNameViewModel(IVendorInfo model)
      {
         if (model != null)
            return new DefaultNameViewModel(model);
         else
            return new BlankViewModel();
      }

      #endregion

      /// <summary>
      /// Only these two property names are relayed; any other model notification is dropped.
      /// </summary>
      private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         switch (e.PropertyName)
         {
            case "NameText":
               RaisePropertyChanged("NameText");
               break;
            case "IsNameEnabled":
               RaisePropertyChanged("IsNameEnabled");
               break;
         }
      }
   }
}
