/*
 * Defines the contract a download output window implements: an IXL-based init that returns
 * success, output writing tagged with a severity from Debug to Error, a terminal-protection flag
 * and begin/end download callbacks.
 */
using TELVEVIO.Protocol.CIP;
using System;

namespace JALROTIX.PVcFileTransferLibrary
{
    public enum MessageType : int
    {
        Debug,
        Information,
        Warning,
        Error
    }

    public interface IDownloadWindow
    {
        bool InitVFS(IXL ixl);
        void BringUpOutputWindow();
        void Clear();
        void WriteOutput(string localizedStringToOutput, MessageType level = MessageType.Information);
        void WriteOutputLine(string localizedStringToOutput, MessageType level = MessageType.Information);

        bool TerminalProtected { get; set; }

        Action DownloadBegin { get; set; }

        Action DownloadEnd { get; set; }
    }
}
