namespace PluginsInstall.Properties
{
    using System.Configuration;

    // No file gives the defaults: the plug-ins are taken from a "Plugins" folder and copied to a
    // "Product" folder, both beside the tool, and the log goes to PluginsInstall.log there.
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("Product")]
        public string DestFolder
        {
            get { return (string)this["DestFolder"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("Plugins")]
        public string SourceFolder
        {
            get { return (string)this["SourceFolder"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("PluginsInstall.log")]
        public string LogFilenamePath
        {
            get { return (string)this["LogFilenamePath"]; }
        }
    }
}
