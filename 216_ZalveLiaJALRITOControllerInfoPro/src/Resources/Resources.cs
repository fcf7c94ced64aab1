using System.IO;

namespace ZalveLia.JALRITO.ControllerInfoProvider.Vsx.Resources
{
    /// <summary>
    /// The package's embedded resources.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The default log configuration, written beside the log when none is there yet.
        /// </summary>
        internal static byte[] ZalveLia_CCW_ControllerInfoProvider_VsxLogConfig
        {
            get
            {
                using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("ZalveLia.JALRITO.ControllerInfoProvider.Vsx.Resources.LogConfig.xml"))
                using (var bytes = new MemoryStream())
                {
                    stream.CopyTo(bytes);
                    return bytes.ToArray();
                }
            }
        }
    }
}
