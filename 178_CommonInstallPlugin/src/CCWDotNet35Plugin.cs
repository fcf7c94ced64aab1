/*
 * Makes sure the .NET Framework 3.5 feature is turned on during the setup host's Initialize stage,
 * and reports to the user when it cannot be. Plugin.PerformFenlevioSetupAction is the entry point.
 * It saves the stage, callback and product objects in static fields, fills the language table, and
 * calls DotNET35Imp.Initialize. On Windows 7 and newer, when the registry shows 3.5 is missing,
 * Initialize runs dism.exe synchronously with WOW64 file redirection turned off. If that fails, it
 * shows a localized help page or writes to the console, depending on the install UI mode. All
 * other stages only write log lines.
 */
using System.Collections.Generic;
using System;
using IFenlevioSetup;
using System.Threading;

namespace CommonInstallPlugin
{

    public class Plugin
    {
        /// <summary>
        /// These are static so the static WriteToLog can reach the callback. PluginCallback must be
        /// assigned before any log call, or WriteToLog dereferences null.
        /// </summary>
        public static IFenlevioSetupStage PluginStage;
        public static IFenlevioSetupCallback PluginCallback;
        public static IFenlevioSetupProduct PluginProduct;

        /// <summary>
        /// Maps a UI culture LCID to the suffix of a help page file name, which GetLocalHelp reads.
        /// The table is static, so every Plugin instance shares it.
        /// </summary>
        public static Dictionary<int, string> dictLocalName = new Dictionary<int,string>();
        /// <summary>
        /// This is a per-instance guard for filling the shared table.
        /// </summary>
        public bool bflag = true;

        /// <summary>
        /// Each stage test is independent, so the method runs a block for every stage the stage
        /// object reports. The result is false only when the Initialize stage runs and
        /// DotNET35Imp.Initialize fails; every other path returns true.
        /// </summary>
        public bool PerformFenlevioSetupAction(IFenlevioSetupStage pStage, IFenlevioSetupCallback pCallback, IFenlevioSetupProduct pProduct)
	    {
            // These are stored first because every WriteToLog call below reads PluginCallback.
            PluginStage = pStage;
            PluginCallback = pCallback;
            PluginProduct = pProduct;

            // default as success.
            bool rtnVal = true;
            InstallUIMode uimode = pCallback.GetInstallUIMode();

            if (pStage.IsStage_Initialize())
            {
                WriteToLog("Initialize stage starts.");

                // Dictionary.Add throws on a key that is already present, so the flag stops
                // repeated Initialize calls on this instance from adding the entries twice.
                if (bflag)
                {
                    dictLocalName.Add(2052, "CHS");
                    dictLocalName.Add(1036, "FRA");
                    dictLocalName.Add(1040, "ITA");
                    dictLocalName.Add(1046, "PTB");
                    dictLocalName.Add(1031, "DEU");
                    dictLocalName.Add(3082, "ESP");
                    dictLocalName.Add(1033, "ENU");
                    dictLocalName.Add(1041, "JPN");
                    dictLocalName.Add(1042, "KOR");
                    bflag = false;
                }
                // This call returns true when the feature is already enabled, when the OS is older
                // than Windows 7, or when enabling it succeeds.
                if (!DotNET35Imp.Initialize(pCallback, pProduct))
                {
                    rtnVal = false;
                }

                WriteToLog("Initialize stage ends.");
            }
		    
		    // This stage and the ones below only log their start and end.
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
		    
		    // before product installation performed
		    if (pStage.IsStage_PreInstall())
		    {
                WriteToLog("PreInstall stage starts.");
                WriteToLog("PreInstall stage ends.");
		    }
		    
		    if (pStage.IsStage_PostInstall())
		    {
                WriteToLog("PostInstall stage starts.");
                WriteToLog("PostInstall stage ends.");
		    }

            return rtnVal;
        }

        /// <summary>
        /// Adds the plugin tag and a tab to every message, so these lines can be picked out in the
        /// setup log.
        /// </summary>
        static void WriteToLog(string message)
        {
            PluginCallback.WriteToLog("[CCWDotNet35Plugin]:\t" + message);
        }
    }

    public class DotNET35Imp
    {
        #region WIN64 Support
        /// <summary>
        /// Turning off WOW64 redirection lets a 32-bit process reach the real System32 folder, so
        /// it starts the dism.exe that matches the OS rather than the SysWOW64 copy.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool Wow64DisableWow64FsRedirection(ref IntPtr ptr);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool Wow64RevertWow64FsRedirection(IntPtr ptr);
        #endregion WIN64 Support

