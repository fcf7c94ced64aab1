namespace ZalveLia.ObviFen.Workbench.LCDDisplay.VsIntegration
{
    using Microsoft.VisualStudio.Shell;

    /// <summary>
    /// Manages top-level functions for the LCDDisplay button customization.
    /// </summary>
    public class LCDDisplayCustomizationSingleton : ZalveLia.Workbench.Dictionary.GUI.VsInteraction.BasicCustomizationSingleton
    {
        /// <summary>
        /// This is a singleton, so it can only be instanciated within the static class.
        /// </summary>
        protected LCDDisplayCustomizationSingleton() : base()
        {
        }

        /// <summary>
        ///  Lazy instantiation, instantiated when first used.
        /// </summary>
        public static readonly LCDDisplayCustomizationSingleton Instance = new LCDDisplayCustomizationSingleton();
    }
}
