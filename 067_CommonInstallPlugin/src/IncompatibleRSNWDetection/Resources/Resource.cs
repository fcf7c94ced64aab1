// Strongly typed access to Resource.resx, the plug-in's strings (its generated designer file was missing).
using System.Resources;

namespace IncompatibleRSNWDetection.Resources
{
    internal class Resource
    {
        private static readonly ResourceManager resourceMan = new ResourceManager("IncompatibleRSNWDetection.Resources.Resource", typeof(Resource).Assembly);

        internal static string IDS_OLDRSNW_FOUND_TITLE => resourceMan.GetString("IDS_OLDRSNW_FOUND_TITLE");

        internal static string IDS_OLDRSNW_FOUND => resourceMan.GetString("IDS_OLDRSNW_FOUND");
    }
}
