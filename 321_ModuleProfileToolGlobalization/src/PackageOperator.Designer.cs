namespace ModuleProfileTool.Globalization {
    /// <summary>Strongly typed access to PackageOperator.resx.</summary>
    public class PackageOperator {
        private static global::System.Resources.ResourceManager resourceMan;
        internal PackageOperator() { }
        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("ModuleProfileTool.Globalization.PackageOperator", typeof(PackageOperator).Assembly));
        public static global::System.Globalization.CultureInfo Culture { get; set; }
        public static string PackagingFilesEmptyMessage => ResourceManager.GetString("PackagingFilesEmptyMessage", Culture);
        public static string PackagingNameNullMessage => ResourceManager.GetString("PackagingNameNullMessage", Culture);
        public static string PackagingInUseMessage => ResourceManager.GetString("PackagingInUseMessage", Culture);
        public static string PackagingFailedMessage => ResourceManager.GetString("PackagingFailedMessage", Culture);
    }
}
