namespace PelreVo.My.Resources
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The part's strings, read from PelreVo.My.Resources.PelreVoResource.resources.
    /// </summary>
    internal static class PelreVoResource
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("PelreVo.My.Resources.PelreVoResource", typeof(PelreVoResource).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string ControlLost { get { return ResourceManager.GetString("ControlLost", Culture); } }
        internal static string NoClone { get { return ResourceManager.GetString("NoClone", Culture); } }
        internal static string NoSetCmdRef { get { return ResourceManager.GetString("NoSetCmdRef", Culture); } }
        internal static string RW_exception { get { return ResourceManager.GetString("RW_exception", Culture); } }
        internal static string LogicCommand_Error { get { return ResourceManager.GetString("LogicCommand_Error", Culture); } }
        internal static string Reference_Error { get { return ResourceManager.GetString("Reference_Error", Culture); } }
        internal static string cant_make_SchemCreator { get { return ResourceManager.GetString("cant_make_SchemCreator", Culture); } }
        internal static string in_function { get { return ResourceManager.GetString("in_function", Culture); } }
        internal static string read_only { get { return ResourceManager.GetString("read_only", Culture); } }
    }
}
