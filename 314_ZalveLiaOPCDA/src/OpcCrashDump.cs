using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Writes a mini dump of the server process after an unexpected exception, so that the failure
    /// can be examined later. The file goes to the log folder (the temporary folder while the log
    /// folder is not known yet) and is named after the place that failed:
    /// ZalveLiaOPC_&lt;place&gt;_&lt;time&gt;.dmp. Where the system's dump writer (dbghelp) is not
    /// there, nothing is written and the place is logged instead.
    /// </summary>
    internal static class OpcCrashDump
    {
        private const uint MiniDumpNormal = 0;

        [DllImport("dbghelp.dll", SetLastError = true)]
        private static extern bool MiniDumpWriteDump(IntPtr hProcess, uint processId, IntPtr hFile, uint dumpType,
            IntPtr exceptionParam, IntPtr userStreamParam, IntPtr callbackParam);

        public static void CreateMiniDump(string place)
        {
            string folder = IsaOpcServer.UserParams == null ? null : IsaOpcServer.UserParams.LogPath;
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                folder = Path.GetTempPath();
            }
            string fileName = Path.Combine(folder, "ZalveLiaOPC_" + Sanitize(place) + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".dmp");
            bool written = false;
            try
            {
                using (FileStream file = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                using (Process process = Process.GetCurrentProcess())
                {
                    written = MiniDumpWriteDump(process.Handle, (uint)process.Id, file.SafeFileHandle.DangerousGetHandle(),
                        MiniDumpNormal, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                }
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception e)
            {
                Form1.OPCLog.Warn("OpcCrashDump: no dump written for " + place + ": " + e.Message);
            }
            if (!written && File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }

        private static string Sanitize(string place)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                place = place.Replace(c, '_');
            }
            return place;
        }
    }
}
