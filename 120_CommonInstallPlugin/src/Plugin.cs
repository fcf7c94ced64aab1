/*
 * Acts as a setup-host plugin that logs each stage it is called for and, at post-install, may run
 * a bundled auto-configure tool. The entry method stores the host's stage, callback and product
 * objects in static fields and reads the UI mode. RSLCConfig checks an uninstall registry entry
 * for a high-enough version and checks that no alias subkeys exist under a driver key. It then
 * stops a running process or service and runs the tool with -restart. With several IP-enabled
 * adapters, it stops the process again and re-creates it through a COM ProgID. Logging uses the
 * static callback, so that callback must be set before any helper runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IFenlevioSetup;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Threading;

namespace CommonInstallPlugin
{
    public class Plugin
    {
        /// <summary>
        /// Set at the start of every PerformFenlevioSetupAction call. WriteToLog and RSLCConfig
        /// read these fields, so calling them before the first entry call would find them null.
        /// </summary>
        public static IFenlevioSetupStage PluginStage;
        public static IFenlevioSetupCallback PluginCallback;
        public static IFenlevioSetupProduct PluginProduct;
        /// <summary>
        /// Used only as the prefix of the tool's folder path in the post-install branch.
        /// </summary>
        static string versionInfo = "12.00.00";
        /// <summary>
        /// Fenlevio setup plugin Action
        /// </summary>
        /// <param name="pStage"></param>
        /// <param name="pCallback"></param>
        /// <param name="pProduct"></param>
        /// <returns></returns>
        public bool PerformFenlevioSetupAction(
            IFenlevioSetupStage pStage,
            IFenlevioSetupCallback pCallback,
            IFenlevioSetupProduct pProduct)
        {
            // The fields are stored before anything else so that the static WriteToLog and the
            // helpers can reach the callback and product.
            PluginStage = pStage;
            PluginCallback = pCallback;
            PluginProduct = pProduct;

            bool bResult = true;
            // The mode is read once here, but only the post-install branch uses it.
            InstallUIMode enumInstallMode = pCallback.GetInstallUIMode();
            // Each stage test is a separate if rather than else-if, so every block whose predicate
            // is true runs in one call. bResult is never changed, so the method returns true
            // unless an exception escapes.
            if (pStage.IsStage_Initialize())
            {

                WriteToLog("Initialize stage starts.");

                WriteToLog("Initialize stage ends.");
            }

            if (pStage.IsStage_ProductSelectedForInstallChanged())
            {
                WriteToLog("ProductSelectedForInstallChanged stage starts.");
                WriteToLog("ProductSelectedForInstallChanged stage ends.");
            }

            if (pStage.IsStage_SetupLanguageChanged())
            {
                WriteToLog("SetupLanguageChanged stage starts.");
                WriteToLog("SetupLanguageChanged stage ends.");
            }

            if (pStage.IsStage_PreConfigureFeatures())
            {
                WriteToLog("PreConfigureFeatures stage starts.");
                WriteToLog("PreConfigureFeatures stage ends.");
            }

            if (pStage.IsStage_PreInstall())
            {
                WriteToLog("PreInstall stage starts.");
                WriteToLog("PreInstall stage ends.");
            }

            if (pStage.IsStage_PostInstall())
            {
                WriteToLog("PostInstall stage starts.");

                // Configuration is skipped only in Silent mode when more than one enabled adapter
                // is found; in every other mode it runs.
                if (enumInstallMode != InstallUIMode.Silent || !MultiAdaptorExist())//"SWT" mode not show RSLinx Driver dialog
                {
                    // The result has no drive or leading separator, so it is a relative path. For
                    // example, "12.00.00-CCW" later becomes
                    // "12.00.00-CCW\Tools\RSLinxDriverAutoConfigure.exe".
                    string rootProductFolder = versionInfo + "-CCW";
                    RSLCConfig(rootProductFolder);
                }

                WriteToLog("PostInstall stage ends.");
            }

            return bResult;
        }

        private bool IsRSLCCompatibleWithCCW()
        {
            // Two uninstall entries are tried in order: the first key's DisplayVersion wins, and
            // the second is read only when the first gives an empty string.
            string guid42 = "{34540622-805E-4CC7-98CF-65A43E99CF4D}";
            string guid43 = "{391E3F23-FB5D-40CE-83EA-1478E9BEF59A}";
            bool isCompatible = false;

            string uninstallKeyPath = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\";
            string displayVersionName = "DisplayVersion";
            string keypath;
            string version = string.Empty;

            keypath = uninstallKeyPath;
            keypath += guid42;
            RegistryKey rslcUninstallKey = Registry.LocalMachine.OpenSubKey(keypath);
            if (rslcUninstallKey != null)
            {
                // GetValue returns null when the value is missing, which gives an empty string here.
                version = Convert.ToString(rslcUninstallKey.GetValue(displayVersionName));
            }
            // An empty version means either the key is missing or it has no DisplayVersion, and
            // both cases fall through to the second key.
            if (version.Length == 0)
            {
                keypath = uninstallKeyPath;
                keypath += guid43;
                RegistryKey rslc5UninstallKey = Registry.LocalMachine.OpenSubKey(keypath);
                if (rslc5UninstallKey != null)
                {
                    version = Convert.ToString(rslc5UninstallKey.GetValue(displayVersionName));
                }
            }

            if (version.Length > 0)
            {
                PluginCallback.WriteToLog("[CCWRSLCPlugin]: RSLC version:" , version);
                // The version is compared as major.minor.patch integers. Example: "3.60.1" gives 3
                // == 3, 60 == 60 and 1 >= 1, so it is compatible. "3.59.9" fails all three tests,
                // and "4.0" passes on the major part alone because || short-circuits before index
                // 1 is read.
                string[] RSLCVersionArray = version.Split('.');

                if (RSLCVersionArray.Length != 0)
                {
                    if (Convert.ToInt32(RSLCVersionArray[0]) > 3
                        || (Convert.ToInt32(RSLCVersionArray[0]) == 3 && Convert.ToInt32(RSLCVersionArray[1]) > 60)
                        || (Convert.ToInt32(RSLCVersionArray[0]) == 3 && Convert.ToInt32(RSLCVersionArray[1]) == 60 && Convert.ToInt32(RSLCVersionArray[2]) >= 1))
                    {
                        isCompatible = true;
                    }
                }

            }

            return isCompatible;
        }

        private bool IsExistingEIPDrv()
        {
            // The driver counts as already configured only when this key exists and has at least
            // one subkey; an existing key with no subkeys is treated as absent.
            RegistryKey ethernetIPKey = Registry.LocalMachine.OpenSubKey(@"Software\Fenlevio Software\RSLinx\Drivers\AB_ETHIP");

            if (ethernetIPKey != null)
            {
                string[] aliases = ethernetIPKey.GetSubKeyNames();

                if (aliases.Length > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Counts the Win32_NetworkAdapterConfiguration instances that are IP enabled, and is true
        /// only when there is more than one.
        /// </summary>
        private bool MultiAdaptorExist()
        {
            List<ManagementObject> enableNICs = new List<ManagementObject>();

            ManagementClass objMC = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection objMOC = objMC.GetInstances();

            foreach (ManagementObject objMO in objMOC)
            {
                if (Convert.ToBoolean(objMO["IPEnabled"])) enableNICs.Add(objMO);
            }
            
            if (enableNICs.Count() > 1) return true;
            else return false;
        }

        /// <summary>
        /// Steps run in a fixed order, and each step gates the next: a version check, a check for
        /// existing aliases, then stopping the process. The tool runs only if the process is
        /// confirmed stopped, so it does not start while the old instance is still running.
        /// </summary>
        public void RSLCConfig(string strRootProductFolder)
        {
            int retExitCode = -1;


            if (IsRSLCCompatibleWithCCW())
            {
                if (!IsExistingEIPDrv())
                {
                    if (StopRSLinx())
                    {
                        strRootProductFolder += @"\Tools\RSLinxDriverAutoConfigure.exe";
                        // bReadData is false, so nothing is forwarded to the tool's input; the
                        // call blocks until the tool exits. The exit code stays -1 if starting or
                        // waiting throws.
                        RunProcess(strRootProductFolder, " -restart", out retExitCode, false);
                        PluginCallback.WriteToLog("RSLCConfig run:", strRootProductFolder," -restart",".\r\n");
                        PluginCallback.WriteToLog("RSLCConfig finished with exit code:",retExitCode,".\r\n");

                        // The adapter count is re-queried here. When more than one adapter is
                        // enabled, the process is stopped again and a new instance is created
                        // through COM. Because of short-circuiting, StopRSLinx runs only when
                        // multiple adapters exist.
                        if (MultiAdaptorExist() && StopRSLinx())
                        {
                            object rslinx = StartRSLinx(PluginProduct, PluginCallback);
                            if (rslinx != null)
                            {
                                WriteToLog("Start RSLinx: succeeded.");
                            }
                            else
                            {
                                PluginCallback.WriteToLog("Start RSLinx: CoCreateInstance failed.",Marshal.GetLastWin32Error());
                            }
                        }

                    }
                }
                else
                {
                    WriteToLog("RSLCConfig: EthernetIP already existed.\r\n");
                }
            }
            else
            {
                WriteToLog("RSLCConfig: RSLC Not Compatible with CCW.");
            }
        }

        private object StartRSLinx(IFenlevioSetupProduct pProduct, IFenlevioSetupCallback pCallback)
        {
            object result = null;

            // GetTypeFromProgID returns null when the ProgID is not registered. In that case no
            // instance is created and null is returned, which RSLCConfig logs as a failure.
            Type rslinxType = Type.GetTypeFromProgID("RSLinx.RSLinx.1");

            if (rslinxType != null)
            {
                result = Activator.CreateInstance(rslinxType);
            }

            return result;
        }

        /// <summary>
        /// Returns whether Start succeeded, and any exception in starting, forwarding input or
        /// waiting gives false. dwExitCode is preset to -1 so callers see -1 whenever the exit code
        /// was never read.
        /// </summary>
        public static bool RunProcess(String appName, string commandLine, out int dwExitCode, bool bReadData)
        {

            bool bSucceed = false;

            dwExitCode = (int)(-1);

            var processInfo = new ProcessStartInfo();
            processInfo.UseShellExecute = false;
            processInfo.CreateNoWindow = true;
            processInfo.RedirectStandardInput = true;
            processInfo.RedirectStandardOutput = true;
            // FileName is left unset when appName is empty, and Start then throws, which the catch
            // turns into false.
            if (appName != string.Empty)
            {
                processInfo.FileName = appName;
            }

            if (!string.IsNullOrEmpty(commandLine))
            {
                processInfo.Arguments = commandLine;
            }

            try
            {
                Process proc = new Process();
                proc.StartInfo = processInfo;
                bSucceed = proc.Start();


                //
                //create a reader if we redirect standard output
                //
                if (bReadData)
                {
                    StreamWriter sw = proc.StandardInput;

                    //
                    //capture the output
                    //
                    proc.BeginOutputReadLine();

                    string textLine;
                    int i = 0;
                    do
                    {
                        textLine = Console.ReadLine();
                        if (string.IsNullOrEmpty(textLine) == false)
                        {
                            i++;
                            //
                            //input into the queue
                            // received by the userInput handler
                            //
                            sw.WriteLine(textLine);
                        }
                    } while (!(string.IsNullOrEmpty(textLine)));

                    sw.Close();
                }

                // This waits with no timeout, so a child that never exits blocks the installer
                // here.
                proc.WaitForExit();
                dwExitCode = proc.ExitCode;

                proc.Dispose();
            }
            catch
            {
                bSucceed = false;
            }

            return (bSucceed);
        }

        /// <summary>
        /// Escalates in three steps, each taken only if the previous one left the process running:
        /// stop the service, send a close message, then kill. Returns true if no process by that
        /// name exists at the start.
        /// </summary>
        private bool StopRSLinx()
        {
            const string processName = "RSLINX";
            bool stopAttemptInProgress;

            // stop RSLinx service
            stopAttemptInProgress = ProcessTermination.DoesProcessExist(processName);
            if (stopAttemptInProgress)
            {
                // A successful service stop (within 3000 ms) clears the flag, so the close and
                // kill steps are skipped.
                stopAttemptInProgress = !ProcessTermination.StopService("RSLinx", 3000);
                if (!stopAttemptInProgress)
                {
                    WriteToLog("RSLinx Classic service stopped successfully");
                }
            }

            // stop RSLinx nicely first...
            if (stopAttemptInProgress)
            {
                ProcessTermination.SendWMClose(processName);
            }
            int timeOut = 0;
            // Polls at most 5 times, one second apart, so this step waits about 5 seconds at most.
            // The loop leaves early once the process is gone.
            while (stopAttemptInProgress && timeOut < 5)
            {
                stopAttemptInProgress = ProcessTermination.DoesProcessExist(processName);
                if (stopAttemptInProgress)
                {

                    WriteToLog("Waiting post WM_CLOSE to RSLinx");
                    Thread.Sleep(1000);

                }
                else
                {
                    break;
                }
                timeOut++;
            }

            // ... then with guns blazing
            if (ProcessTermination.DoesProcessExist(processName))
            {
                stopAttemptInProgress = !ProcessTermination.KillProcess(processName);
            }

            timeOut = 0;
            // Same 5-poll, one-second wait as above, so the whole method can take more than 10
            // seconds in the worst case.
            while (stopAttemptInProgress && timeOut < 5)
            {
                stopAttemptInProgress = ProcessTermination.DoesProcessExist(processName);
                if (stopAttemptInProgress)
                {
                    WriteToLog("Waiting Kill process to kill RSLinx");
                    Thread.Sleep(1000);
                }
                else
                {
                    break;
                }
                timeOut++;
            }

            if (stopAttemptInProgress == true)
            {
                // Still running.
                WriteToLog("Unable to stop RSLinx Classic by any means");
            }
            else
            {
                WriteToLog("RSLinx Classic application stopped successfully (via message)");
            }
            return !stopAttemptInProgress;
        }

        /// <summary>
        /// Every message gets the plugin tag prefix and a tab, and goes to the host callback, which
        /// must already be stored.
        /// </summary>
        private static void WriteToLog(string message)
        {
            PluginCallback.WriteToLog("[CCWRSLCPlugin]:\t" + message);
        }
    }
}
