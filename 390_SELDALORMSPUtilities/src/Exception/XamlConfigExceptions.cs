using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.MSP.Exception
{
    /// <summary>
    /// A XAML configuration page file could not be loaded or parsed.
    /// </summary>
    public class XamlFeaturePageException : CCWException
    {
        public XamlFeaturePageException(string msg, System.Exception inner) : base(msg, inner) { }
    }

    /// <summary>
    /// A data source configuration file is missing, has no loader for its version, or holds a
    /// data structure that cannot be loaded (e.g. two data sources of one name).
    /// </summary>
    public class XamlConfigDataStructException : CCWException
    {
        public XamlConfigDataStructException(string msg, System.Exception inner) : base(msg, inner) { }
    }

    /// <summary>
    /// A package resource file is missing, has no loader for its version, or holds a text key
    /// twice.
    /// </summary>
    public class ResourceFileStructureException : CCWException
    {
        public ResourceFileStructureException(string msg, System.Exception inner) : base(msg, inner) { }
    }
}
