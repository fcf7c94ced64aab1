/*
 * Provides static helpers for license housekeeping. They write a one-line summary of a loaded
 * SKCLNET license to the ACF logger, delete a license file while ignoring common file-system
 * failures, and check whether a named value exists under a current-user registry key. The helpers
 * share no state beyond the placeholder text used in the log summary.
 */
namespace ZalveLia.Acf.Licensing
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.IO;
    using System.Text;

    using ZalveLia.Acf.Core.Shell;
    using Microsoft.Win32;

    using SKCLNET;

    /// <summary>
    /// Licensing utilities class.
    /// </summary>
    public static class LicensingUtilities
    {
        /// <summary>
        /// Placeholder logged in place of a missing target name, target tick limit or customer
        /// name.
        /// </summary>
        private const string NoInformation = "(None)";

        /// <summary>
        /// Logs the cam license.
        /// </summary>
        /// <param name="license">License object. </param>
        /// <param name="logger">ACF logger.</param>
        public static void LogLicenseInitialized(SKCLNET.LFile license, IAcfLogger logger)
        {
            logger.WriteInfo("Cam License Initialized:");

            string targetName = license.GetVarChar(SKGETVARCHAR.SG_LF_TARGET_NAME);
            // Stays at the placeholder unless a target name exists, so the tick limit is read only
            // for target-limited licenses.
            string targetTicNumber = NoInformation;
            if (string.IsNullOrEmpty(targetName))
            {
                targetName = NoInformation;
            }
            else
            {
                int tempTargetTicNumber = license.GetVarNum(SKGETVARNUM.SG_LF_TARG_TIC_NB);
                targetTicNumber = tempTargetTicNumber.ToString(CultureInfo.InvariantCulture);
            }

            // Each feature word is an int turned into 4 bytes, giving 32 characters per word with
            // the lowest bit of each byte first. On a little-endian platform a value of 1 logs as
            // 1 followed by 31 zeros, and the two words together give a 64-character field.
            BitArray activatedBits = new BitArray(BitConverter.GetBytes(license.GetVarNum(SKGETVARNUM.SG_LF_HB_FEATURE1)));
            StringBuilder bitStringBuilder = new StringBuilder();
            foreach (var activated in activatedBits)
            {
                bitStringBuilder.Append((bool)activated ? "1" : "0");
            }

            activatedBits = new BitArray(BitConverter.GetBytes(license.GetVarNum(SKGETVARNUM.SG_LF_HB_FEATURE2)));
            foreach (var activated in activatedBits)
            {
                bitStringBuilder.Append((bool)activated ? "1" : "0");
            }

            string Info = license.GetVarChar(SKGETVARCHAR.SG_LF_CUSTOMER_NAME);

            if (string.IsNullOrEmpty(Info ))
            {
                Info = NoInformation;
            }

            // The target-limited flag is derived again from a non-empty target name, so it matches
            // the choice of placeholder above.
            logger.WriteInfo("IsDemo=" + license.IsDemo + ", ExpireMode=" + license.ExpireMode + ", IsExpired=" + license.IsExpired + ", ExpireDate=" + license.ExpireDateHard + ", CompanyInfo=" + Info + ", BitFields=" + bitStringBuilder + ", IsClockTurnedBack=" + license.IsClockTurnedBack + ", Check=" + license.CPCheck(0) + ", IsTargetLimitedLicensing=" + (string.IsNullOrEmpty(license.GetVarChar(SKGETVARCHAR.SG_LF_TARGET_NAME))==false) + ", TargetLimitedName=" + targetName + ", TargetTicLimit=" + targetTicNumber);
        }

        /// <summary>
        /// Deletes the specified file name.
        /// </summary>
        /// <param name="filename">Name of the file.</param>
        /// <param name="logger">ACF logger.</param>
        public static void DeleteFile(string filename, IAcfLogger logger)
        {
            // Only argument, I/O and access-denied failures are swallowed, and other exception
            // types propagate; a missing file is skipped silently, and the log line is written
            // only after a successful delete.
            try
            {
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                    logger.WriteInfo("Super license cleared.");
                }
            }
            catch (ArgumentException)
            {
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        public static bool IsAliasExist(string registryPath, string registryValue)
        {
            // Opens the key read-only under HKEY_CURRENT_USER. A missing key yields false, and any
            // non-null value of the named entry yields true whatever its content.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(registryPath))
            {
                if (key != null)
                {
                    object aliasValue = key.GetValue(registryValue);
                    if (aliasValue != null)
                        return true;
                }
            }
            return false;
        }
    }
}
