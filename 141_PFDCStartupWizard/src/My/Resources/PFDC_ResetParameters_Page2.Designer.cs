namespace PFDCStartupWizard.My.Resources
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class PFDC_ResetParameters_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal PFDC_ResetParameters_Page2()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("PFDCStartupWizard.PFDC_ResetParameters_Page.PFDC_ResetParameters_Page2", typeof(PFDC_ResetParameters_Page2).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string CannotReset
        {
            get { return ResourceManager.GetString("CannotReset", resourceCulture); }
        }

        internal static string ErrorOnReset
        {
            get { return ResourceManager.GetString("ErrorOnReset", resourceCulture); }
        }

        internal static string OfflineLabel
        {
            get { return ResourceManager.GetString("OfflineLabel", resourceCulture); }
        }

        internal static string ParametersReset
        {
            get { return ResourceManager.GetString("ParametersReset", resourceCulture); }
        }

        internal static string ReadOnlyLabel
        {
            get { return ResourceManager.GetString("ReadOnlyLabel", resourceCulture); }
        }

        internal static string ResetDescription
        {
            get { return ResourceManager.GetString("ResetDescription", resourceCulture); }
        }

        internal static string ResetExplanation
        {
            get { return ResourceManager.GetString("ResetExplanation", resourceCulture); }
        }

        internal static string ResetParametersQuestion
        {
            get { return ResourceManager.GetString("ResetParametersQuestion", resourceCulture); }
        }

        internal static string ResetParametersTitle
        {
            get { return ResourceManager.GetString("ResetParametersTitle", resourceCulture); }
        }

        internal static string StatusResetYes
        {
            get { return ResourceManager.GetString("StatusResetYes", resourceCulture); }
        }
    }
}
