using IFenlevioSetup;

namespace CommonInstallPlugin
{
    public partial class Plugin
    {
        /// <summary>
        /// A serial number is asked for the products that AddSerialNumberToProduct gives one to:
        /// Connected Components Workbench and Upgrade to Developer, in the Developer Edition bundle.
        /// </summary>
        private static bool IsSerialNumberRequired(IFenlevioSetupProduct pProduct)
        {
            return PluginCallback.GetSoftwareBundleEdition() == "Developer Edition"
                && (pProduct.GetName().Equals("Connected Components Workbench")
                    || pProduct.GetName().Equals("Upgrade to Developer"));
        }

        /// <summary>
        /// The serial-number page is needed unless an upgrade finds the serial number that the
        /// earlier install registered, which PreConfigureFeatures then hands on.
        /// </summary>
        private static bool IsSerialNumberNeeded(IFenlevioSetupProduct pProduct)
        {
            return IsSerialNumberRequired(pProduct)
                && !(pProduct.IsUpgrade() && !string.IsNullOrEmpty(GetSerialNumInReg()));
        }
    }
}
