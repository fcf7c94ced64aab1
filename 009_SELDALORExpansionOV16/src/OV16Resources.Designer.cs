namespace SELDALOR.Expansion.OV16
{
    /// <summary>
    /// Strings and the embedded module profile of the OV16 module (OV16Resources.resx).
    /// </summary>
    internal class OV16Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("SELDALOR.Expansion.OV16.OV16Resources", typeof(OV16Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The module profile (ModuleTypes) that the page manager parses.
        /// </summary>
        internal static string OV16
        {
            get { return ResourceManager.GetString("OV16"); }
        }

        internal static string InitOV16MgrFailedMessage
        {
            get { return ResourceManager.GetString("InitOV16MgrFailedMessage"); }
        }
    }
}
