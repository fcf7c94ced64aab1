/*
 * Runs plci.exe from the install Bin folder with export or import command lines and returns its
 * exit code. Every public call ends in Execute, which blocks until the tool exits.
 */
namespace ZalveLia.ObviFen.Legacy
{
    using System.Diagnostics;
    using System.IO;

    public class Plci
    {
        #region Fields (1) 

        private static string ApplicationName = "plci.exe";

        #endregion Fields 

        #region Methods (4) 

        // Public Methods (4) 

        public static int Export(string projectPath, string targetPath, string targetIdentifier)
        {
            // Export("\"C:\P\"", "D:\T", "7") gives -E -D"C:\P" -F"D:\T" -R7; the quotes are
            // trimmed first so they are not doubled.
            string format = @"-E -D""{0}"" -F""{1}"" -R{2}";
            string arguments = string.Format(format, projectPath.Trim(new char[] { '"' }), targetPath.Trim(new char[] { '"' }), targetIdentifier);

            return Plci.Execute(arguments);
        }

        public static int Import(string projectPath)
        {
            string format = @"-I -D""{0}"" ";
            string arguments = string.Format(format, projectPath.Trim(new char[] { '"' }));

            return Plci.Execute(arguments);
        }

        public static int Import(string projectPath, string targetPath)
        {
            string format = @"-I -D""{0}"" -F""{1}""";
            string arguments = string.Format(format, projectPath.Trim(new char[] { '"' }), targetPath.Trim(new char[] { '"' }));

            return Plci.Execute(arguments);
        }

        /// <summary>
        /// The working directory is also Bin. WaitForExit has no timeout here, so a hung tool
        /// blocks the caller. Check IsValid first, because the path is not tested.
        /// </summary>
        public static int Execute(string arguments)
        {
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = Path.Combine(Home.BinPath, Plci.ApplicationName);
            psi.Arguments = arguments;
            psi.WorkingDirectory = Home.BinPath;
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;
            using (Process process = new Process())
            {
                process.StartInfo = psi;
                process.Start();
                process.WaitForExit();
                return process.ExitCode;
            }
        }
        #endregion Methods 
        #region Properties (1) 

        public static bool IsValid
        {
            get
            {
                // Without an install path, BinPath would be relative, so the tool is not looked
                // up.
                if (!Home.IsValid)
                    return false;
                return File.Exists(Path.Combine(Home.BinPath, Plci.ApplicationName));
            }
        }
        #endregion Properties 
    }
}
