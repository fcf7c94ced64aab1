namespace SELDALOR.UserManual.Properties {
    /// <summary>Strongly typed access to Resources.resx; no file gives the texts, they are chosen from the keys.</summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("SELDALOR.UserManual.Properties.Resources", typeof(Resources).Assembly));
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
        internal static string MissingAcrobatReaderErrorText => ResourceManager.GetString("MissingAcrobatReaderErrorText", Culture);
        internal static string UserManualNotInstalledSuffixText => ResourceManager.GetString("UserManualNotInstalledSuffixText", Culture);
    }
}
