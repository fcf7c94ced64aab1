namespace ZalveLia.Acf.VsxBase.Context
{
    using System;
    using Microsoft.VisualStudio.Shell;

    /// <summary>The shell's global services, or null when the code runs without a shell (a tool or a test).</summary>
    internal static class GlobalServices
    {
        public static object Get(Type serviceType)
        {
            try
            {
                return Package.GetGlobalService(serviceType);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
