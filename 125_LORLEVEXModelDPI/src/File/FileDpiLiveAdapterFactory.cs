/*
 * Creates the live DPI adapters for file command status, compressed data and write commands. Each
 * adapter is bound to its owner and to the connection of the owner's manager.
 */
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.File
{
    public class FileDpiLiveAdapterFactory : IFileDpiLiveAdapterFactory
    {
        public IReadable GetCommandStatus(IDpiCommandStatus owner)
        {
            return new FileCommandStatusAdapter(owner, owner.Manager.Connection);
        }

        public IReadable GetFileCompressedData(IDpiFileCompressedData owner)
        {
            return new FileCompressedDataAdapter(owner, owner.Manager.Connection);
        }

        public IWritable<FileWriteCommand> GetWriteCommand(IDpiWriteCommand owner)
        {
            return new FileWriteCommandAdapter(owner, owner.Manager.Connection);
        }
    }
}
