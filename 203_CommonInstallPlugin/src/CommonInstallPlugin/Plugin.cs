/*
 * Runs installer-plugin work for each setup stage: it gathers a serial number, passes it to
 * products as an MSI property or as extra command-line text, and after an upgrade product installs
 * it copies files into the shared application-data installer folder with xcopy and cmd.
 * PerformFenlevioSetupAction is the entry point. It stores the stage, callback and product in
 * static fields that WriteToLog, AddSerialNumberToProduct and the serial-number page all read, so
 * it must run before any of them. Products seen in the Initialize stage build up in a static list
 * that later stages and the page apply a serial number to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IFenlevioSetup;
using WindowsInstaller;
using System.Diagnostics;
using Microsoft.Win32;
using CommonInstallPlugin.Resources;

namespace CommonInstallPlugin
{
    public partial class Plugin
    {
        /// <summary>
        /// Overwritten on every call of PerformFenlevioSetupAction, so these always hold the latest
        /// stage, callback and product; SerialNumberPage and the static helpers read PluginCallback
        /// from here.
        /// </summary>
        public static IFenlevioSetupStage PluginStage;
        public static IFenlevioSetupCallback PluginCallback;
        public static IFenlevioSetupProduct PluginProduct;

        /// <summary>
        /// Shared by all instances and by SerialNumberPage; each Initialize call appends its
        /// product without a duplicate check, and nothing here removes entries.
        /// </summary>
        public static List<IFenlevioSetupProduct> listProducts = new List<IFenlevioSetupProduct>();

        /// <summary>
        /// The stage tests are separate ifs, not else-ifs, so a stage object that answers true to
        /// several of them runs each block in this order. bSuccess is never set to false, so every
        /// call returns true whatever the external commands do.
        /// </summary>
        public bool PerformFenlevioSetupAction(IFenlevioSetupStage pStage,
                                                    IFenlevioSetupCallback pCallback,
                                                    IFenlevioSetupProduct pProduct)
        {
            PluginStage = pStage;
            PluginCallback = pCallback;
            PluginProduct = pProduct;

            bool bSuccess = true;
            InstallUIMode installUIMode = pCallback.GetInstallUIMode();

            if (pStage.IsStage_Initialize())
            {
                WriteToLog("Initialize stage starts.");
                listProducts.Add(pProduct);  
                if (IsSerialNumberRequired(pProduct))
                {
                    if (installUIMode != InstallUIMode.eSilent)
                    {
                        // Outside silent mode and playback, the unattended SerialNumber value must
                        // be exactly 10 characters: a 4-character value marks the parameter
                        // invalid, while a 10-character one is applied to this product.
                        if (!pCallback.IsPlaybackMode())
                        {
                            
                            string strValue = string.Empty;
                            pProduct.GetPluginParameter("SerialNumber", UnattendedParamType.ePath, ref strValue, false);
                            if (strValue.Length != 10)
                            {
                                pProduct.SetInvalidParameter("SerialNumber");
                            }
                            else
                            {
                                AddSerialNumberToProduct(strValue, pProduct);
                            }
                        }
                    }
                    else
                    {
                        // This branch is reached only in silent mode, so install-now is disabled
                        // whenever a serial number is required there.
                        if (installUIMode == InstallUIMode.eSilent)
                        {
                            PluginCallback.DisableInstallNow();
                        }
                    }
                }

                WriteToLog("Initialize stage ends.");
            }

            if (pStage.IsStage_PreConfigureFeatures())
            {
                WriteToLog("PreInstall stage starts.");

                // This stage adds the serial-number page or carries over a stored serial only in
                // silent UI mode.
                if (installUIMode == InstallUIMode.eSilent)
                {
                    if (IsSerialNumberNeeded(pProduct))
                    {
                        WriteToLog("add SN page");
                        IInstallPage serialNumberPage = new SerialNumberPage();
                        // The page is registered under the identifier SNpage and reads
                        // Plugin.listProducts itself when Next is pressed.
                        pProduct.AddPluginPageWithIdentify(serialNumberPage, "SNpage");
                    }
                    else if (pProduct.GetName().Equals("Connected Components Workbench")
                        && pProduct.IsUpgrade())
                    {
                        // For an upgrade of the product matched by name, the serial read from the
                        // registry is applied to every product collected so far; an empty result,
                        // such as a missing key or a DWORD of 0, applies nothing.
                        string strValue = GetSerialNumInReg();
                        WriteToLog("Old SerialNumber is");
                        WriteToLog(strValue);
                        if (!string.IsNullOrEmpty(strValue))
                        {
                            foreach (IFenlevioSetupProduct p in listProducts)
                            {
                                AddSerialNumberToProduct(strValue, p);
                            }
                        }
                    }   
                }
                WriteToLog("PreInstall stage ends.");
            }

            if (pStage.IsStage_PreInstall())
            {
                WriteToLog("PreInstall stage starts.");

                WriteToLog("PreInstall stage ends.");
            }

            if (pStage.IsStage_PostInstall())
            {
                // RunProcess resets this to -1 and overwrites it only after the child exits, so a
                // failed start also logs -1.
                int exitcode = -1;
                WriteToLog("PostInstall stage starts.");

                WriteToLog(pProduct.GetName());

                if (pProduct.GetName().Equals("Upgrade to Developer"))
                {
                    // Each argument starts with a relative source path and an opening quote, and
                    // the destination folder under common application data is appended with a
                    // closing quote and flags. The relative sources resolve against the installer
                    // process's current directory, because RunProcess sets no working directory.
                    string CommonAppDataFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    string xcopyPluginArg = @" Plugins\CCWSNSetupPlugin.dll """;
                    string xcopyFileArg  = @" ProductResource.dll """;
                    string copyEditionArg = @" Config\DeveloperEdition_MU.xml """;
                    string deleteEditionArg = @"/C del """;

                    xcopyPluginArg += CommonAppDataFolder;
                    xcopyPluginArg += @"\Fenlevio\Installer\Connected Components Workbench 12.00.00\Plugins\"" /VYR";
                    
                    copyEditionArg += CommonAppDataFolder;
                    copyEditionArg += @"\Fenlevio\Installer\Connected Components Workbench 12.00.00\Config\"" /VYR";
                    
                    xcopyFileArg += CommonAppDataFolder;
                    xcopyFileArg += @"\Fenlevio\Installer\Connected Components Workbench 12.00.00\"" /VYR";
                    
                    deleteEditionArg += CommonAppDataFolder;
                    // xcopy's /V verifies each copy, /Y overwrites without prompting and /R
                    // overwrites read-only files; del's /F removes read-only files and /Q skips
                    // the wildcard confirmation.
                    deleteEditionArg += @"\Fenlevio\Installer\Connected Components Workbench 12.00.00\Config\*.*"" /F /Q";

                    // Order matters: the Config folder is emptied before the edition file is
                    // copied into it, so the delete cannot remove the new file. Exit codes are
                    // only logged, and a failing step does not stop the later ones.
                    RunProcess("xcopy", xcopyPluginArg, out  exitcode, false);
                    PluginCallback.WriteToLog(new object[] { @"SNSetupPlugin run xcopy:", xcopyPluginArg, ".\r\n" });
                    PluginCallback.WriteToLog(new object[] { @"SNSetupPlugin finished with exit code:", exitcode, ".\r\n" });

                    // del is built into cmd rather than being a separate program, so it runs
                    // through cmd /C, which exits when the command finishes.
                    RunProcess("cmd", deleteEditionArg, out exitcode, false);
                    PluginCallback.WriteToLog(new object[] { @"SNSetupPlugin run del:", deleteEditionArg, ".\r\n" });
                    PluginCallback.WriteToLog(new object[] { @"SNSetupPlugin finished with exit code:", exitcode, ".\r\n" });

                    RunProcess("xcopy", copyEditionArg, out exitcode, false);
                    PluginCallback.WriteToLog(new object[] { @"SNSetupPlugin run xcopy:", copyEditionArg, ".\r\n" });
                    PluginCallback.WriteToLog(new object[] { @"SNSetupPlugin finished with exit code:", exitcode, ".\r\n" });

                    
                    RunProcess("xcopy", xcopyFileArg, out exitcode, false);
                    PluginCallback.WriteToLog(new object[] { @"SNSetupPlugin  xcopy:", xcopyFileArg, ".\r\n" });
                    PluginCallback.WriteToLog(new object[] { @"SNSetupPlugin finished with exit code:", exitcode, ".\r\n" });

                }

                WriteToLog("PostInstall stage ends.");
            }
            return bSuccess;
        }

         /// <summary>
        /// Run a process
        /// </summary>
        /// <param name="appName">application name/path.</param>
        /// <param name="commandLine">command line arguments.</param>
        /// <param name="dwExitCode">OUT parameter			the target process exit code.</param>
        /// <returns></returns>
        public static bool RunProcess(string appName, string commandLine, out int dwExitCode, bool bReadData)
        {
            // Returns the result of Process.Start, or false if any step throws. For example, an
            // empty appName leaves FileName unset, so Start throws and false is returned.
            // dwExitCode stays -1 unless the child is waited for.
            bool bSuccess = false;
            dwExitCode = -1;
            // Set up the process' start information.
            System.Diagnostics.ProcessStartInfo startInfo = new
            System.Diagnostics.ProcessStartInfo();
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            // Input and output are redirected; input is fed only when bReadData is true.
            startInfo.RedirectStandardInput = true;
            startInfo.RedirectStandardOutput = true;

            if( appName != string.Empty )
            {
                startInfo.FileName = appName; 
            }
            if( !String.IsNullOrEmpty(commandLine) )
            {
                startInfo.Arguments = commandLine; 
            }

            try 
            { 
                System.Diagnostics.Process process = new System.Diagnostics.Process(); 
                process.StartInfo = startInfo; 
                bSuccess = process.Start(); 
                // The output is always drained, so a child that writes more than the pipe holds
                // does not block.
                process.BeginOutputReadLine(); 

                // With bReadData true, lines from this process's console are forwarded to the
                // child's input until an empty line or end of input, when ReadLine returns null.
                // The writer is then closed so the child sees end of file. Every caller in this
                // file passes false.
                if (bReadData)
                {

                    System.IO.StreamWriter sw = process.StandardInput; 


                    string strOutLine; 
                    int lineCount = 0; 
                    do 
                    { 
                        strOutLine = Console.ReadLine(); 
                        if (!string.IsNullOrEmpty(strOutLine)) 
                        { 
                            lineCount++; 
                            sw.WriteLine(strOutLine); 
                        } 
                    } while (!string.IsNullOrEmpty(strOutLine)); 

                    sw.Close(); 
                }

                // Waits with no time limit; ExitCode can be read only after the child has exited.
                process.WaitForExit(); 
                dwExitCode = process.ExitCode; 


                process.Dispose(); 
            } 
            catch( Exception ) 
            { 
                bSuccess = false; 
            }  

            return bSuccess; 
        }
     
        /// <summary>
        /// Reads SerialNum from HKLM\SOFTWARE\TorvaZa\CCW\UserInfo in the 32-bit view,
        /// so on a 64-bit system the WOW6432Node copy is the one read. Returns an empty string if
        /// the key or value is missing.
        /// </summary>
        private static string GetSerialNumInReg()
        {
            string strValue = "";

            RegistryHive registryHive = RegistryHive.LocalMachine;
            RegistryKey registryKey = null;
            RegistryView rv = RegistryView.Registry32;
            registryKey = RegistryKey.OpenBaseKey(registryHive, rv);
            if (registryKey == null)
            {
                WriteToLog("Cannot Open HKLM");
                return strValue;
            }
            RegistryKey key = registryKey.OpenSubKey(@"SOFTWARE\TorvaZa\CCW\UserInfo");
            if (key == null)
            {
                WriteToLog(@"Cannot find registry key: SOFTWARE\TorvaZa\CCW\UserInfo");
                return strValue;
            }

            // GetValue returns null for a missing value, which leaves the empty string; otherwise
            // the value's kind chooses the conversion.
            var obj = key.GetValue("SerialNum");
            if (obj != null)
            {
                var kind = key.GetValueKind("SerialNum");
                strValue = ConvertRegistryKeyToString(obj, kind);
            }
            return strValue;
        }

        /// <summary>
        /// Builds text from a registry value according to its kind. Binary bytes and multi-string
        /// entries are joined with commas. DWORD and QWORD values are written in decimal unless
        /// they are 0, and other kinds use ToString. For example, bytes 1, 2 and 255 become
        /// "1,2,255," and then "1,2,255", while a DWORD of 0 gives an empty string.
        /// </summary>
        protected static string ConvertRegistryKeyToString(object objRegValue, RegistryValueKind regValueKind)
        {
            var sb = new StringBuilder();
            switch (regValueKind)
            {
                case RegistryValueKind.Binary:
                    var bytes = (byte[])objRegValue;
                    foreach (var t in bytes)
                    {
                        sb.AppendFormat("{0},", t);
                    }
                    break;
                case RegistryValueKind.MultiString:
                    var strings = (string[])objRegValue;
                    foreach (var t in strings)
                    {
                        sb.AppendFormat("{0},", t);
                    }
                    break;
                case RegistryValueKind.DWord:
                    var dword = (Int32)objRegValue;
                    if (dword != 0)
                    {
                        sb.AppendFormat("{0}", dword);
                    }
                    break;
                case RegistryValueKind.QWord:
                    var qword = (Int64)objRegValue;
                    if (qword != 0)
                    {
                        sb.AppendFormat("{0}", qword);
                    }
                    break;
                default:
                    sb.AppendFormat("{0}", objRegValue.ToString());
                    break;
            }

            string strValue = sb.ToString();
            // TrimEnd removes every trailing comma, including any that end the last string itself:
            // entries "a" and "b," give "a,b,," and then "a,b".
            return strValue.TrimEnd(',');
        }


        /// <summary>
        /// Dereferences PluginCallback, so it works only after PerformFenlevioSetupAction has
        /// stored a callback.
        /// </summary>
        private static void WriteToLog(string message)
        {
            PluginCallback.WriteToLog(new object[] { "[CCWSNSetupPlugin]:\t" + message });
        }

        /// <summary>
        /// Acts only when a callback is stored, the bundle edition string equals Developer Edition
        /// and the product is selected for install. For the value ABC1234567, the first named
        /// product gets the public MSI property PIDKEY=ABC1234567, the upgrade product gets the
        /// bare value as extra command-line text, and any other product gets nothing.
        /// </summary>
        public static void AddSerialNumberToProduct(string strValue, IFenlevioSetupProduct pProduct)
        {
            string strPIDKEY = @"PIDKEY=" + strValue;
            if (PluginCallback != null)
            {
                if (PluginCallback.GetSoftwareBundleEdition()
                    == "Developer Edition")
                {
                    if (pProduct.IsSelectedForInstall())
                    {
                        if (pProduct.GetName().Equals(@"Connected Components Workbench"))
                        {
                            pProduct.SetMsiProperty(MsiPropertyType.ePublic, strPIDKEY);
                        }
                        else if (pProduct.GetName().Equals(@"Upgrade to Developer"))
                        {
                            pProduct.SetExtraCommandLineString(strValue, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Retrieve a portion of a version string.
        /// Version format is: major.minor.update.build, where the major part may start with letters.
        /// 
        /// iPart = 1 returns major, 2 returns minor, 3 returns update, anything else returns build.
        /// </summary>
        private static int SetVersionFromString(string strVersionString, int iPart)
        {
            string strComposite = string.Empty;
            string strMajor = string.Empty;
            string strMinor = string.Empty;
            string strUpdate = string.Empty;
            string strBuild = string.Empty;
            string strPostinstallStr = string.Empty;

            string strVer = strVersionString;
            strVer = strVer.Trim();

            //
            // get preInstall or postInstall string
            //
            char[] chTrim = new char[] { '(', ' ' };
            // '(' is searched first and ' ' only if there is no '(', so the split falls at the
            // parenthesis whenever one exists, even if a space comes earlier.
            int idx = -1;

            for (int i = 0; i < chTrim.Count(); i++)
            {
                idx = strVer.IndexOf(chTrim[i]);
                if (idx >= 0)
                {
                    break;
                }
            }

            string strVersionParsed = strVer;
            if (idx != -1)
            {
                strPostinstallStr = strVer.Substring(idx).Trim();
                strVersionParsed = strVer.Substring(0, idx).Trim();
            }

            // pull version section out of raw version string
            string[] strV = strVersionParsed.Split('.');
            // Only the first four dot-separated parts are kept.
            int iCount = strV.Count();
            for (int i = 0; i < iCount; i++)
            {
                switch (i)
                {
                    case 0:
                        {
                            // strip off any leading major release letters
                            int iMajorVerLetterLen = 0;
                            // Leading non-digit characters are counted and split off, so V12
                            // yields the letters V and the major value 12.
                            for (int j = 0; j < strV[i].Count(); j++)
                            {
                                if (!Char.IsDigit(strV[i].ToCharArray()[j]))
                                {
                                    iMajorVerLetterLen += 1;
                                    continue;
                                }
                                break;
                            }

                            if (iMajorVerLetterLen > 0)
                            {
                                strComposite = strV[i].Substring(0, iMajorVerLetterLen);
                                strMajor = strV[i].Substring(iMajorVerLetterLen);
                            }
                            else
                            {
                                strMajor = strV[i];
                            }
                            break;
                        }
                    case 1:
                        strMinor = strV[i];
                        break;
                    case 2:
                        strUpdate = strV[i];
                        break;
                    case 3:
                        strBuild = strV[i];
                        break;
                }
            }

            if (iPart == 1)
                return int.Parse(strMajor);
            else if (iPart == 2)
                return int.Parse(strMinor);
            else if (iPart == 3)
                return int.Parse(strUpdate);
            else
                return int.Parse(strBuild);
        }
    }
}
