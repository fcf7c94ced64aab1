/*
 * Wraps a native helper library that borrows and returns licenses and reads a disk host ID, and
 * turns any non-zero native status into a CrutchException. Borrow and Return call the native
 * function first. Only when it succeeds do they log the operation remotely through the shared
 * FTACommon wrapper. Failures of that remote log are traced and swallowed, so they never undo a
 * completed borrow or return. DiskVSN takes the first token of the native disk ID output and
 * caches it in a static field that all instances share.
 */
namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    class Crutch : ICrutch
    {
        /// <summary>
        /// These are P/Invoke declarations for the native helper. String arguments are passed as
        /// UTF-16 pointers, and the error text comes back in a char array the caller supplies, with
        /// its length given in characters.
        /// </summary>
        static internal class FLEXlm
        {
            [DllImport("FTActivationBoostCrutch.dll", CharSet = CharSet.Unicode)]
            internal static extern int Borrow([MarshalAs(UnmanagedType.LPWStr)] string feature,
                                              [MarshalAs(UnmanagedType.LPWStr)] string version,
                                              [MarshalAs(UnmanagedType.LPWStr)] string serialNumber,
                                              [MarshalAs(UnmanagedType.LPWStr)] string userName,
                                              [MarshalAs(UnmanagedType.LPWStr)] string dateString,
                                                                                int days,
                                                                                int hours,
                                              [MarshalAs(UnmanagedType.LPWStr)] string flexPath,
                                                                            out int statusContext,
                                                                            out int errInfoMajorError,
                                                                            out int errInfoMinorError,
                                                                            out int errInfoSystemError,
                                                                                char [] errorStringBuf,
                                                                                 int errorStringBufLength);
            /// <summary>
            /// Return takes the same kinds of arguments as Borrow but in a different order, with
            /// flexPath second. Callers must follow this order, not Borrow's.
            /// </summary>
            [DllImport("FTActivationBoostCrutch.dll", CharSet = CharSet.Unicode)]
            internal static extern int Return([MarshalAs(UnmanagedType.LPWStr)] string feature,
                                              [MarshalAs(UnmanagedType.LPWStr)] string flexPath,
                                              [MarshalAs(UnmanagedType.LPWStr)] string version,
                                              [MarshalAs(UnmanagedType.LPWStr)] string serialNumber,
                                              [MarshalAs(UnmanagedType.LPWStr)] string userName,
                                                                            out int statusContext,
                                                                            out int errInfoMajorError,
                                                                            out int errInfoMinorError,
                                                                            out int errInfoSystemError,
                                                                          char [] errorStringBuf,
                                                                          int errorStringBufLength);
            [DllImport("FTActivationBoostCrutch.dll", CharSet = CharSet.Unicode)]
            internal static extern int GetBorrowedLicenseBegin(out IntPtr job);
            /// <summary>
            /// HostIDDisk is declared with the ANSI character set, unlike the other imports, so the
            /// StringBuilder is filled with narrow characters. strLength tells the native side how
            /// much room the StringBuilder has.
            /// </summary>
            [DllImport("FTActivationBoostCrutch.dll", CharSet = CharSet.Ansi)]
            internal static extern int HostIDDisk(StringBuilder diskIDs, int strLength);
            [DllImport("FTActivationBoostCrutch.dll", CharSet = CharSet.Unicode)]
            internal static extern int GetBorrowedLicenseNext(IntPtr job,
                                                  out IntPtr borrowStat,
                                                             char[] featureBuf,
                                                             int featureBufLength,
                                                  out long startTime,
                                                  out long endTime);
            [DllImport("FTActivationBoostCrutch.dll", CharSet = CharSet.Unicode)]
            internal static extern int GetBorrowedLicenseEnd(IntPtr job);
        }

        private ITrace tracer;
        private FTACommon.FTACommonWrapper ftaCommon;
        /// <summary>
        /// This field is static, so a disk serial found by one instance is returned by every
        /// instance for the rest of the process.
        /// </summary>
        private static string vsn;

        public Crutch(ITrace tracer, FTACommon.FTACommonWrapper ftaCommon)
        {
            this.tracer = tracer;
            this.ftaCommon = ftaCommon;
        }

        /// <summary>
        /// Borrows a feature through the native library for the given days and hours. A non-zero
        /// status becomes a CrutchException that carries the status, its context, the three error
        /// codes and the native error text, and nothing is logged remotely in that case.
        /// </summary>
        public void Borrow(string feature, string version, string serialNumber, string userName, string dateString, int days, int hours, string flexPath)
        {
            const int bufferSize = 256;
            char[] buffer = new char[bufferSize];
            int statusContext, errInfoMajorError, errInfoMinorError, errInfoSystemError;

            int status = FLEXlm.Borrow(feature, version, serialNumber, userName, dateString, days, hours, flexPath,
                                            out statusContext, out errInfoMajorError, out errInfoMinorError, out errInfoSystemError, buffer, bufferSize);
            if (status != 0)
            {
                throw new CrutchException(status, statusContext, errInfoMajorError, errInfoMinorError, errInfoSystemError, new string(buffer));
            }

            // A remote log failure is only traced. By this point the license is already borrowed,
            // and throwing here would make the caller believe the borrow had failed.
            try
            {
                ftaCommon.RemoteLogBorrow(feature, version, serialNumber, null, -1, days, hours);
            }
            catch(Exception e)
            {
                tracer.Trace("Crutch.Borrow - RemoteLogBorrow exception: {0}", e.ToString());
            }
        }

        /// <summary>
        /// Gives a borrowed feature back, mirroring Borrow. A native failure throws CrutchException
        /// before any remote logging, and a remote logging failure is traced but not rethrown.
        /// </summary>
        public void Return(string feature, string flexPath, string version, string serialNumber, string userName)
        {
            const int bufferSize = 256;
            char[] buffer = new char[bufferSize];
            int statusContext, errInfoMajorError, errInfoMinorError, errInfoSystemError;

            int status = FLEXlm.Return(feature, flexPath, version, serialNumber, userName,
                                            out statusContext, out errInfoMajorError, out errInfoMinorError, out errInfoSystemError, buffer, bufferSize);
            if (status != 0)
            {
                throw new CrutchException(status, statusContext, errInfoMajorError, errInfoMinorError, errInfoSystemError, new string(buffer));
            }

            try
            {
                ftaCommon.RemoteLogReturn(feature, version, serialNumber, null, -1);
            }
            catch(Exception e)
            {
                tracer.Trace("Crutch.Return - RemoteLogBorrow exception: {0}", e.ToString());
            }
        }

        /// <summary>
        /// Returns the disk volume serial number. The value is cached internally.
        /// </summary>
        /// <returns>The volume serial number, or null if it was unavailable.</returns>
        public string DiskVSN()
        {
            // Returns the cached value without calling native code again. A failed lookup leaves
            // vsn null, so the next call tries again.
            if (vsn != null)
            {
                return vsn;
            }

            StringBuilder ids = new StringBuilder(4096);
            if (FLEXlm.HostIDDisk(ids, 4096) != 0)
            {
                return null;
            }

            // Quotes are removed and the text is split on whitespace, and only the first ID is
            // used. For output "disk_serial_num=3e4f" "7a1b", the tokens are disk_serial_num=3e4f
            // and 7a1b. The first is uppercased to DISK_SERIAL_NUM=3E4F, and removing the prefix
            // leaves 3E4F.
            ids.Replace("\"", "");
            string[] tokens = ids.ToString().Split();
            if (tokens.Length == 0)
            {
                return null;
            }

            string rawVsn = tokens[0].ToUpper();
            // Uppercasing first lets the prefix match whatever its original case. A token without
            // the prefix is kept whole.
            rawVsn = rawVsn.Replace("DISK_SERIAL_NUM=", "");
            if (rawVsn.Length >= 0)
            {
                vsn = rawVsn;
            }

            return vsn;
        }
    }

    /// <summary>
    /// Holds the native status, its context, the three error-info codes and the native error text,
    /// so callers can see why a borrow or return failed. No message is passed to the base
    /// Exception.
    /// </summary>
    public class CrutchException : Exception
    {
        private int status, statusContext, errorInfoMajorError, errorInfoMinorError, errorInfoSystemError;
        private string errorInfoString;
        public int Status { get { return status; } }
        public int StatusContext { get { return statusContext; } }
        public int ErrorInfoMajorError { get { return errorInfoMajorError; } }
        public int ErrorInfoMinorError { get { return errorInfoMinorError; } }
        public int ErrorInfoSystemError { get { return errorInfoSystemError; } }
        public string ErrorInfoString { get { return errorInfoString; } }

        public CrutchException(int status, int statusContext, int errorInfoMajorError, int errorInfoMinorError, int errorInfoSystemError, string errorInfoString)
        {
            this.status = status;
            this.statusContext = statusContext;
            this.errorInfoMajorError = errorInfoMajorError;
            this.errorInfoMinorError = errorInfoMinorError;
            this.errorInfoSystemError = errorInfoSystemError;
            this.errorInfoString = errorInfoString;
        }
    }
}
