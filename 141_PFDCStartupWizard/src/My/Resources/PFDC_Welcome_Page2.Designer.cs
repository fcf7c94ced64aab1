namespace PFDCStartupWizard.My.Resources
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class PFDC_Welcome_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal PFDC_Welcome_Page2()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("PFDCStartupWizard.PFDC_Welcome_Page.PFDC_Welcome_Page2", typeof(PFDC_Welcome_Page2).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string DescriptionRTF
        {
            get { return ResourceManager.GetString("DescriptionRTF", resourceCulture); }
        }

        internal static string DriveIsRunning
        {
            get { return ResourceManager.GetString("DriveIsRunning", resourceCulture); }
        }

        internal static string DriveRunning
        {
            get { return ResourceManager.GetString("DriveRunning", resourceCulture); }
        }

        internal static string ExplanationRTF
        {
            get { return ResourceManager.GetString("ExplanationRTF", resourceCulture); }
        }
    }
}
