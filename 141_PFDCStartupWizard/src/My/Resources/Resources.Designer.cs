namespace PFDCStartupWizard.My.Resources
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("PFDCStartupWizard.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string S10
        {
            get { return ResourceManager.GetString("S10", resourceCulture); }
        }

        internal static string S11
        {
            get { return ResourceManager.GetString("S11", resourceCulture); }
        }

        internal static string S9
        {
            get { return ResourceManager.GetString("S9", resourceCulture); }
        }

        internal static string WizardDescription
        {
            get { return ResourceManager.GetString("WizardDescription", resourceCulture); }
        }

        internal static string WizardToolTips
        {
            get { return ResourceManager.GetString("WizardToolTips", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap connection_line
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("connection_line", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap control_board
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("control_board", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap normally_open
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("normally_open", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap terminal_33_33
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("terminal_33_33", resourceCulture); }
        }
    }
}
