using System;
using System.Collections.Generic;
using CommonInstallPlugin;
using IFenlevioSetup;
using Microsoft.Win32;

namespace CommonInstallPlugin
{
    public class Plugin
    {
        /// <summary>
        /// These statics are refreshed on every call because WriteToLog uses PluginCallback;
        /// logging before the first call would find it null.
        /// </summary>
        public static IFenlevioSetupStage PluginStage;
        public static IFenlevioSetupCallback PluginCallback;
        public static IFenlevioSetupProduct PluginProduct;
        public static Dictionary<int, string> dictLanguagePack = new Dictionary<int, string>();//dictionary has <LCID,LanguagePackName>

        //PostInstall stage:
        //Adds the UILanguage key for this user and for the operating system, so that MasterBrowser code used for changing application language can pick it up.
        //The  value for this key can have the following values:
        //* 2055 - German Language
        //* 1033/0409 - US English Language
        //* 1036 - French Language
        //* 1040 -Italian Language
        //* 3081/1033/0409 - Australian English Language
        //* 2057/1033/0409 - British English Language
        //* 20490/3082/0c0a - European Spanish Language

        //The Software\TorvaZa\CCW\6.0\General key must exist primarily for the setting to be added. If not the setting is not added. So added check for the key's existance,
        //and only if it exists, the value for  it is added. If the key does not exist it creates a new entry, which may not be the required behavior.
        //Also logs with the error if the UILanguage fails to be added

        //Language codes and locales mapping : http://www.microsoft.com/en-us/download/details.aspx?id=24478

        public bool bflag = true;
        public bool bPostInstallFlag = true;
        public bool PerformFenlevioSetupAction(IFenlevioSetupStage pStage,
                IFenlevioSetupCallback pCallback, IFenlevioSetupProduct pProduct)
        {
            PluginStage = pStage;
            PluginCallback = pCallback;
            PluginProduct = pProduct;
            bool result = true;
            // uiMode is read but not used in the stages below.
            InstallUIMode uiMode = pCallback.GetInstallUIMode();

            if (pStage.IsStage_Initialize())
            {

                // Perform plugin actions during the Initialize stage
                WriteToLog("Initialize stage starts.");

                // Dictionary.Add throws on a duplicate key, so the table must be filled only once
                // per instance even if Initialize is raised again.
                if (bflag)
                {
                    dictLanguagePack.Add(2052, "Chinese Language Pack");
                    dictLanguagePack.Add(1036, "French Language Pack");
                    dictLanguagePack.Add(1040, "Italian Language Pack");
                    dictLanguagePack.Add(1046, "Portuguese Language Pack");
                    dictLanguagePack.Add(1031, "German Language Pack");
                    dictLanguagePack.Add(1034, "Spanish Language Pack");
                    dictLanguagePack.Add(1033, "");
                    dictLanguagePack.Add(1041, "");
                    dictLanguagePack.Add(1042, "");

                    bflag = false;
                }
                WriteToLog("Initialize stage ends.");
            }

            if (pStage.IsStage_ProductSelectedForInstallChanged())
            {
                WriteToLog("ProductSelectedForInstallChanged stage starts.");
                WriteToLog("ProductSelectedForInstallChanged stage ends.");
            }

            if (pStage.IsStage_SetupLanguageChanged())
            {

                // This only applies to a fresh interactive install, not to a continued run or a
                // playback.
                if (!PluginCallback.IsContinuing() && !PluginCallback.IsPlaybackMode() && PluginCallback.IsInstallMode())
                {
                    if (!pProduct.IsInstalled())
                    {
                        // Every product not yet installed is first deselected, so after this stage
                        // only the pack matching the UI language stays selected; installed
                        // products keep their state.
                        pProduct.SetSelectedForInstall(false);
                    }

                    int iLCID = System.Threading.Thread.CurrentThread.CurrentUICulture.LCID;
                    string strValue;
                    // When the LCID is not a key, TryGetValue leaves strValue null, Equals(null)
                    // is false, and no product is selected. Keys mapped to "" only match a product
                    // whose name is empty.
                    dictLanguagePack.TryGetValue(iLCID, out strValue);
                    if (pProduct.GetName().Equals(strValue))
                    {
                        pProduct.SetSelectedForInstall(true);
                    }
                }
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

                if (bPostInstallFlag)
                {
                    // The UI language is read again here, so it must still match the language
                    // chosen earlier for the same product to be found.
                    int iLCID = System.Threading.Thread.CurrentThread.CurrentUICulture.LCID;
                    string strValue;
                    dictLanguagePack.TryGetValue(iLCID, out strValue);

                    // The remap runs after the dictionary lookup, so the lookup still uses 1034
                    // while the registry receives 3082; moving it earlier would make the lookup
                    // miss.
                    if (iLCID == 1034)
                    {
                        iLCID = 3082;
                    }

                    if (pProduct.GetName().Equals(strValue))
                    {
                        // The value goes to the 32-bit view of HKCU as a DWORD; with iLCID 3082
                        // the value stored is the number 3082.
                        bool wFlag = AddRegistryKey("Software\\TorvaZa\\CCW\\6.0\\General", "UILanguage", iLCID.ToString(), false, true);

                        if (!wFlag)
                        {
                            WriteToLog("UILanguage was not added");
                        }

                        // The flag is cleared only after a product matched, so later PostInstall
                        // calls for non-matching products still check, and the value is written at
                        // most once per instance.
                        bPostInstallFlag = false;
                    }
                }
                WriteToLog("PostInstall stage ends.");
            }
            // result is never changed, so every stage reports success, even when the registry
            // write fails.
            return result;
        }

