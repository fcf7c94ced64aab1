/*
 * Exposes the footer buttons and the framework's current help topic. It relays the framework's
 * CurrentHelpTopic change notification as its own so that bindings to this view model refresh.
 */
using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    public class DeviceDefinitionFooterViewModel : NotifyPropertyChanged, IDeviceDefinitionFooterViewModel
    {
        private readonly UDCFramework m_framework;

        #region IDeviceDefinitionFooterViewModel Properties
        public ICollection<object> FooterButtons { get; private set; }
        
        public string CurrentHelpTopic
        {
            // With no framework, as after the parameterless constructor, the help topic reads as
            // an empty string.
            get { return m_framework.IsNotNull() ? m_framework.CurrentHelpTopic : string.Empty; }
        }
        #endregion

        public DeviceDefinitionFooterViewModel()
        {
        }

        public DeviceDefinitionFooterViewModel(ICollection<object> footerButtons, UDCFramework framework)
        {
            FooterButtons = footerButtons;
            m_framework = framework;
            // The framework keeps a reference to this instance through this handler for as long as
            // the subscription lasts.
            framework.PropertyChanged += Framework_PropertyChanged;
        }

        private void Framework_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the help topic is relayed, and every other framework property change is
            // ignored.
            if (e.PropertyName == "CurrentHelpTopic")
            {
                RaisePropertyChanged("CurrentHelpTopic");
            }
        }
    }
}
