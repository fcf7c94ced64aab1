namespace SELDALOR.GUI.Action {
    /// <summary>Strongly typed access to Resources.resx.</summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("SELDALOR.GUI.Action.Resources", typeof(Resources).Assembly));
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
        internal static string ToolWindowTitle => ResourceManager.GetString("ToolWindowTitle", Culture);
        internal static string CanNotCreateWindow => ResourceManager.GetString("CanNotCreateWindow", Culture);
    }
}
