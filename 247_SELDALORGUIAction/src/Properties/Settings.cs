namespace SELDALOR.GUI.Action.Properties
{
    /// <summary>
    /// User settings of the action windows: their sizes and dock states, one "device#window#..."
    /// entry each, saved when the process exits.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private const string EmptyList = "<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />";

        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue(EmptyList)]
        public global::System.Collections.Specialized.StringCollection WindowSizes
        {
            get { return (global::System.Collections.Specialized.StringCollection)this["WindowSizes"]; }
            set { this["WindowSizes"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue(EmptyList)]
        public global::System.Collections.Specialized.StringCollection WindowDocks
        {
            get { return (global::System.Collections.Specialized.StringCollection)this["WindowDocks"]; }
            set { this["WindowDocks"] = value; }
        }
    }
}
