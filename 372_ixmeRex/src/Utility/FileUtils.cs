using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ixmeRex.Utility
{
    /// <summary>
    /// Finds the processes that hold a file open, through the system's restart manager. Where
    /// there is no restart manager (not Windows) the answer is null, as for any failure.
    /// </summary>
    public static class FileUtils
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct RM_UNIQUE_PROCESS
        {
            public int dwProcessId;
            public System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct RM_PROCESS_INFO
        {
            public RM_UNIQUE_PROCESS Process;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string strAppName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string strServiceShortName;
            public int ApplicationType;
            public uint AppStatus;
            public uint TSSessionId;
            [MarshalAs(UnmanagedType.Bool)] public bool bRestartable;
        }

        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        private static extern int RmStartSession(out uint pSessionHandle, int dwSessionFlags, string strSessionKey);

        [DllImport("rstrtmgr.dll")]
        private static extern int RmEndSession(uint pSessionHandle);

        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        private static extern int RmRegisterResources(uint pSessionHandle, uint nFiles, string[] rgsFilenames,
            uint nApplications, [In] RM_UNIQUE_PROCESS[] rgApplications, uint nServices, string[] rgsServiceNames);

        [DllImport("rstrtmgr.dll")]
        private static extern int RmGetList(uint dwSessionHandle, out uint pnProcInfoNeeded, ref uint pnProcInfo,
            [In, Out] RM_PROCESS_INFO[] rgAffectedApps, ref uint lpdwRebootReasons);

        public static List<Process> WhoIsLocking(string path)
        {
            try
            {
                uint handle;
                if (RmStartSession(out handle, 0, Guid.NewGuid().ToString()) != 0)
                    return null;
                try
                {
                    if (RmRegisterResources(handle, 1, new[] { path }, 0, null, 0, null) != 0)
                        return null;
                    uint needed, count = 0, reasons = 0;
                    RM_PROCESS_INFO[] infos = null;
                    int result = RmGetList(handle, out needed, ref count, null, ref reasons);
                    if (result == 234) // more data: ask again with room for the list
                    {
                        infos = new RM_PROCESS_INFO[needed];
                        count = needed;
                        result = RmGetList(handle, out needed, ref count, infos, ref reasons);
                    }
                    if (result != 0)
                        return null;
                    List<Process> processes = new List<Process>();
                    for (int i = 0; i < count; i++)
                    {
                        try { processes.Add(Process.GetProcessById(infos[i].Process.dwProcessId)); }
                        catch (ArgumentException) { } // the process has ended since
                    }
                    return processes;
                }
                finally
                {
                    RmEndSession(handle);
                }
            }
            catch (DllNotFoundException)
            {
                return null;
            }
            catch (EntryPointNotFoundException)
            {
                return null;
            }
        }
    }
}
