namespace SELDALOR.Core.Globalization {
    /// <summary>Strongly typed access to AutoRenameRes.resx.</summary>
    public class AutoRenameRes {
        private static global::System.Resources.ResourceManager resourceMan;
        internal AutoRenameRes() { }
        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("SELDALOR.Core.Globalization.AutoRenameRes", typeof(AutoRenameRes).Assembly));
        public static global::System.Globalization.CultureInfo Culture { get; set; }
        public static string ClosedPvcWarning => ResourceManager.GetString("ClosedPvcWarning", Culture);
        public static string CollectingReferences => ResourceManager.GetString("CollectingReferences", Culture);
        public static string GlobalLogicChangeError => ResourceManager.GetString("GlobalLogicChangeError", Culture);
        public static string LocalLogicChangeError => ResourceManager.GetString("LocalLogicChangeError", Culture);
        public static string LockedPouAndClosedPvcWarning => ResourceManager.GetString("LockedPouAndClosedPvcWarning", Culture);
        public static string LockedPouWarning => ResourceManager.GetString("LockedPouWarning", Culture);
        public static string ReferenceUpdateCompleted => ResourceManager.GetString("ReferenceUpdateCompleted", Culture);
        public static string UndoChangeFromVariableEditorWorkaround => ResourceManager.GetString("UndoChangeFromVariableEditorWorkaround", Culture);
        public static string UpdatingReferenceFor => ResourceManager.GetString("UpdatingReferenceFor", Culture);
    }
}
