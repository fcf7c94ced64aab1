using System.Collections.Generic;
using SELDALOR.AutomationInterface.GraphicTerminal.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types;

namespace SELDALOR.AutomationInterface.GraphicTerminal.Types
{
    /// <summary>
    /// A graphic terminal project: its application, the managers of its content, and the transfer
    /// of the application to and from a terminal.
    /// </summary>
    public interface ICcwGraphicTerminalProject : ICcwProject
    {
        string ChaFilePath { get; }
        IGraphicTerminalData GraphicTerminalData { get; }
        string ApplicationName { get; }
        bool OpenGraphicTerminalApplication(string fileName, string projectPath);
        bool CreateGraphicTerminalApplication(string projectFolderPath, string chaFileName);
        void SetOrientation(int orientation);
        IGraphicTerminalDataBase GetGraphicTerminalProjectData();
        IEnumerable<IGraphicTerminalTypeBase> EnumChildren();
        void DownloadApplication(string sourcePath, string applicationName, string devicePath, string password);
        void UploadApplication(string devicePath, string applicationName, string targetPath, string password);
    }
}