        /// <summary>
        /// The feature is enabled only when both checks agree: the OS is 6.1 or later, and the
        /// registry shows 3.5 is missing.
        /// </summary>
        public static bool Initialize(IFenlevioSetupCallback pCallback, IFenlevioSetupProduct pProduct)
        {
            bool rtnVal = true;
            // need to enable .NET 3.5 Windows optional features if needed.
            // not the case for Windows XP, Vista, Win2003, Win2008, .NET 3.5 SP1 comes as builtin feature, no need to enable it
            // only for Windows 7 and newer, we can enable NetFX3 feature by DISM command.
            if (IsWin7OrNewer() && !IsDotNet35Enabled())
            {
                pCallback.WriteToLog("[CCWDotNet35Plugin]: operating system is Win7 or Newer, we will try to enable windows feature for .NET 3.5.");

                string info = Resources.Resource.IDS_ENABLING_NET35;

                // The action text is shown before the DISM run, which blocks until it ends.
                pCallback.SetActionText(info);

                bool bEnableNet35 =  EnableFeature("NetFx3", pCallback);

                if (!bEnableNet35)
                {
                    rtnVal = false;

                    pCallback.WriteToLog("[CCWDotNet35Plugin]: Error: CCW requires that Microsoft .NET Framework 3.5 is installed before continuing, aborting installation.");

                    InstallUIMode uimode = pCallback.GetInstallUIMode();
                    // Basic mode gets a dialog and Silent mode gets console output. Any other mode
                    // is only logged before false is returned.
                    if (uimode == InstallUIMode.Basic)
                    {
                        DisplayDotNet35Warning(pCallback);
                    }
                    else if (uimode == InstallUIMode.Silent)
                    {
                        //
                        // Error don't have .NET3.5 in silent install mode. output to installation log file directly.
                        //
                        string logline = string.Format(Resources.Resource.IDS_DOTNET35NOTINSTALLED_DATAILS);
                        pProduct.OutputStringToConsole(logline, true);
                    }
                }
            }
            
            return rtnVal;
        }

		/// <summary>
		/// The result reflects whether Process.Start succeeded, and any exception is swallowed as
		/// false. dwExitCode stays -1 when the process never reports an exit code.
		/// </summary>
		public static bool RunProcess(string appName, string commandLine, out int dwExitCode)
		{
			bool bRetVal = false;
			dwExitCode = -1;
			
			//
			// default to CreateNoWindow is true
			//
			System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
			startInfo.UseShellExecute = false;
			startInfo.CreateNoWindow = true;
			startInfo.RedirectStandardInput = true;
			startInfo.RedirectStandardOutput = true;
			
			// If appName is empty, FileName stays unset, so Start throws and the catch returns
			// false.
			if (appName != String.Empty)
			{
				startInfo.FileName = appName;
			}
			if (!String.IsNullOrEmpty(commandLine))
			{
				startInfo.Arguments = commandLine;
			}
			
			try
			{
                System.Diagnostics.Process processCustom = new System.Diagnostics.Process();
				
				processCustom.StartInfo = startInfo;
				
				//
				// start process
				//
				bRetVal = processCustom.Start();
				
				// Reading stdout to the end before WaitForExit stops the child from blocking on a
				// full output pipe, which would hang both processes.
				processCustom.StandardOutput.ReadToEnd();
				processCustom.WaitForExit();
				
				//
				// get back return value
				//
				dwExitCode = processCustom.ExitCode;
			
				//  free up all resource
			   processCustom.Dispose();  
   			
			}
			catch
			{
				bRetVal = false;
			}
			
			return bRetVal;
		}

