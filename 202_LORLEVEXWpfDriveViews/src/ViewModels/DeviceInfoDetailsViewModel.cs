/*
 * Passes a port model's TreeDetails to the view and announces TreeDetails again whenever the model
 * raises a property change.
 */
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Utilities.WPF;
using System.Collections.Generic;
using System.ComponentModel;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    public class DeviceInfoDetailsViewModel : NotifyPropertyChanged, IDeviceInfoDetailsViewModel
    {
        private IDeviceInfoPort m_model;

        public DeviceInfoDetailsViewModel(IDeviceInfoPort portModel)
        {
            m_model = portModel;
            m_model.PropertyChanged += Model_PropertyChanged;
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property name is not checked, so every model change makes bindings re-read
            // TreeDetails.
            RaisePropertyChanged("TreeDetails");
        }

        public NotifyTaskChanged<List<object>> TreeDetails
        {
            get
            {
                return m_model.TreeDetails;
            }
        }
    }
}
