using System;
using System.Collections.Generic;
using System.Text;
using IFenlevioSetup;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CommonInstallPlugin
{
    public class Plugin
    {
        /// <summary>
        /// These statics hold the arguments of the latest call so that WriteToLog can reach the
        /// callback. WriteToLog therefore needs at least one call to PerformFenlevioSetupAction to
        /// have stored a callback first.
        /// </summary>
        public static IFenlevioSetup.IFenlevioSetupStage PluginStage;
        public static IFenlevioSetup.IFenlevioSetupCallback PluginCallback;
        public static IFenlevioSetup.IFenlevioSetupProduct PluginProduct;
        public static List<IFenlevioSetup.IFenlevioSetupProduct> listProducts = new List<IFenlevioSetup.IFenlevioSetupProduct>();
        public static bool bPopup = true;

        public bool PerformFenlevioSetupAction(IFenlevioSetup.IFenlevioSetupStage pStage,
                            IFenlevioSetup.IFenlevioSetupCallback pCallback,
                            IFenlevioSetup.IFenlevioSetupProduct pProduct)
        {
            PluginStage = pStage;
            PluginCallback = pCallback;
            PluginProduct = pProduct;

            // Initialize return value to true
            bool bSuccess = true;

            InstallUIMode installUIMode = pCallback.GetInstallUIMode();

            //*********************************Initialize*****************************************
            if (pStage.IsStage_Initialize())
            {
                WriteToLog("Initialize stage starts.");
                WriteToLog("Set CCW install Dir incase the previour CCW installed on other drive.");
                // The earlier install folder is reused only for the suite product, and only when
                // it is selected or already present. Any other product leaves the root path as the
                // setup framework set it.
                if (pProduct.GetName().Equals("Connected Components Workbench") && (pProduct.IsSelectedForInstall() || pProduct.IsInstalled()))
                {
                    string installDir = GetInstallPathInReg();
                    if(!String.IsNullOrEmpty(installDir))
                    {
                        // Only the text before the first "\CCW\" is kept, so "D:\Apps\CCW\ACP\"
                        // becomes the root "D:\Apps". When the value has no such segment, the
                        // suite's default root path is left unchanged.
                        int ccwIndex = installDir.IndexOf("\\CCW\\");
                        if (ccwIndex >= 0)
                        {
                            installDir = installDir.Substring(0, ccwIndex);
                            WriteToLog(installDir);
                            pCallback.SetRootInstallPath(installDir);//Set default RootInstallPath for CCW installation.
                        }
                    }
                }
                // The path is built from the running setup executable's folder, not from the
                // install root, so the redistributable is taken from the media being run.
                string strFolder = (System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Redist\\VSIsoShell_2013");
                pCallback.AddToBackupList(strFolder);
                WriteToLog("Before judge is upgrade.");
                //Because VS IsoShell DetectedCode always return false, 
                //so that VS IsoShell reinstall every time,so we can't update VS IsoShell.
                //we need update VS IsoShell when upgrade.
                if (pProduct.IsUpgrade() && !pProduct.GetName().Equals("Connected Components Workbench"))
                {
                    WriteToLog("Product is upgrade.");
                    pProduct.SetRequired(true);
                }
                WriteToLog("Before add product.");
                // Each product adds itself here during Initialize, so the later selection check
                // sees only products that have been through that stage. The static list keeps them
                // across calls, and a product that initializes twice is listed twice.
                listProducts.Add(pProduct);
                WriteToLog("Initialize stage ends.");
            }
            if (pStage.IsStage_ProductSelectedForInstallChanged())
            {
                WriteToLog("ProductSelectedForInstallChanged stage starts.");
                if (pProduct.GetName().Equals("Connected Components Workbench") && pProduct.IsSelectedForInstall())
                {
                    // The warning fires when no other product in the list is selected, which
                    // includes the case where the list holds only the suite or nothing at all.
                    bool bCommonDevices = true;
                    foreach (IFenlevioSetupProduct product in listProducts)
                    {
                        if (product.IsSelectedForInstall() && (!product.GetName().Equals("Connected Components Workbench")))
                        {
                            bCommonDevices = false;
                            break;
                        }
                    }
                    if (bCommonDevices)
                    {
                        String strInfo = CommonInstallPlugin.Resources.Resources.IDS_CCWINSTALL_WITHDEVICE;
                        MessageBox.Show(strInfo, "Connected Components Workbench", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                WriteToLog("ProductSelectedForInstallChanged stage ends.");
            }

            //*************************************PreConfigureFeature***************************
            if (pStage.IsStage_PreConfigureFeatures())
            {
                WriteToLog("PreInstall stage starts.");
                WriteToLog("PreInstall stage ends.");
            }

            //---------------------------------------------------------------------------
            // Case 'STAGE_PREINSTALL':
            // Optionally perform operations before the product components have been installed.
            // If the Stage is set to "PreInstall", then the current feature is about to be installed.  
            //***************************************preInstall stage****************************
            if (pStage.IsStage_PreInstall())
            {
                WriteToLog("PreInstall stage starts.");
                WriteToLog("PreInstall stage ends.");
            }

            //*************************************PostInstall stage*****************************
            // Case 'STAGE_POSTINSTALL':
            // Optionally perform operations After the product components have been installed.
            // If the Stage is set to "PostInstall", then the current feature has been installed. 
            if (pStage.IsStage_PostInstall())
            {
                WriteToLog("PostInstall stage starts.");
                WriteToLog("PostInstall stage ends.");
            }

            // Return true if everything is successful.
            // This method does not return any errors.
            return bSuccess;
        }

        //Fix CCWSetupFramework seem the ccw at D drive as earlier installed ccw's location.
        private static string GetInstallPathInReg()
        {
            string InstallDir = "";
            // Every failure path returns an empty string, and the caller treats empty as "keep the
            // default path".
            RegistryHive rh = RegistryHive.LocalMachine;
            RegistryKey rkey32 = null;
            // The 32-bit view is opened explicitly so that a 64-bit process reads the same key a
            // 32-bit install wrote.
            RegistryView registryView = RegistryView.Registry32;

            rkey32 = RegistryKey.OpenBaseKey(rh, registryView);
            if (rkey32 == null)
            {
                WriteToLog("Cannot Open HKLM");
                return InstallDir;
            }

            RegistryKey rkeyValue = rkey32.OpenSubKey("SOFTWARE\\Fenlevio Automation\\CCW\\ACP\\1.1");
            if (rkeyValue == null)
            {
                WriteToLog("Cannot find registry key: SOFTWARE\\Fenlevio Automation\\CCW\\ACP\\1.1");
                return InstallDir;
            }

            Object valueObject = rkeyValue.GetValue("INSTALLDIR");
            if (valueObject != null)
            {
                // The value kind is read separately because GetValue returns an expanded string
                // for expandable values but a boxed array or number for the other kinds.
                RegistryValueKind valueKind = rkeyValue.GetValueKind("INSTALLDIR");

                InstallDir = ConvertRegistryKeyToString(valueObject, valueKind);
            }
            return InstallDir;
        }

        /// <summary>
        /// Array kinds are joined with commas, and the trailing comma is trimmed at the end. For
        /// example, the bytes {1, 2} give "1,2". A DWord or QWord of zero gives an empty string,
        /// the same result as a missing value.
        /// </summary>
        protected static string ConvertRegistryKeyToString(Object objRegValue, RegistryValueKind regValueKind)
        {
            StringBuilder sbld = new StringBuilder();
            switch (regValueKind)
            {
                case RegistryValueKind.Binary:
                    byte[] objBytes = (byte[])objRegValue;
                    foreach (byte theByte in objBytes)
                    {
                        sbld.AppendFormat("{0},", theByte);
                    }
                    break;

                case RegistryValueKind.MultiString:
                    string[] values = (string[])objRegValue;
                    foreach (string value in values)
                    {
                        sbld.AppendFormat("{0},", value);
                    }
                    break;

                case RegistryValueKind.DWord:
                    int tmpInt = (int)objRegValue;
                    if (tmpInt != 0)
                    {
                        sbld.AppendFormat("{0}", tmpInt);
                    }
                    break;

                case RegistryValueKind.QWord:
                    long tmpLong = (long)objRegValue;
                    if (tmpLong != 0)
                    {
                        sbld.AppendFormat("{0}", tmpLong);
                    }
                    break;

                default:
                    sbld.AppendFormat("{0}", objRegValue.ToString());
                    break;
            }

            string strResult = sbld.ToString();
            // TrimEnd strips every trailing comma, so a final multi-string element that itself
            // ends in commas loses them too.
            return strResult.TrimEnd(",".ToCharArray());
        }

        /*-------------------------------------------------------------------*\
        |   Function : WriteToLog()
        |
        |   Params   : message - Message to write to the install log
        |
        |   Purpose  : Write a message to the install log.
        |
        \*-------------------------------------------------------------------*/
        private static void WriteToLog(string message)
        {
            // Every message is prefixed with the plugin tag and a tab, so this plugin's lines can
            // be filtered out of the shared install log.
            PluginCallback.WriteToLog("[CCWSetDeviceReqPlugin]:\t" + message);
        }
    }
}
