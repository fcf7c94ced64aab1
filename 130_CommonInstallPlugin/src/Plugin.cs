/*
 * Gives a setup host's plugin a place to keep its stage, callback and product objects, plus
 * private helpers that parse a version string and read a serial number from the registry. The
 * three static fields are shared by every instance, and the instance helpers log through the
 * static WriteToLog. Because WriteToLog calls PluginCallback, the host must assign that field
 * before any helper reaches a logging branch. Otherwise those branches throw.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using Microsoft.Win32;
using IFenlevioSetup;

namespace CommonInstallPlugin
{
    public class Plugin
    {
        /// <summary>
        /// Static, so one value is shared by every Plugin instance and by the static logger.
        /// </summary>
        public static IFenlevioSetupStage PluginStage;
        public static IFenlevioSetupCallback PluginCallback;
        public static IFenlevioSetupProduct PluginProduct;

        #region "--- Private Methods ---"
        /// <summary>
        /// Every message gets the same bracketed tag and a tab before it goes to the host callback.
        /// </summary>
        private static void WriteToLog(string message)
        {
            PluginCallback.WriteToLog("[CCWUpgradeCheckPlugin]:\t" + message);
        }

        /// <summary>
        /// Returns one numeric part of a version string: iPart 1 is major, 2 is minor, 3 is
        /// maintenance, and any other value is build. For " V2.10.3 (beta)", trimming and cutting
        /// at '(' leaves "V2.10.3", the leading "V" is dropped, and iPart 2 returns 10. A part that
        /// is missing or empty makes Int32.Parse throw FormatException; iPart 4 does so here.
        /// </summary>
        private int SetVersionFromString(string strVersionString, int iPart)
        {
            string strMajor = string.Empty;
            string strMinor = string.Empty;
            string strMaintenance = string.Empty;
            string strBuild = string.Empty;
            string strTrash1 = string.Empty;
            string strTrash2 = string.Empty;
            string strVersion = strVersionString;

            strVersion = strVersion.Trim();

            char[] charSeparators2 = new char[] { '(', ' ' };

            int idxEnd = -1;

            // '(' is searched for first, and a space only when no '(' exists, so '(' decides the
            // cut even if a space comes earlier.
            for (int i = 0; i < charSeparators2.Count(); i++)
            {
                idxEnd = strVersion.IndexOf(charSeparators2[i]);
                if (idxEnd >= 0)
                {
                    break;
                }
            }

            string strCleanVersion = strVersion;

            // idxEnd is -1 only when neither separator was found, and then the whole trimmed
            // string is parsed.
            if (idxEnd != -1)
            {
                strTrash1 = strVersion.Substring(idxEnd).Trim();
                strCleanVersion = strVersion.Substring(0, idxEnd).Trim();
            }

            // Only the first four dot-separated pieces are used; later ones are ignored by the
            // switch.
            string[] sVersionParts = strCleanVersion.Split('.');

            int length = sVersionParts.Count();

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        {
                            int count = 0;
                            // Counts the non-digit characters before the first digit so a prefix
                            // such as "v" can be removed from the major part. If the piece has no
                            // digits at all, strMajor becomes empty.
                            for (int j = 0; j < sVersionParts[i].Count();j++ )
                            {
                                if(Char.IsDigit(sVersionParts[i].ToCharArray()[j]))
                                {
                                    break;
                                }
                                else
                                {
                                    count++;
                                }
                            }

                            if (count > 0)
                            {
                                strTrash1 = sVersionParts[i].Substring(0, count);
                                strMajor = sVersionParts[i].Substring(count);
                            }
                            else
                            {
                                strMajor = sVersionParts[i];
                            }
                            break;
                        }
                    case 1:
                        {
                            strMinor = sVersionParts[i];
                            break;
                        }
                    case 2:
                        {
                            strMaintenance = sVersionParts[i];
                            break;
                        }
                    case 3:
                        {
                            strBuild = sVersionParts[i];
                            break;
                        }
                }

            }

            if (iPart == 1)
            {
                return Int32.Parse(strMajor);
            }
            else if (iPart == 2)
            {
                return Int32.Parse(strMinor);
            }
            else if (iPart == 3)
            {
                return Int32.Parse(strMaintenance);
            }
            else
            {
                return Int32.Parse(strBuild);
            }


        }

        /// <summary>
        /// Reads SerialNum from the 32-bit registry view of HKLM, which on 64-bit Windows is the
        /// redirected 32-bit location. It returns "" when the key or value is absent.
        /// </summary>
        private string GetSerialNumInReg()
        {
            string tempSerialNum = "";
            RegistryHive pRegHive = RegistryHive.LocalMachine;
            RegistryKey pRegKey = null;
            RegistryView pRegView = RegistryView.Registry32;

            pRegKey = RegistryKey.OpenBaseKey(pRegHive, pRegView);

            if (pRegKey == null)
            {
                WriteToLog("Cannot Open HKLM");
                return tempSerialNum;
            }

            RegistryKey pSubKey = pRegKey.OpenSubKey("SOFTWARE\\Fenlevio Automation\\CCW\\UserInfo");
            if (pSubKey == null)
            {
                WriteToLog("Cannot find registry key: SOFTWARE\\Fenlevio Automation\\CCW\\UserInfo");
                return tempSerialNum;
            }
            
            object valuePath = pSubKey.GetValue("SerialNum");
            if (valuePath != null)
            {
                RegistryValueKind kind = pSubKey.GetValueKind("SerialNum");
                tempSerialNum = ConvertRegistryKeyToString(valuePath, kind);
            }

            return tempSerialNum;
        }

        /// <summary>
        /// Turns a registry value into text according to its kind. Binary bytes become decimal
        /// values, so {1,2,255} gives "1,2,255". Multi-strings are joined with commas. A zero DWord
        /// or QWord gives "". Other kinds, such as String, use ToString.
        /// </summary>
        protected string ConvertRegistryKeyToString(object objRegValue, RegistryValueKind regValueKind)
        {
            System.Text.StringBuilder szBuilder = new System.Text.StringBuilder();
            switch (regValueKind)
            {

                case Microsoft.Win32.RegistryValueKind.Binary:
                    foreach (byte bData in (byte[])objRegValue)
                        szBuilder.AppendFormat("{0},", bData);
                    break;

                case Microsoft.Win32.RegistryValueKind.MultiString:
                    foreach (string sData in (string[])objRegValue)
                        szBuilder.AppendFormat("{0},", sData);
                    break;

                case Microsoft.Win32.RegistryValueKind.DWord:
                    if ((int)objRegValue == 0) break;
                    szBuilder.AppendFormat("{0}", (int)objRegValue);
                    break;

                case Microsoft.Win32.RegistryValueKind.QWord:
                    if ((long)objRegValue == 0) break;
                    szBuilder.AppendFormat("{0}", (long)objRegValue);
                    break;

                default:
                    szBuilder.AppendFormat("{0}", objRegValue.ToString());
                    break;
            }

            // Removes the separator left after the last item. TrimEnd removes every trailing
            // comma, including any that belong to the value itself.
            return szBuilder.ToString().TrimEnd(',');
        }



        #endregion
    }
}
