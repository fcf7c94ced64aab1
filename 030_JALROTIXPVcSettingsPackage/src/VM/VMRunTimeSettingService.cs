/*
 * Holds terminal runtime settings for data binding: brightness, contrast, screen saver mode and
 * timeout, key repeat rate and delay, plus network address strings. Initialize copies values from
 * an ApplicationConfigService straight into the backing fields, without calling the settings
 * manager or raising change events for them. After that, the six device setters push a value
 * through Service.SetRuntimeProperty and store it and raise PropertyChanged only when that call
 * returns true, so the model keeps no value the manager refused. Getters substitute a default
 * while a value is unset, and the matching HasValue properties tell bindings whether the value is
 * real.
 */
using PVcBridgePackage.Interfaces;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcGlobalDataService.Interfaces;
using JALROTIX.CommonLibrary.Runtime.SettingsManager;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace JALROTIX.PVcSettingsPackage.VM
{
    /// <summary>
    /// Brightness vm.
    /// </summary>
    public class VMRunTimeSettingService : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// setting manager.
        /// </summary>
        public IPVcSettingsManager Service;

        /// <summary>
        /// The nullable fields stay null until Initialize or an accepted setter fills them; while
        /// null, the getters report defaults.
        /// </summary>
        private bool m_isSetTerminalOnFirstLoad;
        private uint? m_brightness;
        private uint? m_contrast;
        private uint? m_screenSaverTimeout;
        private EnumScreenSaverMode? m_screenSaverMode;
        private uint? m_keyRepeatRate;
        private uint? m_keyRepeatDelay;        
        private bool m_isContrastDisable;

        /// <summary>
        /// Property changed event.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets flag indicate that runtime setting manager first load status.
        /// </summary>
        public bool IsSetTerminalOnFirstLoad
        {
            get
            {
                return this.m_isSetTerminalOnFirstLoad;
            }
            set
            {
                this.m_isSetTerminalOnFirstLoad = value;
                // Raises PropertyChanged on every set, even when the value is unchanged, and never
                // calls Service.
                this.OnPropertyChanged("IsSetTerminalOnFirstLoad");
            }
        }

        /// <summary>
        /// Brightness
        /// </summary>
        public uint? Brightness
        {
            get
            {
                // Falls back to 100 while unset; BrightnessHasValue tells whether that 100 is
                // real.
                return this.m_brightness.HasValue ? this.m_brightness : 100;
            }
            set
            {
                // Out-of-range values are dropped silently with no event, so 0 or 101 leaves the
                // field as it was. A null value passes this check, because lifted comparisons with
                // null are false, and goes on to the service.
                if (value < 1 || value > 100)
                {
                    return;
                }

                // The field changes only if Service is set and accepts the value: with 50 and a
                // refusal, the getter keeps returning the old value or 100.
                if (this.Service != null && this.Service.SetRuntimeProperty("Brightness", value))
                {
                    this.m_brightness = value;
                    this.OnPropertyChanged("Brightness");
                }
            }
        }

        /// <summary>
        /// Brightness has value flag boolean.
        /// </summary>
        public bool BrightnessHasValue
        {
            get
            {
                // Reads the raw field, so this is false until Initialize supplies a value or a
                // setter call succeeds.
                return this.m_brightness.HasValue;
            }
        }

        /// <summary>
        /// Get and set Contrast.
        /// </summary>
        public uint? Contrast
        {
            get
            {
                // Same defaulting and 1 to 100 range as Brightness.
                return this.m_contrast.HasValue ? this.m_contrast : 100;
            }
            set
            {
                if (value < 1 || value > 100)
                {
                    return;
                }

                if (this.Service != null && this.Service.SetRuntimeProperty("Contrast", value))
                {
                    this.m_contrast = value;
                    this.OnPropertyChanged("Contrast");
                }
            }
        }

        /// <summary>
        /// return true if contrast is enable in UI or not.
        /// </summary>
        public bool ContrastHasValue
        {
            get
            {
                return this.m_contrast.HasValue;
            }
        }

        /// <summary>
        /// Get and set to disable contrast.
        /// </summary>
        public bool IsContrastDisable
        {
            get
            {
                return this.m_isContrastDisable;
            }

            set
            {
                this.m_isContrastDisable = value;
                OnPropertyChanged("IsContrastDisable");
            }
        }

        /// <summary>
        /// Screen saver mode
        /// </summary>
        public EnumScreenSaverMode? ScreenSaverMode
        {
            get
            {
                // Defaults to DISABLE_BOTH while unset; the setter has no range check, so any
                // value the service accepts is stored.
                return this.m_screenSaverMode.HasValue ? this.m_screenSaverMode : EnumScreenSaverMode.DISABLE_BOTH;
            }
            set
            {
                if (this.Service != null && this.Service.SetRuntimeProperty("ScreenSaverMode", value))
                {
                    this.m_screenSaverMode = value;
                    this.OnPropertyChanged("ScreenSaverMode");
                }
            }
        }

        /// <summary>
        /// Screen saver mode has value flag boolean.
        /// </summary>
        public bool ScreenSaverModeHasValue
        {
            get
            {
                return this.m_screenSaverMode.HasValue;
            }
        }

        /// <summary>
        /// Screen saver timeout
        /// </summary>
        public uint? ScreenSaverTimeout
        {
            get
            {
                // Defaults to 600 while unset; the setter accepts only 1 to 3600, so 0 or 3601 is
                // ignored.
                return this.m_screenSaverTimeout.HasValue ? this.m_screenSaverTimeout : 600;
            }
            set
            {
                if (value < 1 || value > 3600)
                {
                    return;
                }

                if (this.Service != null && this.Service.SetRuntimeProperty("ScreenSaverTimeout", value))
                {
                    this.m_screenSaverTimeout = value;
                    this.OnPropertyChanged("ScreenSaverTimeout");
                }
            }
        }

        /// <summary>
        /// Screen saver timeout has value flag boolean.
        /// </summary>
        public bool ScreenSaverTimeoutHasValue
        {
            get
            {
                return this.m_screenSaverTimeout.HasValue;
            }
        }

        /// <summary>
        /// Key Repeat Rate
        /// </summary>
        public uint? KeyRepeatRate
        {
            get
            {
                return this.m_keyRepeatRate.HasValue ? this.m_keyRepeatRate : 0;
            }
            set
            {
                // Values above 20 are ignored without an event, and the getter defaults to 0 while
                // unset.
                if (value < 0 || value > 20)
                {
                    return;
                }

                if (this.Service != null && this.Service.SetRuntimeProperty("KeyRepeatRate", value))
                {
                    this.m_keyRepeatRate = value;
                    this.OnPropertyChanged("KeyRepeatRate");
                }
            }
        }
        /// <summary>
        /// KeyRepeat rate has value boolean flag.
        /// </summary>
        public bool KeyRepeatRateHasValue
        {
            get
            {
                return this.m_keyRepeatRate.HasValue;
            }
        }

        /// <summary>
        /// Key Repeat Delay
        /// </summary>
        public uint? KeyRepeatDelay
        {
            get
            {
                return this.m_keyRepeatDelay.HasValue ? this.m_keyRepeatDelay : 375;
            }
            set
            {
                // No range check here, unlike the other numeric settings; the getter defaults to
                // 375 while unset.
                if (this.Service != null && this.Service.SetRuntimeProperty("KeyRepeatDelay", value))
                {
                    this.m_keyRepeatDelay = value;
                    this.OnPropertyChanged("KeyRepeatDelay");
                }
            }
        }

        /// <summary>
        /// KeyRepeat delay has value boolean flag.
        /// </summary>
        public bool KeyRepeatDelayHasValue
        {
            get
            {
                return this.m_keyRepeatDelay.HasValue;
            }
        }

        /// <summary>
        /// The network strings and the DHCP flag are plain properties: they neither call Service
        /// nor raise PropertyChanged, so bindings are not notified when they change.
        /// </summary>
        public string NetworkDevName { get; set; }

        #region USB IP Address

        public string USBIPAddress { get; set; }

        public string USBIPSubnet { get; set; }

        public string USBIPDefaultGateway { get; set; }

        #endregion

        #region Ethernet IP Address


        public bool? StaticIPDhcp { get; set; }

        public string StaticIPAddress { get; set; }

        public string StaticIPSubnet { get; set; }

        public string StaticIPDefaultGateway { get; set; }
     
        #endregion
      

        /// <summary>
        /// Constructor.
        /// </summary>
        public VMRunTimeSettingService()
        {
            // Service is null while the constructor runs, so the six device setters below store
            // nothing and their fields stay null; the remaining lines assign false or null as
            // plain values.
            this.IsSetTerminalOnFirstLoad = false;
            this.Brightness = null;
            this.Contrast = null;
            this.ScreenSaverMode = null;
            this.ScreenSaverTimeout = null;
            this.KeyRepeatRate = null;
            this.KeyRepeatDelay = null;
            this.NetworkDevName = null;
            this.USBIPAddress = null;
            this.USBIPSubnet = null;
            this.USBIPDefaultGateway = null;
            this.StaticIPDhcp = null;
            this.StaticIPAddress = null;
            this.StaticIPSubnet = null;
            this.StaticIPDefaultGateway = null;
        }

        private void OnPropertyChanged(string info)
        {
            // The handler is copied to a local before the null check, so a subscriber removing
            // itself between the check and the call cannot cause a null invocation.
            System.ComponentModel.PropertyChangedEventHandler eh = this.PropertyChanged;
            if (eh != null)
                eh(this, new System.ComponentModel.PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Initializes the settings from the application configuration.
        /// </summary>
        /// <param name="appConfigService">
        /// The App Config Service.
        /// </param>
        /// <param name="isContrastDisableState">
        /// The is Contrast Disable State.
        /// </param>
        public void Initialize(ApplicationConfigService appConfigService, bool isContrastDisableState)
        {
            // Fields are written directly, bypassing the range checks, Service and change events,
            // so an out-of-range stored value such as a brightness of 0 is kept as is. A null
            // appConfigService throws here.
            m_brightness = appConfigService.Brightness;
            m_contrast = appConfigService.Contrast;
            m_isSetTerminalOnFirstLoad = appConfigService.IsSetTerminalOnFirstLoad;
            m_keyRepeatDelay = appConfigService.KeyRepeatDelay;
            m_keyRepeatRate = appConfigService.KeyRepeatRate;
            NetworkDevName = appConfigService.NetworkDevName;
            m_screenSaverMode = appConfigService.ScreenSaverMode;
            m_screenSaverTimeout = appConfigService.ScreenSaverTimeout;

            this.StaticIPAddress = appConfigService.StaticIPAddress;
            this.StaticIPDefaultGateway = appConfigService.StaticIPDefaultGateway;
            this.StaticIPDhcp = appConfigService.StaticIPDhcp;
            this.StaticIPSubnet = appConfigService.StaticIPSubnet;

            this.USBIPAddress = appConfigService.USBIPAddress;
            this.USBIPDefaultGateway = appConfigService.USBIPDefaultGateway;
            this.USBIPSubnet = appConfigService.USBIPSubnet;           

            // Set last and through the property, so it is the only value in this method that
            // raises PropertyChanged; bindings for the other values are not notified.
            IsContrastDisable = isContrastDisableState;
        }
    }
}
