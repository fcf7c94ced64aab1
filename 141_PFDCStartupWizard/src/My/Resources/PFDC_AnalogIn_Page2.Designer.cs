namespace PFDCStartupWizard.My.Resources
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class PFDC_AnalogIn_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal PFDC_AnalogIn_Page2()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("PFDCStartupWizard.PFDC_AnalogIn_Page.PFDC_AnalogIn_Page2", typeof(PFDC_AnalogIn_Page2).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string AnalogInputText
        {
            get { return ResourceManager.GetString("AnalogInputText", resourceCulture); }
        }

        internal static string Circuit_JumperSetting_C
        {
            get { return ResourceManager.GetString("Circuit_JumperSetting_C", resourceCulture); }
        }

        internal static string Circuit_JumperSetting_V
        {
            get { return ResourceManager.GetString("Circuit_JumperSetting_V", resourceCulture); }
        }
    }
}
