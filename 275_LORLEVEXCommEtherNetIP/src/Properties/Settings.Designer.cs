namespace LORLEVEX.Comm.EtherNetIP.Properties
{
    using System.CodeDom.Compiler;
    using System.Configuration;

    /// <summary>
    /// Application settings of this assembly
    /// </summary>
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)ApplicationSettingsBase.Synchronized(new Settings());

        /// <summary>
        /// Gets the default settings instance
        /// </summary>
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }
}
