/*
 * Holds the single OPC server for the process. The first call to CreateOpcServer logs version
 * details and builds a CcwOpcServer, and later calls leave that server in place. The server sits
 * in a static field, so every EvvoLor instance shares it, and IsaOpcServer returns null until
 * creation.
 */
namespace ZalveLia.OPC.DA
{
    using ZalveLia.Opc.Api;
    using ZalveLia.Opc.ProductInfo.Api;
    using log4net;
    using Softing.OPCToolbox.Server;
    using System;
    using System.Diagnostics;
    using System.IO;

    public class EvvoLor
    {
        private static IsaOpcServer _opcServer;

        public IsaOpcServer IsaOpcServer =>
            _opcServer;

        public void CreateOpcServer()
        {
            if (_opcServer == null)
            {
                LogStartedVersion();
                _opcServer = new CcwOpcServer();
            }
        }

        private void LogStartedVersion()
        {
            // File and product versions come from the process's main executable, while the
            // "Compiled" time is the last write time of the assembly running this code.
            Process currentProcess = Process.GetCurrentProcess();
            string fileName = currentProcess.MainModule.FileName;
            FileVersionInfo product = FileVersionInfo.GetVersionInfo(fileName);
            System.Reflection.Assembly asmbly = System.Reflection.Assembly.GetExecutingAssembly();
            FileInfo fi = new FileInfo(asmbly.Location);
            DateTime lastModificationTime = fi.LastWriteTime;
            Form1.OPCLog.Info("Starting Fenlevio IXLCIP Gateway OPC DA30.2 (File Version: " + product.FileMajorPart + "." + product.FileMinorPart + "." + product.FileBuildPart + "." + product.FilePrivatePart + ", Product Version: " + product.ProductVersion + ", Compiled : " + lastModificationTime + ")");
            string environmentVariable = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
            Form1.OPCLog.Info("Platform : " + environmentVariable);
        }
    }
}
