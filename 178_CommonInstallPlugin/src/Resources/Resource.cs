// Strongly typed access to Resource.resx, the plug-in's strings (its generated designer file was missing).
using System.Resources;

namespace CommonInstallPlugin.Resources
{
    internal class Resource
    {
        private static readonly ResourceManager resourceMan = new ResourceManager("CommonInstallPlugin.Resources.Resource", typeof(Resource).Assembly);

        internal static string IDS_ENABLING_NET35 => resourceMan.GetString("IDS_ENABLING_NET35");

        internal static string IDS_DOTNET35DIALOG_TITLE => resourceMan.GetString("IDS_DOTNET35DIALOG_TITLE");

        internal static string IDS_DOTNET35NOTINSTALLED_DATAILS => resourceMan.GetString("IDS_DOTNET35NOTINSTALLED_DATAILS");
    }
}
