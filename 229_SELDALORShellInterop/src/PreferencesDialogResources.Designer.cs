namespace SELDALOR.ShellInterop {
    /// <summary>Strongly typed access to PreferencesDialogResources.resx.</summary>
    public class PreferencesDialogResources {
        private static global::System.Resources.ResourceManager resourceMan;
        internal PreferencesDialogResources() { }
        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("SELDALOR.ShellInterop.PreferencesDialogResources", typeof(PreferencesDialogResources).Assembly));
        public static global::System.Globalization.CultureInfo Culture { get; set; }
        public static string ApplicationTitle => ResourceManager.GetString("ApplicationTitle", Culture);
        public static string ProjectFolder => ResourceManager.GetString("ProjectFolder", Culture);
        public static string DataLogCustomPath => ResourceManager.GetString("DataLogCustomPath", Culture);
        public static string RecipeCustomPath => ResourceManager.GetString("RecipeCustomPath", Culture);
        public static string PreferencesFolderEmptyErrorMessage => ResourceManager.GetString("PreferencesFolderEmptyErrorMessage", Culture);
        public static string PreferencesFolderIncorrectFolderErrorMessage => ResourceManager.GetString("PreferencesFolderIncorrectFolderErrorMessage", Culture);
        public static string PreferencesFolderNotExistErrorMessage => ResourceManager.GetString("PreferencesFolderNotExistErrorMessage", Culture);
        public static string PreferencesFolderCantCreateErrorMessage => ResourceManager.GetString("PreferencesFolderCantCreateErrorMessage", Culture);
        public static string PreferencesFolderWriteProtectErrorMessage => ResourceManager.GetString("PreferencesFolderWriteProtectErrorMessage", Culture);
        public static string PreferencesFolderInaccessibleNetworkMessage => ResourceManager.GetString("PreferencesFolderInaccessibleNetworkMessage", Culture);
        public static string CommunicationTimeoutEmptyMessage => ResourceManager.GetString("CommunicationTimeoutEmptyMessage", Culture);
        public static string CommunicationTimeoutRangeMessage => ResourceManager.GetString("CommunicationTimeoutRangeMessage", Culture);
        public static string CommunicationTimeoutInvalidValue => ResourceManager.GetString("CommunicationTimeoutInvalidValue", Culture);
    }
}
