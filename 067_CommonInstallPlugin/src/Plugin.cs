/*
 * Decides during a setup's initialize stage whether an older, incompatible install is present, and
 * then warns about it or stops the action. PerformFenlevioSetupAction stores the stage, callback
 * and product in static fields and then runs two checks. One check reads a DisplayVersion from the
 * first of three uninstall registry keys that opens. The other asks Windows Installer for a
 * related product's version. Both checks log through the stored callback, so they can only run
 * after PerformFenlevioSetupAction has set it.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using IncompatibleRSNWDetection.Resources;
using IFenlevioSetup;

namespace CommonInstallPlugin
{
    public class Plugin
    {
        #region Private Members

        /// <summary>
        /// The three uninstall keys are tried in the order c, d, e, and only the first key that
        /// opens is read.
        /// </summary>
        private const string pszRegIDConfigDBc = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{2BF0655E-B036-43F6-9230-BB45CB07F004}";
        private const string pszRegIDConfigDBd = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{692179FB-984B-465A-BC4F-3875D2D53F32}";
        private const string pszRegIDConfigDBe = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{D92FFA80-FC57-11D6-AFD6-0050BA883E61}";
        /// <summary>
        /// Registry value holding the installed version text; only its leading major number is
        /// compared.
        /// </summary>
        private const string pszRegCurrentConfig = "DisplayVersion";
        /// <summary>
        /// Upgrade code passed to MsiEnumRelatedProducts; only the related product at index 0 is
        /// examined.
        /// </summary>
        private const string strTagGeneratorUpgradeCode = "{AC05061A-1F71-42CF-A036-81875C80BAF5}";
        #endregion

        #region Public Members
        public bool PerformFenlevioSetupAction(IFenlevioSetupStage pStage, IFenlevioSetupCallback pCallback, IFenlevioSetupProduct pProduct)
        {
            // These statics must be set before either check runs, because WriteToLog writes
            // through PluginCallback.
            PluginStage = pStage;
            PluginCallback = pCallback;
            PluginProduct = pProduct;
            bool bSuccess = true;
            InstallUIMode nUIMode = pCallback.GetInstallUIMode();
            // Outside the initialize stage nothing is checked and the action returns true.
            if (pStage.IsStage_Initialize())
            {
                // Each check is evaluated into its own variable, so both always run and log, even
                // when the first one already found an old version.
                bool isRSNWOldFound = IsRSNWOldVersionFound();
                bool isTagGeneratorFound = IsTagGeneratorFound();
                if (isRSNWOldFound || isTagGeneratorFound)
                {
                    // In non-silent modes the exception page is shown but bSuccess stays true;
                    // only silent mode makes the action return false.
                    if (nUIMode != InstallUIMode.Silent)
                    {
                        pCallback.ShowExceptionPage(Resource.IDS_OLDRSNW_FOUND_TITLE, Resource.IDS_OLDRSNW_FOUND, false, "", "", false);
                    }
                    else
                    {
                        bSuccess = false;
                    }
                    
                }
            }
            return bSuccess;

       }

        public static IFenlevioSetupStage PluginStage; //stage related information and actions potentially which can be performed in this stage
        public static IFenlevioSetupCallback PluginCallback; // callback to perform infrastructure tasks related to installations
        public static IFenlevioSetupProduct PluginProduct; // product related action

        #endregion

        #region Private Methods

        // The Windows Installer calls go to its stand-in (stubs/MsiStandIn).
        private static int MsiGetProductInfoEx(string productcode, string usersid, int context, string property, StringBuilder valueBuf, ref int len)
            => (int)MsiStandIn.Msi.MsiGetProductInfoEx(productcode, usersid, context, property, valueBuf, ref len);

        private static int MsiEnumRelatedProducts(string upgradecode, int reserved, int index, StringBuilder valuebuf)
            => (int)MsiStandIn.Msi.MsiEnumRelatedProducts(upgradecode, (uint)reserved, (uint)index, valuebuf);

        private static int MsiQueryProductState(string productcode)
            => MsiStandIn.Msi.MsiQueryProductState(productcode);

        private void WriteToLog(string message)
        {
            // Every message carries the same prefix, so this plugin's lines can be picked out of
            // the shared setup log.
            PluginCallback.WriteToLog("[IncompatibleRSNWDetection]:\t" + message);
        }

        public bool IsRSNWOldVersionFound()
        {
            WriteToLog("Begin loading step: Check whether the old RSNW exists.");
            bool bRSNWExist = false;

            int nTempReg = 0;
            // Opens HKLM through the 32-bit registry view, so on 64-bit Windows the keys are
            // looked up on the 32-bit side.
            RegistryKey regKey32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            RegistryKey tempRegKey = null;
            if (null != regKey32)
            {
                tempRegKey = regKey32.OpenSubKey(pszRegIDConfigDBc);
            }
            else
            {
                WriteToLog("Loading step: Can't open registry.");
                return false;
            }

            // nTempReg records how far the fallback went: 0 means the first key opened, 1 means
            // try the second, and 2 means try the third; if the third also fails, no old RSNW is
            // reported.
            if (null == tempRegKey)
            {
                nTempReg = 1;
            }

            if (nTempReg == 1)
            {
                tempRegKey = regKey32.OpenSubKey(pszRegIDConfigDBd);
                if (null == tempRegKey)
                {
                    nTempReg = 2;
                }
            }
            
            if (nTempReg == 2)
            {
                tempRegKey = regKey32.OpenSubKey(pszRegIDConfigDBe);
                if (null == tempRegKey)
                {
                    return false;
                }
            }

            // Worked example: a DisplayVersion of "9.5.2" gives major 9, which is below 10, so an
            // old RSNW counts as found, while "10.0.1" gives 10 and does not; a missing value
            // leaves the result false.
            object obj = tempRegKey.GetValue(pszRegCurrentConfig);
            if (null != obj)
            {
                strRegValue = obj.ToString();
                if (SetVersionInfoFromString(strRegValue) < 10)
                {
                    bRSNWExist = true;
                    WriteToLog("Loading step: Pre V10 RSNW exists.");
                }
            }
            WriteToLog("End loading step: Check whether the old RSNW exists.");
            return bRSNWExist;
        }

        public bool IsTagGeneratorFound()
        {
            WriteToLog("Begin loading step: Check whether the old TagGenerator exists.");
            bool bTagGeneratorExist = false;

            string majorVersion = string.Empty;
            string minorVersion = string.Empty;
            string buildVersion = string.Empty;
            int nMajorVersion = 0;
            int nMinorVersion = 0;
            int nBuildVersion = 0;

            StringBuilder ProductCode = new StringBuilder(256);
            // A nonzero return means no related product code was obtained, and the method then
            // reports false.
            if (0 == MsiEnumRelatedProducts(strTagGeneratorUpgradeCode, 0, 0, ProductCode))
            {
                StringBuilder VersionString = new StringBuilder(256);
                int size1 = 256;

                // Only products whose queried state is 3 or higher have their version read.
                if (MsiQueryProductState(ProductCode.ToString()) >= 3)
                {
                    if (0 == MsiGetProductInfoEx(ProductCode.ToString(), null, 4, "VersionString", VersionString, ref size1))
                    {
                        string strVersion = VersionString.ToString();
                        if (!string.IsNullOrEmpty(strVersion))
                        {
                            // Only the first three dot-separated parts are parsed; a non-numeric
                            // part leaves its number at 0, and missing parts stay 0, so "1" is
                            // treated as 1.0.0.
                            string[] aVersion = strVersion.Split('.');
                            for (int index = 0; index < aVersion.Length; index++)
                            {
                                if (index == 0)
                                {
                                    majorVersion = aVersion[index];
                                    int.TryParse(majorVersion, out nMajorVersion);
                                }

                                if (index == 1)
                                {
                                    minorVersion = aVersion[index];
                                    int.TryParse(minorVersion, out nMinorVersion);
                                }

                                if (index == 2)
                                {
                                    buildVersion = aVersion[index];
                                    int.TryParse(buildVersion, out nBuildVersion);
                                    break;
                                }
                            }
                            // Worked examples: "1.0.104" and "0.0.50" match; "1.0.105" fails the
                            // build test, "1.2.3" fails the minor test and "2.0.1" fails the major
                            // test.
                            if (nMajorVersion <= 1 && nMinorVersion == 0 && nBuildVersion < 105)
                            {
                                bTagGeneratorExist = true;
                                WriteToLog("Loading step: Pre V10 TagGenerator exist.");
                            }
                        }
                    }
                }
            }

            WriteToLog("End loading step: Check whether the old TagGenerator exists.");
            return bTagGeneratorExist;
        }

        /// <summary>
        /// Returns the integer written before the first dot, or 0 when the string is null; for
        /// example "9.5.2" yields the substring "9" and so 9.
        /// </summary>
        public int SetVersionInfoFromString(string strVersionString)
        {
            string tempStr = strVersionString;
            string strMajorVer = string.Empty;
            int nMajorVer = 0;
            if (null != tempStr)
            {
                nMajorVer = Convert.ToInt32(tempStr.Substring(0, tempStr.IndexOf(".")));
            }

            return nMajorVer;
        }

        /// <summary>
        /// Set by IsRSNWOldVersionFound to the DisplayVersion text it read.
        /// </summary>
        private string strRegValue= string.Empty;

        #endregion
    }
}