        //The 32bit installer writes log files to the Windows temp directory
        // (which is generally c:\Windows\Temp)
        //The 64bit installer writes log files to the 32 bit windows compatible temp directory
        // (which is generally c:\Windows\SysWOW64\config\systemprofile\AppData\Loca\Temp)
        private static void WriteToLog(string message)
        {
            // The prefix tags each line so this plugin's messages can be found in the shared setup
            // log.
            PluginCallback.WriteToLog("[CCWLPPlugin]:\t" + message);
        }

        public bool AddRegistryKey(string strKey, string strValueName, string strValue, bool bIsRegistryView64, Boolean bIsValueNumeric)
        {
            bool bRet = true;
            string strMessage = "";
            RegistryHive KeyRootHive = RegistryHive.CurrentUser;
            RegistryView KeyRegistryView = RegistryView.Registry64;
            if (!bIsRegistryView64)
            {
                KeyRegistryView = RegistryView.Registry32;
            }

            WriteToLog("Write registry begin");
            Boolean bIsValueName = false;
            bIsValueName = !string.IsNullOrEmpty(strValueName);

            // An empty or null subkey path returns false before any registry handle is opened.
            if (string.IsNullOrEmpty(strKey))//subkey is missing, not the long path
            {
                bRet = false;
                return bRet;
            }
            else
            {
                RegistryKey baseRegistryKey = RegistryKey.OpenBaseKey(KeyRootHive, KeyRegistryView);
                // CreateSubKey opens the key if it exists and creates the whole path if it does
                // not.
                RegistryKey sk1 = baseRegistryKey.CreateSubKey(strKey);

                if (bIsValueNumeric)
                {
                    try
                    {
                        // With DWord, SetValue converts the string to an integer; a non-numeric
                        // string such as "abc" throws and ends up in the catch below.
                        sk1.SetValue(strValueName, strValue, RegistryValueKind.DWord);
                        strMessage = "Create " + strKey + "successfully. ValueName is " + strValueName + " and value is " + strValue;
                        WriteToLog(strMessage);
                    }
                    catch (Exception err)
                    {
                        strMessage = "Create " + strKey + " as DWORD failed";
                        WriteToLog(strMessage);
                        bRet = false;
                    }
                }
                else
                {
                    try
                    {
                        sk1.SetValue(strValueName, strValue, RegistryValueKind.String);
                        strMessage = "Create " + strKey + "successfully. ValueName is " + strValueName + " and value is " + strValue;
                        WriteToLog(strMessage);
                    }
                    catch (Exception err)
                    {
                        strMessage = "Create " + strKey + " as string failed";
                        WriteToLog(strMessage);
                        bRet = false;
                    }
                }

                return bRet;
            }
        }

    }
}
