/*
 * Creates the DPI-protocol adapters a config class uses: one to read its instance set, one to read
 * and write commands over the manager's connection, and one for config block data.
 */
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.Config
{
    internal class DpiConfigReadSourceFactory : IConfigReadSourceFactory
    {

        public ILongReadable GetInstanceSetReader(IDpiConfigClass owner)
        {
            return new InstanceSetDpiAdapter(owner);
        }

        public IWritable<DpiConfigCommands> GetCommandReaderWriter(IDpiCommandValue owner)
        {
            return new CommandDpiAdapter(owner, owner.Manager.Connection);
        }

        public IWritable<DpiConfigBlockData> GetConfigBlockReaderWriter(IDpiConfigLoadValue owner)
        {
            return new ConfigBlockDpiAdapter(owner);
        }
    }
}
