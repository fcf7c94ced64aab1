using System;
using System.Collections.Generic;

namespace CommonInstallPlugin
{
    public class Plugin
    {
        /// <summary>
        /// Install user interface global singleton object.
        /// </summary>
        public static IFenlevioSetup.IFenlevioSetupStage PluginStage;
        public static IFenlevioSetup.IFenlevioSetupCallback PluginCallback;
        public static IFenlevioSetup.IFenlevioSetupProduct PluginProduct;
        public bool bflag = true;
        public static Dictionary<int, string> dictTransform = new Dictionary<int, string>();

        public Plugin()
        {            
        }

        #region IFenlevioSetupPlugin Members
        /// <summary>
        /// Processes each install stage. the installer must return true/false to indicate whether
        /// the stage succeeded or failed.
        /// </summary>
        /// <param name="pStage">
        /// The stage of the installation to process. These are defined as:
        /// 1. stInitialize: the first stage of the installer.
        /// 2. stProdSelectedChanged: run when the plugin is initially selected and every time the user toggles a product's install checkbox.
        /// 3. stPreConfigFeatures: run before the installer shows the features option package, which enables manipulation of the product features.
        /// 4. stPreInstall: run directly before the ccw product .msi installs. If reboot is required, checkbox is ticked then run.
        /// 5. stPostInstall: run directly after installing the first ccw product.
        /// </param>
        /// <param name="pCallback">
        /// The callback object. Allows logging, command line setting, and querying of UI state.
        /// </param>
        /// <param name="pProduct">
        /// Product on which to perform the action.
        /// </param>
        /// <returns>
        /// True if the process was successful
        /// </returns>
        public bool PerformFenlevioSetupAction(IFenlevioSetup.IFenlevioSetupStage pStage, IFenlevioSetup.IFenlevioSetupCallback pCallback, IFenlevioSetup.IFenlevioSetupProduct pProduct)
        {
            // These are kept in statics so WriteToLog can reach the callback; every call
            // overwrites the values from the previous stage.
            PluginStage = pStage;
            PluginCallback = pCallback;
            PluginProduct = pProduct;
            bool bResult = true;

            IFenlevioSetup.InstallUIMode mode = pCallback.GetInstallUIMode();

            if (pStage.IsStage_Initialize())
            {
                WriteToLog("Initialize stage starts.");

                if (bflag)
                {
                    // The dictionary is static but bflag belongs to this instance, so a second
                    // Plugin instance reaching Initialize would call Add with existing keys and
                    // Add would throw.
                    dictTransform.Add(0x0804, "TRANSFORMS=2052.mst");
                    dictTransform.Add(0x040c, "TRANSFORMS=1036.mst");
                    dictTransform.Add(0x0410, "TRANSFORMS=1040.mst");
                    dictTransform.Add(0x0416, "TRANSFORMS=1046.mst");
                    dictTransform.Add(0x0407, "TRANSFORMS=1031.mst");
                    dictTransform.Add(0x040a, "TRANSFORMS=1034.mst");
                    // The empty string keeps these languages listed while still skipping the
                    // transform in PreInstall.
                    dictTransform.Add(0x0409, "");               //1033 no transform
                    dictTransform.Add(0x0411, "");               //1041 no transform
                    dictTransform.Add(0x0412, "");               //1042 no transform

                    bflag = false;
                }

                WriteToLog("Initialize stage ends.");
            }

            if (pStage.IsStage_ProductSelectedForInstallChanged())
            {
                WriteToLog("ProductSelectedForInstallChanged stage starts.");

                WriteToLog("ProductSelectedForInstallChanged stage ends.");
            }

            if (pStage.IsStage_PreConfigureFeatures())
            {
                WriteToLog("PreConfigureFeatures stage starts.");

                WriteToLog("PreConfigureFeatures stage ends.");
            }

            if (pStage.IsStage_PreInstall())
            {
                WriteToLog("PreInstall stage starts.");

                // The transform follows the UI culture of the thread running this stage, not the
                // system locale.
                int iLCID = System.Threading.Thread.CurrentThread.CurrentUICulture.LCID;
                if (iLCID == 0x0c0a)    //Spanish modern sort uses the same transform as 0x040a
                    iLCID = 0x040a;
                string strTransform;
                // TryGetValue leaves strTransform null for an unlisted LCID, so unlisted languages
                // and the empty-string entries both install with no transform.
                Plugin.dictTransform.TryGetValue(iLCID, out strTransform);

                if (!string.IsNullOrEmpty(strTransform))
                {
                    pProduct.SetExtraCommandLineString(strTransform, false);
                }

                WriteToLog("PreInstall stage ends.");
            }

            if (pStage.IsStage_PostInstall())
            {
                WriteToLog("PostInstall stage starts.");

                int iLCID = System.Threading.Thread.CurrentThread.CurrentUICulture.LCID;
                // Spanish is written as 0x0c0a rather than the culture's LCID, so the stored value
                // is "3082", not "1034".
                if (iLCID == 0x040A)    //Special handling: CCW UI language for Spaish is 0x0c0a
                    iLCID = 0x0c0a;

                // The LCID goes in as a decimal string, e.g. 0x0804 becomes "2052"; false selects
                // the 32-bit view and true stores it as a DWORD.
                bool ret = AddRegistryKey("Software\\TorvaZa\\CCW\\6.0\\General", "UILanguage", iLCID.ToString(), false, true);
                // A registry failure is only logged; the stage still reports success.
                if (!ret)
                    WriteToLog("UILanguage was not added");

                WriteToLog("PostInstall stage ends.");
            }

            // Always true, because no branch ever clears bResult.
            return bResult;
        }
        #endregion

