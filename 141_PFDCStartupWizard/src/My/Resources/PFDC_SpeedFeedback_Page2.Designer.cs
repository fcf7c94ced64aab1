namespace PFDCStartupWizard.My.Resources
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class PFDC_SpeedFeedback_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal PFDC_SpeedFeedback_Page2()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("PFDCStartupWizard.PFDC_SpeedFeedback_Page.PFDC_SpeedFeedback_Page2", typeof(PFDC_SpeedFeedback_Page2).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string Arm_FldWeaken_Error
        {
            get { return ResourceManager.GetString("Arm_FldWeaken_Error", resourceCulture); }
        }

        internal static string ConfigureStepFour
        {
            get { return ResourceManager.GetString("ConfigureStepFour", resourceCulture); }
        }

        internal static string DCTachConfig
        {
            get { return ResourceManager.GetString("DCTachConfig", resourceCulture); }
        }

        internal static string EncoderVoltage
        {
            get { return ResourceManager.GetString("EncoderVoltage", resourceCulture); }
        }

        internal static string NoDCTachConfig
        {
            get { return ResourceManager.GetString("NoDCTachConfig", resourceCulture); }
        }

        internal static string NoEncoderVoltage
        {
            get { return ResourceManager.GetString("NoEncoderVoltage", resourceCulture); }
        }
    }
}