        /// <summary>
        /// Builds the full dism.exe path in the system folder and runs it. Success is decided by
        /// exit code 0 alone.
        /// </summary>
        public static bool EnableFeature(string featureName, IFenlevioSetupCallback pCallback)
		{
            pCallback.WriteToLog("Enabling feature: ", featureName);

			//
			// Dism.exe /online /enable-feature /featurename:NetFx3 /norestart /quiet
			//
			string systemPath;
			
			System.Text.StringBuilder appPath = new System.Text.StringBuilder();
			System.Text.StringBuilder appParam = new System.Text.StringBuilder();
			
			systemPath = Environment.GetFolderPath(Environment.SpecialFolder.System);
			// If no system folder path is returned, there is nowhere to find dism.exe, so the
			// method fails early.
			if (systemPath.Length != 0)
			{
				appPath.Append(systemPath);
				appPath.Append(@"\dism.exe");
			}
			else
			{
                pCallback.WriteToLog("[CCWDotNet35Plugin:] Enabling feature failed for get folder path failed: ", systemPath);
				return false;
			}
			
			// For "NetFx3" on version 6.2 or later, the arguments become " /online /enable-feature
			// /featurename:NetFx3 /norestart /quiet /all /limitaccess".
			appParam.Append(" /online /enable-feature /featurename:");
			appParam.Append(featureName);
			appParam.Append(" /norestart /quiet");
            
            // add /all /limitaccess for Win8,Win8.1
            if(DotNET35Imp.IsWin8OrNewer())
			    appParam.Append(" /all /limitaccess");
			
			//
			// disable WOW64 redirect for dism.exe
			//
			IntPtr wow64Value = IntPtr.Zero;
			// The old redirection state is saved in wow64Value so it can be restored right after
			// the run.
			Wow64DisableWow64FsRedirection(ref wow64Value);
			
			// We must call the command line process synchronously, i.e. we
			// can't use the 'async' feature.
			int dwExitCode = 0;
			bool bRet = DotNET35Imp.RunProcess(appPath.ToString(), appParam.ToString(), out dwExitCode);
			
			//
			// after run dism.exe, revert back WOW64
			//
			Wow64RevertWow64FsRedirection(wow64Value);
			
			// When the process never started, the exit code is still -1, so this branch also
			// reports that failure.
			if (dwExitCode != 0)
			{
                pCallback.WriteToLog("[CCWDotNet35Plugin:] Run Process failed, process info: ", appPath, appParam, ", exit code:", dwExitCode);
				return false;
			}
			else
			{
                pCallback.WriteToLog("[CCWDotNet35Plugin:] Run Process succeeded, process info: ", appPath, appParam, ", exit code:", dwExitCode);
			}
			
            pCallback.WriteToLog("[CCWDotNet35Plugin:] EnableFeature %s succeeded", featureName);
			
			return true;
		}

        /// <summary>
        /// Builds a path relative to the setup folder. With a UI culture of 1033 it becomes
        /// "Redist\DotNETFX_3.5SP1\dotNET 3.5 SP1 installation ENU.htm".
        /// </summary>
        public static void DisplayDotNet35Warning(IFenlevioSetupCallback pCallback)
        {
            string dlgtitle = String.Format(Resources.Resource.IDS_DOTNET35DIALOG_TITLE);
            string logline = string.Format(Resources.Resource.IDS_DOTNET35NOTINSTALLED_DATAILS);



            System.Text.StringBuilder url = new System.Text.StringBuilder();
            url.Append("Redist\\DotNETFX_3.5SP1");
            url.Append("\\dotNET 3.5 SP1 installation ");
            url.Append(GetLocalHelp());
            url.Append(".htm");

            pCallback.ShowExceptionPage(dlgtitle,logline,true,url.ToString(),"",false);
        }

        public static string GetLocalHelp()
        {
            int lcid = Thread.CurrentThread.CurrentUICulture.LCID;

            string local;
            // Any LCID not in the table falls back to "ENU", including when the Initialize stage
            // never filled it.
            if (!Plugin.dictLocalName.TryGetValue(lcid, out local))
                local = "ENU";

            return local;
        }

        static bool IsWin8OrNewer()
        {
            OperatingSystem os = Environment.OSVersion;
            System.Version vs = os.Version;
            // Version 6.2 and higher passes this check, so 6.1 returns false here.
            if (vs.Major > 6 || (vs.Major == 6 && vs.Minor >= 2)) return true;
            return false;
        }

        static bool IsWin7OrNewer()
        {
            OperatingSystem os = Environment.OSVersion;
            System.Version vs = os.Version;
            // Version 6.1 and higher passes this check, so 6.0 returns false while 6.1 and 10.0
            // return true.
            if (vs.Major > 6 || (vs.Major == 6 && vs.Minor >= 1)) return true;
            return false;
        }

        /// <summary>
        /// Reads the v3.5 "Install" value under HKLM. The result is true only when the value is an
        /// int equal to 1. A missing key, a missing value or a value of another type gives false.
        /// </summary>
        static bool IsDotNet35Enabled()
        {
            int locateDX = 0;
           
            Microsoft.Win32.RegistryKey subKey =
            Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v3.5");

            if (subKey != null)
            {
                object installValue = subKey.GetValue("Install");
                if (installValue is int)
                    locateDX = (int)installValue;

                if (locateDX == 1)
                    return true;
            }

            return false;
        }
    }
}
