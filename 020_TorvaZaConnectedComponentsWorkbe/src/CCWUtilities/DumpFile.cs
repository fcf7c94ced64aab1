using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using SELDALOR.Logger;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    /// <summary>
    /// Writes a mini dump of the running process when a caller catches an unexpected exception
    /// (the catalog manager does so before it reports a failed project creation). The dump goes to
    /// the temp folder, named after the caller and the time; where the system's dump writer
    /// (dbghelp) is missing, the failure is only logged.
    /// </summary>
    public static class DumpFile
    {
        private const int MiniDumpNormal = 0;

        private static readonly CCWLogger Logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        [DllImport("dbghelp.dll", SetLastError = true)]
        private static extern bool MiniDumpWriteDump(IntPtr hProcess, uint processId, IntPtr hFile, int dumpType,
            IntPtr exceptionParam, IntPtr userStreamParam, IntPtr callbackParam);

        /// <summary>
        /// Returns the dump file's path, or null when no dump could be written. The context, when
        /// given, is logged with the path.
        /// </summary>
        public static string CreateMiniDump(string name, object context)
        {
            var fileName = string.Format("{0}_{1:yyyyMMdd_HHmmss}.dmp", name, DateTime.Now);
            var path = Path.Combine(Path.GetTempPath(), string.Join("_", fileName.Split(Path.GetInvalidFileNameChars())));
            try
            {
                using (var process = Process.GetCurrentProcess())
                using (var stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.Write))
                {
                    if (!MiniDumpWriteDump(process.Handle, (uint)process.Id, stream.SafeFileHandle.DangerousGetHandle(),
                        MiniDumpNormal, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero))
                    {
                        throw new IOException("MiniDumpWriteDump failed, error " + Marshal.GetLastWin32Error());
                    }
                }
                Logger.ErrorFormat("Mini dump written to {0} ({1})", path, context);
                return path;
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Unable to write a mini dump for {0}: {1}", name, ex.Message);
                try
                {
                    File.Delete(path);
                }
                catch (Exception)
                {
                    // the empty file stays; nothing else to do
                }
                return null;
            }
        }
    }
}
