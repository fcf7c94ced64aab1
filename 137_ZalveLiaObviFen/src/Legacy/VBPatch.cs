/*
 * Runs VbPatch.exe from the install Bin folder on one file, passing its full path in quotes, and
 * returns the exit code.
 */
namespace ZalveLia.ObviFen.Legacy
{
    using System.Diagnostics;
    using System.IO;

    public class VBPatch
    {
        private const string ApplicationName = "VbPatch.exe";

        public static int Execute(FileInfo file)
        {
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = Path.Combine(Home.BinPath, VBPatch.ApplicationName);
            psi.Arguments = string.Format("\"{0}\"", file.FullName);
            psi.WorkingDirectory = Home.BinPath;
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;
            using (Process process = new Process())
            {
                process.StartInfo = psi;
                process.Start();
                // 10,000,000 ms is about 2.8 hours.
                int timeout = 10000000; // milisseconds (about 3 hours)
                bool exited = process.WaitForExit(timeout);
                if (exited)
                    return process.ExitCode;
                else
                {
                    // On timeout, the process is ended and an exception is thrown instead of
                    // returning an exit code.
                    process.Kill();
                    throw new System.InvalidOperationException();
                }
            }
        }
        public static bool IsValid
        {
            get
            {
                // Requires an install path before checking that the executable exists.
                if (!Home.IsValid) return false;
                return File.Exists(Path.Combine(Home.BinPath, VBPatch.ApplicationName));
            }
        }
    }
}
