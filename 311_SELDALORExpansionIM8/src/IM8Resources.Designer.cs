namespace SELDALOR.Expansion.IM8
{
    /// <summary>
    /// Strings and the embedded module profile of the IM8 module (IM8Resources.resx).
    /// </summary>
    internal class IM8Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("SELDALOR.Expansion.IM8.IM8Resources", typeof(IM8Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The module profile (ModuleTypes) that the page manager parses.
        /// </summary>
        internal static string IM8
        {
            get { return ResourceManager.GetString("IM8"); }
        }

        internal static string InitIM8MgrFailedMessage
        {
            get { return ResourceManager.GetString("InitIM8MgrFailedMessage"); }
        }
    }
}
