using System;

namespace TELVEVIO.Protocol.CIP
{
    /// <summary>
    /// The part of FileManager that callers use through an interface, so tests can supply their own
    /// implementation.
    /// </summary>
    public interface IFileManager
    {
        UInt32 Mount(out UInt32 sessionID);

        UInt32 UnMount(UInt32 sessionID);

        UInt32 DownloadFile(String source, String dest_dir, Action<int> cb);

        int Move(String source, String destination);

        /// <summary>
        /// Function to get the amount of free space in controller
        /// </summary>
        UInt32 GetInternalFreeSpaceInByte(out UInt64 ulValue);
    }
}
