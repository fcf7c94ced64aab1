namespace SELDALOR.Expansion.EP24VDC
{
    /// <summary>
    /// Strings and the embedded module profile of the EP24VDC module (EP24VDCResources.resx).
    /// </summary>
    internal class EP24VDCResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("SELDALOR.Expansion.EP24VDC.EP24VDCResources", typeof(EP24VDCResources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The module profile (ModuleTypes) that the page manager parses.
        /// </summary>
        internal static string EP24VDC
        {
            get { return ResourceManager.GetString("EP24VDC"); }
        }

        internal static string InitEP24VDCMgrFailedMessage
        {
            get { return ResourceManager.GetString("InitEP24VDCMgrFailedMessage"); }
        }
    }
}
