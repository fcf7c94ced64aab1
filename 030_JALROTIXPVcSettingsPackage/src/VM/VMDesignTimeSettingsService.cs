/*
 * Mirrors the design-time defaults (font, colour and alignment) held by the bridge settings
 * manager, for two-way binding. The constructor gets the manager from the shell and fills a local
 * DesigntimeSettings copy. Each setter skips an unchanged value, updates that copy, and writes the
 * single named property back to the manager. It then raises PropertyChanged and finally passes the
 * whole copy to OnPropertyEventHandler. ReloadSettings refills the copy but raises no
 * notifications, so bound views keep showing the old values until they read again.
 */
using System;
using System.ComponentModel;
using PVcBridgePackage.Interfaces;
using JALROTIX.CommonLibrary.Runtime.SettingsManager;
using JALROTIX.CommonLibrary.Utility;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PanelDeviceLibrary;

namespace JALROTIX.PVcSettingsPackage.VM
{
    class VMDesignTimeSettingsService : INotifyPropertyChanged
    {
        /// <summary>
        /// Bridge settings manager obtained through the shell; all loads and writes go through it.
        /// </summary>
        private global::PVcBridgePackage.Interfaces.IPVcSettingsManager m_Service;
        /// <summary>
        /// Local copy of the settings; the getters read only this, so it is what the UI sees
        /// between reloads.
        /// </summary>
        private DesigntimeSettings m_DesigntimeSettings;

        /// <summary>
        /// Single delegate that receives the whole settings object after any setter change, in
        /// addition to PropertyChanged; when it is null, nothing else is told.
        /// </summary>
        public PropertyEventHandler OnPropertyEventHandler;


        public VMDesignTimeSettingsService(IVisualStudioShell packageShell)
        {
            m_Service = packageShell.GetGlobalService(typeof(SPVcBridgeServices)) as global::PVcBridgePackage.Interfaces.IPVcSettingsManager;
            m_DesigntimeSettings = new DesigntimeSettings();
            // Passed by ref, so the manager may fill or replace the object created just above.
            m_Service.GetDesigntimeProperties(ref m_DesigntimeSettings);
        }

        /// <summary>
        /// Refreshes the local copy from the manager; no change events are raised.
        /// </summary>
        public void ReloadSettings()
        {
            m_Service.GetDesigntimeProperties(ref m_DesigntimeSettings);
        }
        /// <summary>
        /// Shows the pattern all the setters share. Setting 12 when the copy already holds 12
        /// returns at once, with no write and no events. Setting 14 stores 14, sends
        /// "DefaultFontSize" with 14 to the manager, then notifies both listeners.
        /// </summary>
        public uint DefaultFontSize
        {
            get
            {
                return m_DesigntimeSettings.DefaultFontSize;
            }
            set
            {
                if (m_DesigntimeSettings.DefaultFontSize.Equals(value)) return;
                m_DesigntimeSettings.DefaultFontSize = value;
                m_Service.SetDesigntimeProperty("DefaultFontSize", value);

                OnPropertyChanged("DefaultFontSize");
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The colour is held as a raw uint and passed through unchanged.
        /// </summary>
        public uint DefaultScreenBackgroundColor
        {
            get
            {
                return m_DesigntimeSettings.DefaultScreenBackgroundColor;
            }
            set
            {
                if (m_DesigntimeSettings.DefaultScreenBackgroundColor.Equals(value)) return;
                m_DesigntimeSettings.DefaultScreenBackgroundColor = value;
                m_Service.SetDesigntimeProperty("DefaultScreenBackgroundColor", value);

                OnPropertyChanged("DefaultScreenBackgroundColor");
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// A value equal to the ImportFont resource string is dropped silently, so the copy, the
        /// manager and the listeners all keep the previous font name.
        /// </summary>
        public string DefaultFontName
        {
            get
            {
                return m_DesigntimeSettings.DefaultFontName;
            }
            set
            {
                if (m_DesigntimeSettings.DefaultFontName == value) return;
                if (value == PVcPanelDeviceLibStrRes.ImportFont) return; // do not set it.
                m_DesigntimeSettings.DefaultFontName = value;
                m_Service.SetDesigntimeProperty("DefaultFontName", value);

                OnPropertyChanged("DefaultFontName");
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The enum is compared with == and sent boxed to the manager under its property name.
        /// </summary>
        public EnumAlignment DefaultAlignment
        {
            get
            {
                return m_DesigntimeSettings.DefaultAlignment;
            }
            set
            {
                if (m_DesigntimeSettings.DefaultAlignment == value) return;
                m_DesigntimeSettings.DefaultAlignment = value;
                m_Service.SetDesigntimeProperty("DefaultAlignment", value);

                OnPropertyChanged("DefaultAlignment");
                NotifyPropertyChanged();
            }
        }

        public bool DefaultFontBold
        {
            get
            {
                return m_DesigntimeSettings.DefaultFontBold;
            }
            set
            {
                if (m_DesigntimeSettings.DefaultFontBold.Equals(value)) return;
                m_DesigntimeSettings.DefaultFontBold = value;
                m_Service.SetDesigntimeProperty("DefaultFontBold", value);

                OnPropertyChanged("DefaultFontBold");
                NotifyPropertyChanged();
            }
        }
        public bool DefaultFontItalic
        {
            get
            {
                return m_DesigntimeSettings.DefaultFontItalic;
            }
            set
            {
                if (m_DesigntimeSettings.DefaultFontItalic.Equals(value)) return;
                m_DesigntimeSettings.DefaultFontItalic = value;
                m_Service.SetDesigntimeProperty("DefaultFontItalic", value);

                OnPropertyChanged("DefaultFontItalic");
                NotifyPropertyChanged();
            }
        }
        public bool DefaultFontUnderline
        {
            get
            {
                return m_DesigntimeSettings.DefaultFontUnderline;
            }
            set
            {
                if (m_DesigntimeSettings.DefaultFontUnderline.Equals(value)) return;
                m_DesigntimeSettings.DefaultFontUnderline = value;
                m_Service.SetDesigntimeProperty("DefaultFontUnderline", value);

                OnPropertyChanged("DefaultFontUnderline");
                NotifyPropertyChanged();
            }
        }
        public uint DefaultFontColor
        {
            get
            {
                return m_DesigntimeSettings.DefaultFontColor;
            }
            set
            {
                if (m_DesigntimeSettings.DefaultFontColor.Equals(value)) return;
                m_DesigntimeSettings.DefaultFontColor = value;
                m_Service.SetDesigntimeProperty("DefaultFontColor", value);

                OnPropertyChanged("DefaultFontColor");
                NotifyPropertyChanged();
            }
        }



        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the event to a local before the null check, so a handler removed in between is
        /// never invoked through a null reference.
        /// </summary>
        private void OnPropertyChanged(string info)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Sends the whole settings object rather than the changed name, so the receiver reads
        /// whichever fields it needs.
        /// </summary>
        private void NotifyPropertyChanged()
        {
            if (OnPropertyEventHandler == null) return;
            OnPropertyEventHandler(m_DesigntimeSettings);
        }

        
    }
}
