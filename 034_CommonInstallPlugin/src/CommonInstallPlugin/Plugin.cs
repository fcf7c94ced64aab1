/*
 * Reads a product's uninstall command from the 32-bit view of the local machine registry, runs
 * external programs while optionally feeding them this process's console input, and turns registry
 * values into strings. PatchRollupUnInstallString opens the Uninstall subkey, reads the kind of
 * UninstallString with GetValueKind, converts the value with ConvertRegistryKeyToString and logs
 * the result. Logging goes through the static PluginCallback, which all instances share, so it
 * must be set before any logging call. Every path that finds no value returns an empty string.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics; 
using Microsoft.Win32; 
using IFenlevioSetup;

namespace CommonInstallPlugin
{
    public class Plugin
    {
        /// <summary>
        /// These static fields are shared by every instance and by the static methods, and both
        /// WriteToLog overloads send their text through PluginCallback.
        /// </summary>
        public static IFenlevioSetupStage PluginStage;
        public static IFenlevioSetupCallback PluginCallback;
        public static IFenlevioSetupProduct PluginProduct;
        public const string MLConverterProductVersion = "3.00.00";
        public const string MLConverterProductName = "CCW MicroLogix to Micro800 Conversion Tool";
        public const int MAX_PATH = 260;

        /// <summary>
        /// Get the uninstall string for Patch Rollup to uninstall.
        /// </summary>
        /// <returns>UnInstallString to uninstall patch rollup.</returns>
        private string PatchRollupUnInstallString()
        {
            RegistryHive rh = RegistryHive.LocalMachine;
            RegistryKey rk = null;
            // On 64-bit Windows this view maps HKLM\SOFTWARE to the WOW6432Node branch, where
            // 32-bit installers write their uninstall entries.
            RegistryView rv = RegistryView.Registry32;
            string UnInstallString = "";

            // Open the registry to get proper uninstall information from Windows registry for Micro800 feature pack
            rk = RegistryKey.OpenBaseKey(rh, rv);

            // Get the UninstallString from special registry key 
            if (rk != null)
            {
                // OpenSubKey with one argument opens the key read-only and returns null when the
                // key is missing.
                RegistryKey subKey = rk.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\CCW v11 - Micro800 Controller Feature Pack Patch Rollup");
                if (subKey == null)
                {
                    WriteToLog("Cannot find registry key: SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\CCW v11 - Micro800 Controller Feature Pack");
                }
                else
                {
                    object valObj = subKey.GetValue("UninstallString");
                    if (valObj != null)
                    {
                        // The kind decides how the value is cast during conversion; a kind the
                        // switch does not name, such as ExpandString, falls to ToString.
                        RegistryValueKind regValueKind = subKey.GetValueKind("UninstallString");
                        UnInstallString = ConvertRegistryKeyToString(valObj, regValueKind);
                        // A DWord or QWord of zero also converts to an empty string, so such a
                        // value is treated the same as a missing one.
                        if (UnInstallString.Length > 0)
                        {
                            WriteToLog("Get Uninstall Patch Rollup string for Micro800 11.01:");
                            WriteToLog(UnInstallString);
                            return UnInstallString;
                        }
                    }
                }
            }
            else
            {
                WriteToLog("Cannot Open HKLM");
            }
            return UnInstallString;
        }

        /// <summary>
        /// Run external application.
        /// </summary>
        /// <param name="appName">Application name</param>
        /// <param name="commandLine">Command line option</param>
        /// <param name="dwExitCode">External program exit code</param>
        /// <param name="bReadData">True if this process's console input has to be passed to the process</param>
        /// <returns>True if the process was started.</returns>
        public static bool RunProcess(string appName, string commandLine, out int dwExitCode, bool bReadData)
        {
            // The exit code stays -1 when an exception is thrown before the process's exit code is
            // read.
            bool bResult = false; 
            dwExitCode = -1;

            ProcessStartInfo startInfo = new ProcessStartInfo();
            // Redirecting standard input or output requires UseShellExecute to be false.
            startInfo.UseShellExecute = false;

            startInfo.CreateNoWindow = true;

            startInfo.RedirectStandardInput = true;
            startInfo.RedirectStandardOutput = true;

            if (appName != string.Empty)
                startInfo.FileName = appName;

            if (!String.IsNullOrEmpty(commandLine))
                startInfo.Arguments = commandLine;

            try
            {
                Process process = new Process();
                process.StartInfo = startInfo;

                bResult = process.Start();

                // Starts asynchronous reading of the child's output so that a full pipe cannot
                // stop the child, whether or not its input is fed; there is no handler for the lines.
                process.BeginOutputReadLine();

                if (bReadData)
                {
                    StreamWriter inputWriter = process.StandardInput;

                    string strRead;
                    int lineno = 0;
                    // Forwards lines until Console.ReadLine returns an empty line or null at end
                    // of input; for input "a", "b", "" the child receives two lines and the loop
                    // stops.
                    do
                    {
                        strRead = Console.ReadLine();
                        if (!string.IsNullOrEmpty(strRead))
                        {
                            lineno++;
                            inputWriter.WriteLine(strRead);
                        }
                    } while (!string.IsNullOrEmpty(strRead));

                    // Closing the pipe gives the child end-of-file on its input, so a child that
                    // reads until then can finish before WaitForExit.
                    inputWriter.Close();
                }

                // There is no timeout, so this blocks until the child exits.
                process.WaitForExit();
                
                dwExitCode = process.ExitCode;

                process.Dispose();

            }
            catch
            {
                bResult = false;
            }

            return bResult;
        }
                
        #region helper  functions
        /// <summary>
        /// Binary and MultiString values become comma-joined lists, e.g. bytes {1, 2, 255} give
        /// "1,2,255"; a zero DWord or QWord gives an empty string.
        /// </summary>
        protected String ConvertRegistryKeyToString(object objRegValue, RegistryValueKind regValueKind)
        {
            StringBuilder value = new StringBuilder(); 

            switch (regValueKind)
            {
                case RegistryValueKind.Binary:
                    byte[] arrBytes = (byte[])objRegValue;
                    foreach (byte b in arrBytes)
                    {
                        value.AppendFormat("{0},", b);
                    }
                    break;
                case RegistryValueKind.MultiString:
                    String[] arrStrings = (String[])objRegValue;
                    foreach (String s in arrStrings)
                    {
                        value.AppendFormat("{0},", s);
                    }
                    break;
                case RegistryValueKind.DWord:
                    int recoveryValue = (int)objRegValue;
                    if (recoveryValue != 0)
                    {
                        value.AppendFormat("{0}", recoveryValue);

                    }
                    break;
                case RegistryValueKind.QWord:
                    long qRecoveryValue = (long)objRegValue;
                    if (qRecoveryValue != 0)
                    {
                        value.AppendFormat("{0}", qRecoveryValue);
                    }
                    break;
                default:
                    value.AppendFormat("{0}", objRegValue.ToString());
                    break;
            }

            String valueString = value.ToString();

            // TrimEnd removes every trailing comma, so a last multi-string entry that ends in
            // commas also loses them.
            return valueString.TrimEnd(new char[] { ',' });
        }

        void WriteToLog(params object[] obj)
        {
            // While PluginCallback is null this overload writes nothing.
            if (PluginCallback != null)
            {
                // Each argument is appended with no separator after the tab-terminated tag.
                StringBuilder log = new StringBuilder("[CCWRMUninstallerPlugin]:\t"); 
                foreach (object o in obj)
                {
                    log.Append(o);
                }
                PluginCallback.WriteToLog(log.ToString());
            }
        }

        /// <summary>
        /// A call with one string argument binds here rather than to the params overload, because
        /// C# prefers a method that applies in normal form over an expanded params form.
        /// </summary>
        static void WriteToLog(string message)
        {
            PluginCallback.WriteToLog("[CCWRMUninstallerPlugin]:\t" + message);
        }
        #endregion
    }
 
}
