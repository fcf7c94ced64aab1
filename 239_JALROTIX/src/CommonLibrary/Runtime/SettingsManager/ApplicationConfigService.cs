/*
 * Holds terminal settings: display brightness and contrast, screen saver mode and timeout, key
 * repeat rate and delay, a network device name, two sets of address, subnet and gateway strings, a
 * DHCP flag and a first-load flag. Most values are nullable, and the constructor leaves every one
 * null, so an unassigned setting can be told apart from zero or false. Each property carries a
 * runtime name, most of them prefixed Value.
 */
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.CommonLibrary.Runtime.SettingsManager
{
    [RuntimeProperty(Name = "ApplicationConfigService")]
    public class ApplicationConfigService
    {
        [RuntimeProperty(Name = "IsSetTerminalOnFirstLoad")]
        public bool IsSetTerminalOnFirstLoad { get; set; }

        /// <summary>
        /// The runtime name is ValueIntensity, not a brightness name.
        /// </summary>
        [RuntimeProperty(Name = "ValueIntensity")]
        public uint? Brightness { get; set; }

        [RuntimeProperty(Name = "ValueContrast")]
        public uint? Contrast { get; set; }

        [RuntimeProperty(Name = "ValueSSModeConfig")]
        public EnumScreenSaverMode? ScreenSaverMode { get; set; }

        [RuntimeProperty(Name = "ValueSSTimeout")]
        public uint? ScreenSaverTimeout { get; set; }

        [RuntimeProperty(Name = "ValueKeyRepeatRate")]
        public uint? KeyRepeatRate { get; set; }

        [RuntimeProperty(Name = "ValueKeyRepeatDelay")]
        public uint? KeyRepeatDelay { get; set; }

        [RuntimeProperty(Name = "ValueNetworkDevName")]
        public string NetworkDevName { get; set; }

        /// <summary>
        /// Addresses, subnets and gateways are kept as plain strings; nothing in this class parses
        /// them or checks their form.
        /// </summary>
        [RuntimeProperty(Name = "ValueUSBIPAddress")]
        public string USBIPAddress { get; set; }

        [RuntimeProperty(Name = "ValueUSBIPSubnet")]
        public string USBIPSubnet { get; set; }

        [RuntimeProperty(Name = "ValueUSBIPDefaultGateway")]
        public string USBIPDefaultGateway { get; set; }

        /// <summary>
        /// Nullable, so besides true and false the setting can be left unset.
        /// </summary>
        [RuntimeProperty(Name = "ValueStaticIPDhcp")]
        public bool? StaticIPDhcp { get; set; }

        [RuntimeProperty(Name = "ValueStaticIPAddress")]
        public string StaticIPAddress { get; set; }

        [RuntimeProperty(Name = "ValueStaticIPSubnet")]
        public string StaticIPSubnet { get; set; }

        [RuntimeProperty(Name = "ValueStaticIPDefaultGateway")]
        public string StaticIPDefaultGateway { get; set; }

        /// <summary>
        /// These assignments match the language defaults for the types, so a new instance has every
        /// setting unset and the first-load flag false.
        /// </summary>
        public ApplicationConfigService()
        {
            IsSetTerminalOnFirstLoad = false;
            Brightness = null;
            Contrast = null;
            ScreenSaverMode = null;
            ScreenSaverTimeout = null;
            KeyRepeatRate = null;
            KeyRepeatDelay = null;
            NetworkDevName = null;
            USBIPAddress = null;
            USBIPSubnet = null;
            USBIPDefaultGateway = null;
            StaticIPDhcp = null;
            StaticIPAddress = null;
            StaticIPSubnet = null;
            StaticIPDefaultGateway = null;
        }
    }
}
