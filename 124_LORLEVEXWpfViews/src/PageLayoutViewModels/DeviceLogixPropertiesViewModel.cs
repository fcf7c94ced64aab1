/*
 * Holds editable copies of a DeviceLogix view model's author, description and revision for a
 * properties dialog. The values are copied once in the constructor. Each setter raises its own
 * change notification, and nothing in this class writes edits back to the source.
 */
using LORLEVEX.Utilities.WPF;
using System;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    public class DeviceLogixPropertiesViewModel : NotifyPropertyChanged, IDeviceLogixPropertiesViewModel
    {
        Guid                       m_frameworkModalEventScope;
        /// <summary>
        /// Read only by Initialize, so later changes on the source view model are not picked up.
        /// </summary>
        IDeviceLogixViewModel      m_deviceLogixViewModel;

        #region Properties        
        private string m_author;
        public string Author
        {
            get { return m_author; }
            set
            {
                m_author = value;
                RaisePropertyChanged("Author");
            }
        }

        private string m_description;
        public string Description
        {
            get { return m_description; }
            set
            {
                m_description = value;
                RaisePropertyChanged("Description");
            }
        }

        private string m_revision;
        public string Revision
        {
            get { return m_revision; }
            set
            {
                m_revision = value;
                RaisePropertyChanged("Revision");
            }
        }
        #endregion Properties
        
        #region Constructor
        public DeviceLogixPropertiesViewModel(IDeviceLogixViewModel deviceLogixViewModel, Guid frameworkModalEventScope)
        {
            m_frameworkModalEventScope = frameworkModalEventScope;
            m_deviceLogixViewModel = deviceLogixViewModel;
            Initialize();
        }
        #endregion Constructor

        /// <summary>
        /// Goes through the setters, so each copy raises PropertyChanged; when the source is
        /// DeviceLogixViewModel, null model values arrive as its unknown text.
        /// </summary>
        private void Initialize()
        {
            // Populating view model property values with device logix properties
            Author      = m_deviceLogixViewModel.Author;
            Description = m_deviceLogixViewModel.Description;
            Revision    = m_deviceLogixViewModel.Revision;
        }
    }
}
