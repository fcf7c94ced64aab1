namespace ZalveLia.Acf.Globalization {
    
    /// <summary>
    ///   The texts of the ACF package's solution tree, messages and permission warnings.
    /// </summary>
    public class Vsx {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal Vsx() {
        }
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ZalveLia.Acf.Globalization.Vsx", typeof(Vsx).Assembly);
                }
                return resourceMan;
            }
        }
        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        public static string ErrorMsgBoxTitle {
            get { return ResourceManager.GetString("ErrorMsgBoxTitle", resourceCulture); }
        }
        public static string NoPermission {
            get { return ResourceManager.GetString("NoPermission", resourceCulture); }
        }
        public static string SolutionExplorerNodeCaptionDataTypes {
            get { return ResourceManager.GetString("SolutionExplorerNodeCaptionDataTypes", resourceCulture); }
        }
        public static string SolutionExplorerNodeCaptionDependencies {
            get { return ResourceManager.GetString("SolutionExplorerNodeCaptionDependencies", resourceCulture); }
        }
        public static string SolutionExplorerNodeCaptionFunctionBlocks {
            get { return ResourceManager.GetString("SolutionExplorerNodeCaptionFunctionBlocks", resourceCulture); }
        }
        public static string SolutionExplorerNodeCaptionFunctions {
            get { return ResourceManager.GetString("SolutionExplorerNodeCaptionFunctions", resourceCulture); }
        }
        public static string SolutionExplorerNodeCaptionLanguageContainer {
            get { return ResourceManager.GetString("SolutionExplorerNodeCaptionLanguageContainer", resourceCulture); }
        }
        public static string SolutionExplorerNodeCaptionPrograms {
            get { return ResourceManager.GetString("SolutionExplorerNodeCaptionPrograms", resourceCulture); }
        }
        public static string SolutionExplorerNodeCaptionProjectViews {
            get { return ResourceManager.GetString("SolutionExplorerNodeCaptionProjectViews", resourceCulture); }
        }
        public static string SolutionExplorerNodeCaptionVariableGroups {
            get { return ResourceManager.GetString("SolutionExplorerNodeCaptionVariableGroups", resourceCulture); }
        }
        public static string WarningNoDebuggableProjectFoundMessage {
            get { return ResourceManager.GetString("WarningNoDebuggableProjectFoundMessage", resourceCulture); }
        }
        public static string WarningNoDebuggableProjectFoundTitle {
            get { return ResourceManager.GetString("WarningNoDebuggableProjectFoundTitle", resourceCulture); }
        }
        public static string WarningUnauthorizedAccessToProject {
            get { return ResourceManager.GetString("WarningUnauthorizedAccessToProject", resourceCulture); }
        }
    }
}
