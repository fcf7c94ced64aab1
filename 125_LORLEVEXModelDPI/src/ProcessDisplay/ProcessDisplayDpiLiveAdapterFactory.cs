using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.ProcessDisplay
{
    /// <summary>
    /// A class that manages creating Process Display live cache and translator/persistor.
    /// </summary>
    public class ProcessDisplayDpiLiveAdapterFactory : IProcessDisplayDpiLiveAdapterFactory
    {
        /// <summary>
        /// To read, write or share the process display for a DPI device.
        /// </summary>
        /// <param name="owner">The process display whose info is to be worked with.</param>
        /// <returns>Current reader/writer of process display.</returns>
        public IWritable<DpiProcessDisplayProcessCommand> GetProcessCommandWriter(IDpiProcessCommand owner)
        {
            // Both adapters use the owner's manager connection, so they talk to the same device as
            // the owner.
            return new ProcessCommandDpiAdapter(owner, owner.Manager.Connection);
        }

        /// <summary>
        /// To read, write or share the process display for a DPI device.
        /// </summary>
        /// <param name="owner">The process display whose info is to be worked with.</param>
        /// <returns>Current read/writer of process display.</returns>
        public IWritable<DpiProcessDisplayFullAllInfo> GetProcessDisplayFullInfoReaderWriter(IDpiProcessDisplayReadFull owner)
        {
            return new ProcessDisplayFullDpiAdapter(owner, owner.Manager.Connection);
        }
    }
}
