// Strongly typed access to Resources.resx, the plug-in's strings (its generated designer file was missing).
using System.Resources;

namespace CommonInstallPlugin.Resources
{
    internal class Resources
    {
        private static readonly ResourceManager resourceMan = new ResourceManager("CommonInstallPlugin.Resources.Resources", typeof(Resources).Assembly);

        internal static string IDS_EARLIER_CONVERTER => resourceMan.GetString("IDS_EARLIER_CONVERTER");
    }
}
