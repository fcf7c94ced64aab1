/*
 * Keeps five boolean tool options in step between a Visual Studio options page, a shared settings
 * singleton and the DTE automation property store. The singleton holds the live values. The page
 * copies them in when it is shown (OnActivate), pushes its own values out on Apply and Reset, and
 * follows every later singleton change through a PropertyChanged subscription. That subscription
 * is made in the constructor and removed in Dispose. LoadSettings and SaveSettings are static and
 * move the same five values between the singleton and DTE.Properties by matching each property's
 * name.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using EnvDTE;
using EnvDTE80;
using ZalveLia.Workbench.Globalization;
using Microsoft.VisualStudio.Shell;

namespace ZalveLia.Workbench.IoWiringTool.Settings
{
    /// <summary>
    /// The fixed Guid and COM attributes let the page be reached as a COM automation object, which
    /// is how DTE.Properties exposes its public properties by name.
    /// </summary>
    [Guid("48408cd1-3c29-3b12-ad54-ba9ea44f97e1")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class IoWiringToolSettingsPage : DialogPage
    {
        [IoWiringConstants.DescriptionAttribute("DescriptionPromptRemoveDevice")]
        [IoWiringConstants.DisplayNameAttribute("NamePromptRemoveDevice")]
        [IoWiringConstants.CategoryAttribute("CategoryUserInteraction")]
        public bool PromptRemoveDevice { get; set; }

        [IoWiringConstants.DescriptionAttribute("DescriptionPromptFreeChannels")]
        [IoWiringConstants.DisplayNameAttribute("NamePromptFreeChannels")]
        [IoWiringConstants.CategoryAttribute("CategoryUserInteraction")]
        public bool PromptFreeChannels { get; set; }

        [IoWiringConstants.DisplayNameAttribute("NameShowFullDeviceNames")]
        [IoWiringConstants.CategoryAttribute("CategoryDisplay")]
        [IoWiringConstants.DescriptionAttribute("DescriptionShowFullDeviceName")]
        public bool ShowFullDeviceName { get; set; }

        [IoWiringConstants.DescriptionAttribute("DescriptionShowEmptySlots")]
        [IoWiringConstants.CategoryAttribute("CategoryDisplay")]
        [IoWiringConstants.DisplayNameAttribute("NameShowEmptySlots")]
        public bool ShowEmptySlots { get; set; }

        [IoWiringConstants.DescriptionAttribute("DescriptionAlwaysExpandDevices")]
        [IoWiringConstants.CategoryAttribute("CategoryDisplay")]
        [IoWiringConstants.DisplayNameAttribute("NameAlwaysExpandDevices")]
        public bool AlwaysExpandDevices { get; set; }

        /// <summary>
        /// The defaults are set on the page only, not on the singleton, so the singleton's fields
        /// stay false until something writes to them. Because the subscription stays active from
        /// construction, any singleton change, even one made before the page is first shown, is
        /// mirrored into the page.
        /// </summary>
        public IoWiringToolSettingsPage()
        {
            SetDefaultValues();
            IoWiringToolSettingsSingleton.Instance.PropertyChanged += SettingsPropertyChanged;
        }

        /// <summary>
        /// Walks the DTE property collection and copies each of the five known names into the
        /// singleton. Unknown names are ignored, and a missing name leaves that singleton value
        /// unchanged. Each value is unboxed with a cast, so the stored value must be a bool.
        /// </summary>
        public static void LoadSettings(DTE2 dte)
        {
            // The two indexer strings are the category and page keys under which DTE lists this
            // page's properties; they must match how the page is registered.
            Properties props = dte.Properties["I/O Device Settings CAM3",
                                              "General"];
            foreach (Property prop in props)
            {
                if (prop.Name.Equals("PromptRemoveDevice"))
                {
                    IoWiringToolSettingsSingleton.Instance.PromptRemoveDevice = (bool) prop.Value;
                }
                if (prop.Name.Equals("PromptFreeChannels"))
                {
                    IoWiringToolSettingsSingleton.Instance.PromptFreeChannels = (bool)prop.Value;
                }
                if (prop.Name.Equals("ShowFullDeviceName"))
                {
                    IoWiringToolSettingsSingleton.Instance.ShowFullDeviceName = (bool) prop.Value;
                }
                if (prop.Name.Equals("ShowEmptySlots"))
                {
                    IoWiringToolSettingsSingleton.Instance.ShowEmptySlots = (bool)prop.Value;
                }
                if (prop.Name.Equals("AlwaysExpandDevices"))
                {
                    IoWiringToolSettingsSingleton.Instance.AlwaysExpandDevices = (bool)prop.Value;
                }
            }
        }

        /// <summary>
        /// Mirrors LoadSettings in the other direction: each matching DTE property is overwritten
        /// with the singleton's current value.
        /// </summary>
        public static void SaveSettings(DTE2 dte)
        {
            Properties props = dte.Properties["I/O Device Settings CAM3",
                                              "General"];
            foreach (Property prop in props)
            {
                if (prop.Name.Equals("PromptRemoveDevice"))
                {
                    prop.Value = IoWiringToolSettingsSingleton.Instance.PromptRemoveDevice;
                }
                if (prop.Name.Equals("PromptFreeChannels"))
                {
                    prop.Value = IoWiringToolSettingsSingleton.Instance.PromptFreeChannels;
                }
                if (prop.Name.Equals("ShowFullDeviceName"))
                {
                    prop.Value = IoWiringToolSettingsSingleton.Instance.ShowFullDeviceName;
                }
                if (prop.Name.Equals("ShowEmptySlots"))
                {
                    prop.Value = IoWiringToolSettingsSingleton.Instance.ShowEmptySlots;
                }
                if (prop.Name.Equals("AlwaysExpandDevices"))
                {
                    prop.Value = IoWiringToolSettingsSingleton.Instance.AlwaysExpandDevices;
                }
            }            
        }

        /// <summary>
        /// Applies the defaults to the page first and then copies them into the singleton. Every
        /// singleton value that actually changes raises PropertyChanged, which calls back into
        /// SettingsPropertyChanged and persists again. The base reset runs last, after the
        /// singleton already holds the defaults.
        /// </summary>
        public override void ResetSettings()
        {
            SetDefaultValues();
            IoWiringToolSettingsSingleton.Instance.PromptRemoveDevice = PromptRemoveDevice;
            IoWiringToolSettingsSingleton.Instance.PromptFreeChannels = PromptFreeChannels;
            IoWiringToolSettingsSingleton.Instance.ShowFullDeviceName = ShowFullDeviceName;
            IoWiringToolSettingsSingleton.Instance.ShowEmptySlots = ShowEmptySlots;
            IoWiringToolSettingsSingleton.Instance.AlwaysExpandDevices = AlwaysExpandDevices;
            base.ResetSettings();
        }

        /// <summary>
        /// Refreshes the page from the singleton before it is shown, so the dialog shows the live
        /// values rather than whatever was persisted or defaulted earlier.
        /// </summary>
        protected override void OnActivate(CancelEventArgs e)
        {
            PromptRemoveDevice = IoWiringToolSettingsSingleton.Instance.PromptRemoveDevice;
            PromptFreeChannels = IoWiringToolSettingsSingleton.Instance.PromptFreeChannels;
            ShowFullDeviceName = IoWiringToolSettingsSingleton.Instance.ShowFullDeviceName;
            ShowEmptySlots = IoWiringToolSettingsSingleton.Instance.ShowEmptySlots;
            AlwaysExpandDevices = IoWiringToolSettingsSingleton.Instance.AlwaysExpandDevices;
            // Persists the refreshed values at once, so storage matches the singleton even if the
            // user cancels the dialog.
            SaveSettingsToStorage();
            base.OnActivate(e);
        }

        /// <summary>
        /// Pushes the edited page values into the singleton. Each value that changed fires
        /// PropertyChanged, whose handler re-reads the same value into this page and saves.
        /// </summary>
        protected override void OnApply(PageApplyEventArgs e)
        {
            IoWiringToolSettingsSingleton.Instance.PromptRemoveDevice = PromptRemoveDevice;
            IoWiringToolSettingsSingleton.Instance.PromptFreeChannels = PromptFreeChannels;
            IoWiringToolSettingsSingleton.Instance.ShowFullDeviceName = ShowFullDeviceName;
            IoWiringToolSettingsSingleton.Instance.ShowEmptySlots = ShowEmptySlots;
            IoWiringToolSettingsSingleton.Instance.AlwaysExpandDevices = AlwaysExpandDevices;
            base.OnApply(e);
        }

        private void SetDefaultValues()
        {
            PromptRemoveDevice = false;
            PromptFreeChannels = false;
            ShowFullDeviceName = true;
            ShowEmptySlots = true;
            AlwaysExpandDevices = false;
        }


        /// <summary>
        /// The singleton raises this only with one of the five property names, so exactly one
        /// branch runs per event. Storage is then written for every event.
        /// </summary>
        private void SettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("PromptRemoveDevice"))
            {
                PromptRemoveDevice = IoWiringToolSettingsSingleton.Instance.PromptRemoveDevice;   
            }
            if (e.PropertyName.Equals("PromptFreeChannels"))
            {
                PromptFreeChannels = IoWiringToolSettingsSingleton.Instance.PromptFreeChannels;
            }
            if (e.PropertyName.Equals("ShowFullDeviceName"))
            {
                ShowFullDeviceName = IoWiringToolSettingsSingleton.Instance.ShowFullDeviceName;
            }
            if (e.PropertyName.Equals("ShowEmptySlots"))
            {
                ShowEmptySlots = IoWiringToolSettingsSingleton.Instance.ShowEmptySlots;
            }
            if (e.PropertyName.Equals("AlwaysExpandDevices"))
            {
                AlwaysExpandDevices = IoWiringToolSettingsSingleton.Instance.AlwaysExpandDevices;
            }
            SaveSettingsToStorage();
        }

        /// <summary>
        /// The singleton is static and lives as long as the process, so the handler must be
        /// detached here or the event would keep this page reachable.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                IoWiringToolSettingsSingleton.Instance.PropertyChanged -= SettingsPropertyChanged;
            }
            base.Dispose(disposing);
        }
    }
}
