namespace SELDALOR.Expansion.IA8
{
    /// <summary>
    /// Strings and the embedded module profile of the IA8 module (IA8Resources.resx).
    /// </summary>
    internal class IA8Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("SELDALOR.Expansion.IA8.IA8Resources", typeof(IA8Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The module profile (ModuleTypes) that the page manager parses.
        /// </summary>
        internal static string IA8
        {
            get { return ResourceManager.GetString("IA8"); }
        }

        internal static string InitIA8MgrFailedMessage
        {
            get { return ResourceManager.GetString("InitIA8MgrFailedMessage"); }
        }
    }
}
