namespace Trending.JsProxy.Properties {
    /// <summary>Strongly typed access to Resources.resx.</summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("Trending.JsProxy.Properties.Resources", typeof(Resources).Assembly));
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
        internal static string SaveDialogTitle => ResourceManager.GetString("SaveDialogTitle", Culture);
    }
}
