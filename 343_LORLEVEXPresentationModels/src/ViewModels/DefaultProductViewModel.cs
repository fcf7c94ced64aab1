/*
 * Presents a product-type model to views: the selected device-type variation, the available
 * variations, an enabled flag and a validation pass-through. Every model PropertyChanged is
 * re-raised under the same name, which is how views learn of new values, because the selection
 * setter raises nothing itself. Only that setter sets the dirty flag, and nothing here clears it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public class DefaultProductViewModel : NotifyPropertyChanged, IProductViewModel
    {
        private IProductType m_productType;

        private bool m_isDirty;
        public DefaultProductViewModel(IProductType model)
        {
            m_productType = model;
            m_productType.PropertyChanged += ModelChangedAction;
        }

        public UInt16 SelectedDeviceTypeVariation
        {
            get
            {
                return m_productType.SelectedDeviceTypeVariation;
            }
            set
            {
                // Only a different value is written. Setting the current value again leaves
                // IsDirty false. The flag is set before the model write, so any handler run during
                // that write already sees IsDirty true.
                if(m_productType.SelectedDeviceTypeVariation != value)
                {
                    m_isDirty = true;
                    m_productType.SelectedDeviceTypeVariation = value;
                }
            }
        }

        /// <summary>
        /// Validation is left wholly to the model; calling this changes neither the selection nor
        /// the dirty flag.
        /// </summary>
        public bool ConfirmAndValidate(ushort value)
        {
            return m_productType.ConfirmAndValidate(value);
        }

        public ICollection<Datum<UInt16>> DeviceTypeVariations
        {
            get
            {
                return m_productType.DeviceTypeVariations;
            }
        }

        public bool IsDeviceTypeEnabled
        {
            get
            {
                return m_productType.IsDeviceTypeEnabled;
            }
        }

        public static IComponentViewModel BuildProductViewModel(ModelRepository repository)
        {
            return repository.CreateNewComponentViewModel<IProductType>(model => new DefaultProductViewModel(model));
        }
        /// <summary>
        /// Relays each model property name unchanged. For example, a model change to
        /// SelectedDeviceTypeVariation refreshes views bound to the property of the same name here.
        /// </summary>
        private void ModelChangedAction(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged( e.PropertyName );
        }

        public bool IsDirty()
        {
            return m_isDirty;
        }
    }
}