        public bool AddRegistryKey(string strKey, string strValueName, string strValue, bool bIsRegistryView64, bool bIsValueNumeric)
        {
            bool ret = true;
            string strReturn = "";
            // Values always go under the current user's hive; only the 32/64-bit view varies.
            Microsoft.Win32.RegistryHive hive = Microsoft.Win32.RegistryHive.CurrentUser;
            Microsoft.Win32.RegistryView view = Microsoft.Win32.RegistryView.Registry64;

            if (!(bIsRegistryView64))
            {
                view = Microsoft.Win32.RegistryView.Registry32;
            }

            WriteToLog("Write registry begin");
            bool bValueNameExists = !(string.IsNullOrEmpty(strValueName)); //  'if string is null or empty, bValueNameExists = false

            // An empty key path returns false before any registry handle is opened.
            if (string.IsNullOrEmpty(strKey))
            {
                ret = false;
                return ret;
            }

            // This opens the current-user root, whatever the variable name says.
            Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.RegistryKey.OpenBaseKey(hive, view);
            // CreateSubKey opens the key if it exists and creates the missing path otherwise.
            Microsoft.Win32.RegistryKey SubKey = localMachine.CreateSubKey(strKey);

            if (bIsValueNumeric)
            {
                try
                {
                    // With DWord kind the string must parse as a 32-bit integer; text that does
                    // not parse ends in the catch below and returns false.
                    SubKey.SetValue(strValueName, strValue, Microsoft.Win32.RegistryValueKind.DWord);

                    strReturn = "Create " + strKey + "successfully. ValueName is " + strValueName + " and value is " + strValue;
                    WriteToLog(strReturn);
                }
                catch
                {
                    strReturn = "Create " + strKey + " as DWORD failed";
                    WriteToLog(strReturn);
                    ret = false;
                }
            }
            else
            {
                try
                {
                    SubKey.SetValue(strValueName, strValue, Microsoft.Win32.RegistryValueKind.String);
                    strReturn = "Create " + strKey + "successfully. ValueName is " + strValueName + " and value is " + strValue;
                    WriteToLog(strReturn);
                }
                catch
                {
                    strReturn = "Create " + strKey + " as string failed";
                    WriteToLog(strReturn);
                    ret = false;
                }
            }

            return ret;
        }

        #region Private methods

        /// <summary>
        /// logs to the installer's log file
        /// </summary>
        /// <param name="message"></param>
        private static void WriteToLog(string message)
        {
            // PluginCallback is set only by PerformFenlevioSetupAction, so logging before the
            // first call has no callback to write to.
            Plugin.PluginCallback.WriteToLog("[CCWMsiUIPlugin]:\t" + message);
        }
        #endregion
    }
}
