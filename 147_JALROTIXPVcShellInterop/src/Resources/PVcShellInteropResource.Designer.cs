namespace PVcShellInterop.Resources {
    /// <summary>Strongly typed access to PVcShellInteropResource.resx.</summary>
    public class PVcShellInteropResource {
        private static global::System.Resources.ResourceManager resourceMan;
        internal PVcShellInteropResource() { }
        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PVcShellInterop.Resources.PVcShellInteropResource", typeof(PVcShellInteropResource).Assembly));
        public static global::System.Globalization.CultureInfo Culture { get; set; }
        public static string SyncTagName => ResourceManager.GetString("SyncTagName", Culture);
    }
}
