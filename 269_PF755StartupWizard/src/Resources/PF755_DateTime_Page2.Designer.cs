namespace PF755_StartupWizard.PF755_DateTimeResources {
    /// <summary>Strongly typed access to the PF755_DateTime_Page2 strings (PF755_StartupWizard.PF755_DateTimeResources.PF755_DateTime_Page2.resources).</summary>
    internal class PF755_DateTime_Page2 {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PF755_StartupWizard.PF755_DateTimeResources.PF755_DateTime_Page2", typeof(PF755_DateTime_Page2).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string BatteryFailed {
            get { return ResourceManager.GetString("BatteryFailed", resourceCulture); }
        }

        internal static string No {
            get { return ResourceManager.GetString("No", resourceCulture); }
        }

        internal static string OK {
            get { return ResourceManager.GetString("OK", resourceCulture); }
        }

        internal static string Yes {
            get { return ResourceManager.GetString("Yes", resourceCulture); }
        }
    }
}
