namespace PFDCStartupWizard.My.Resources
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class PFDC_RampRates_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal PFDC_RampRates_Page2()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("PFDCStartupWizard.PFDC_RampRates_Page.PFDC_RampRates_Page2", typeof(PFDC_RampRates_Page2).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string ActualAccelTime
        {
            get { return ResourceManager.GetString("ActualAccelTime", resourceCulture); }
        }

        internal static string ActualDecelTime
        {
            get { return ResourceManager.GetString("ActualDecelTime", resourceCulture); }
        }

        internal static string CheckBoxTip
        {
            get { return ResourceManager.GetString("CheckBoxTip", resourceCulture); }
        }

        internal static string ClickForChoices
        {
            get { return ResourceManager.GetString("ClickForChoices", resourceCulture); }
        }
    }
}
