/*
 * Maps the drive language enumeration to and from LCIDs, localized and English display names, and
 * "L_<number>.dlf" language file names, and picks a language to show from those available. A
 * static constructor fills the two LCID maps once by reflection, and every later LCID lookup reads
 * them. The class also reads per-LCID text sets from XML and searches the shared Help folder for a
 * drive's PDF manual or CHM help file, falling back through cultures. It lists the languages whose
 * database files exist for a module, and power-cycles a drive port when its configuration differs
 * from the actual device.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Model.StdDrive.Properties;

namespace LORLEVEX.Model.StdDrive
{
    public static class StdDriveHelper
    {
        /// <summary>
        /// Forward and reverse maps, filled only in the static constructor and only read
        /// afterwards, so each enum value and each LCID appears at most once.
        /// </summary>
        private static Dictionary<StdDriveLanguage, int> s_lcidForStdDrv = new Dictionary<StdDriveLanguage, int>();
        private static Dictionary<int, StdDriveLanguage> s_stdDrvForLcid = new Dictionary<int, StdDriveLanguage>();

        /// <summary>
        /// Each public enum member that carries a NeutralCultureAttribute adds one pair to both
        /// maps; members without it are left out and have no LCID. Dictionary.Add throws on a
        /// repeated value or LCID, which fails the type initializer and makes every later use of
        /// this class throw TypeInitializationException.
        /// </summary>
        static StdDriveHelper()
        {
            foreach (FieldInfo Field in typeof(StdDriveLanguage).GetFields(BindingFlags.Static | BindingFlags.Public))
            {
                NeutralCultureAttribute Attr = Attribute.GetCustomAttribute(Field, typeof(NeutralCultureAttribute)) as NeutralCultureAttribute;
                if (Attr == null)
                {
                    continue;
                }

                StdDriveLanguage Value = (StdDriveLanguage)Field.GetValue(null);
                s_lcidForStdDrv.Add(Value, Attr.LCID);
                s_stdDrvForLcid.Add(Attr.LCID, Value);
            }
        }

        /// <summary>
        /// Collects the "Text" children of a string-set node into a list keyed and sorted by LCID,
        /// with each element's inner text as the value. A null node gives an empty list. XML
        /// comments are skipped silently. Other elements, texts with no LCID attribute and LCIDs
        /// that do not parse are skipped with a warning, so a bad entry never stops the read.
        /// </summary>
        public static SortedList<uint, string> GetStrings(XmlNode stringsNode)
        {
            SortedList<uint, string> Result = new SortedList<uint, string>();

            if (stringsNode == null)
            {
                return Result;
            }

            foreach (XmlNode ValueNode in stringsNode.ChildNodes)
            {
                if (ValueNode is XmlComment)
                {
                    continue;
                }
                if (ValueNode.Name != s_TextString)
                {
                    if (Logger.Instance.IsWarnEnabled)
                    {
                        Logger.Instance.Warn("Non-Text in string set");
                    }
                    continue;
                }

                XmlAttribute LcidAttribute = ValueNode.Attributes[s_LcidString];
                if (LcidAttribute == null)
                {
                    if (Logger.Instance.IsWarnEnabled)
                    {
                        Logger.Instance.Warn("No LCID for text XmlNode");
                    }
                    continue;
                }

                uint LCID;
                if (!Math2.TryParseInteger(LcidAttribute.Value, out LCID))
                {
                    if (Logger.Instance.IsWarnEnabled)
                    {
                        Logger.Instance.Warn("LCID is not a number");
                    }
                    continue;
                }

                // The indexer, unlike Add, overwrites, so if two Text elements share an LCID the
                // later one in document order wins.
                Result[LCID] = ValueNode.InnerText;
            }

            return Result;
        }

        /// <summary>
        /// Element and attribute names matched by GetStrings. Both comparisons are case-sensitive,
        /// so "text" or "lcid" would not match.
        /// </summary>
        private const string s_TextString = "Text";
        private const string s_LcidString = "LCID";

        /// <summary>
        /// Returns the language's name from this assembly's resources. TryParseLocalLanguage
        /// compares against the same resource strings, so the two must change together.
        /// NextAvailable_Invalid and any value with no case here, such as a byte cast from a file
        /// name, give Lang_Unknown.
        /// </summary>
        public static string ToLocalString(this StdDriveLanguage language)
        {
            switch (language)
            {
                case StdDriveLanguage.English:
                    {
                        return Resources.Lang_English;
                    }
                case StdDriveLanguage.Français:
                    {
                        return Resources.Lang_French;
                    }
                case StdDriveLanguage.Español:
                    {
                        return Resources.Lang_Spanish;
                    }
                case StdDriveLanguage.Italiano:
                    {
                        return Resources.Lang_Italian;
                    }
                case StdDriveLanguage.Deutsch:
                    {
                        return Resources.Lang_German;
                    }
                case StdDriveLanguage.日本語:
                    {
                        return Resources.Lang_Japanese;
                    }
                case StdDriveLanguage.Português:
                    {
                        return Resources.Lang_Portuguese;
                    }
                case StdDriveLanguage.简体中文:
                    {
                        return Resources.Lang_Chinese;
                    }
                case StdDriveLanguage.Русско:
                    {
                        return Resources.Lang_Russian;
                    }
                case StdDriveLanguage.Nederlands:
                    {
                        return Resources.Lang_Dutch;
                    }
                case StdDriveLanguage.한국어:
                    {
                        return Resources.Lang_Korean;
                    }
                case StdDriveLanguage.Polski:
                    {
                        return Resources.Lang_Polish;
                    }
                case StdDriveLanguage.繁體中文:
                    {
                        return Resources.Lang_ChineseTraditional;
                    }
                case StdDriveLanguage.Türkçe:
                    {
                        return Resources.Lang_Turkish;
                    }
                case StdDriveLanguage.Čeština:
                    {
                        return Resources.Lang_Czech;
                    }
                case StdDriveLanguage.NextAvailable_Invalid:
                    {
                        break;
                    }
            }

            return Resources.Lang_Unknown;
        }

        /// <summary>
        /// Same mapping as ToLocalString but with fixed English literals that do not depend on any
        /// culture; every unmatched value gives "Unknown".
        /// </summary>
        public static string ToEnglishString(this StdDriveLanguage language)
        {
            switch (language)
            {
                case StdDriveLanguage.English:
                    {
                        return "English";
                    }
                case StdDriveLanguage.Français:
                    {
                        return "French";
                    }
                case StdDriveLanguage.Español:
                    {
                        return "Spanish";
                    }
                case StdDriveLanguage.Italiano:
                    {
                        return "Italian";
                    }
                case StdDriveLanguage.Deutsch:
                    {
                        return "German";
                    }
                case StdDriveLanguage.日本語:
                    {
                        return "Japanese";
                    }
                case StdDriveLanguage.Português:
                    {
                        return "Portuguese";
                    }
                case StdDriveLanguage.简体中文:
                    {
                        return "Simplified Chinese";
                    }
                case StdDriveLanguage.Русско:
                    {
                        return "Russian";
                    }
                case StdDriveLanguage.Nederlands:
                    {
                        return "Dutch";
                    }
                case StdDriveLanguage.한국어:
                    {
                        return "Korean";
                    }
                case StdDriveLanguage.Polski:
                    {
                        return "Polish";
                    }
                case StdDriveLanguage.繁體中文:
                    {
                        return "Traditional Chinese";
                    }
                case StdDriveLanguage.Türkçe:
                    {
                        return "Turkish";
                    }
                case StdDriveLanguage.Čeština:
                    {
                        return "Czech";
                    }
                case StdDriveLanguage.NextAvailable_Invalid:
                    {
                        break;
                    }
            }

            return "Unknown";
        }

        /// <summary>
        /// Reverses ToLocalString by comparing the text, ignoring case, against each localized
        /// resource name in turn; the first equal one wins. The comparison rules come from
        /// DefaultThreadCurrentUICulture when it is set, otherwise from the calling thread's UI
        /// culture. When nothing matches it returns false and the out value is still English, so
        /// callers must check the result. A null input compares unequal to non-null resource
        /// strings and gives false.
        /// </summary>
        public static bool TryParseLocalLanguage(this string langaugeString, out StdDriveLanguage language)
        {

            CultureInfo LocalCulture = CultureInfo.CurrentUICulture;
            if (CultureInfo.DefaultThreadCurrentUICulture != null)
            {
                LocalCulture = CultureInfo.DefaultThreadCurrentUICulture;
            }

            language = StdDriveLanguage.English;

            if (string.Compare(langaugeString, Resources.Lang_English, true, LocalCulture) == 0)
            {
                language = StdDriveLanguage.English;
                return true;
            }

            if (string.Compare(langaugeString, Resources.Lang_French, true, LocalCulture) == 0)
            {
                language = StdDriveLanguage.Français;
                return true;
            }

            if (string.Compare(langaugeString, Resources.Lang_Spanish, true, LocalCulture) == 0)
            {
                language = StdDriveLanguage.Español;
                return true;
            }

            if (string.Compare(langaugeString, Resources.Lang_Italian, true, LocalCulture) == 0)
            {
                language = StdDriveLanguage.Italiano;
                return true;
            }

            if (string.Compare(langaugeString, Resources.Lang_German, true, LocalCulture) == 0)
            {
                language = StdDriveLanguage.Deutsch;
                return true;
            }

            if (string.Compare(langaugeString, Resources.Lang_Japanese, true, LocalCulture) == 0)
            {
                language = StdDriveLanguage.日本語;
                return true;
            }

            if (string.Compare(langaugeString, Resources.Lang_Portuguese, true, LocalCulture) == 0)
            {
                language = StdDriveLanguage.Português;
                return true;
            }

            if (string.Compare(langaugeString, Resources.Lang_Chinese, true, LocalCulture) == 0)
            {
                language = StdDriveLanguage.简体中文;
                return true;
            }

            if (string.Compare(langaugeString, Resources.Lang_Russian, true, LocalCulture) == 0)
            {
                language = StdDriveLanguage.Русско;
                return true;
            }

            if (string.Compare(langaugeString, Resources.Lang_Dutch, true, LocalCulture) == 0)
            {
                language = StdDriveLanguage.Nederlands;
                return true;
            }

            if (string.Compare(langaugeString, Resources.Lang_Korean, true, LocalCulture) == 0)
            {
                language = StdDriveLanguage.한국어;
                return true;
            }

            if (string.Compare(langaugeString, Resources.Lang_Polish, true, LocalCulture) == 0)
            {
                language = StdDriveLanguage.Polski;
                return true;
            }

            if (string.Compare(langaugeString, Resources.Lang_ChineseTraditional, true, LocalCulture) == 0)
            {
                language = StdDriveLanguage.繁體中文;
                return true;
            }

            if (string.Compare(langaugeString, Resources.Lang_Turkish, true, LocalCulture) == 0)
            {
                language = StdDriveLanguage.Türkçe;
                return true;
            }

            if (string.Compare(langaugeString, Resources.Lang_Czech, true, LocalCulture) == 0)
            {
                language = StdDriveLanguage.Čeština;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads the LCID recorded by the static constructor; returns false for values that have no
        /// NeutralCultureAttribute.
        /// </summary>
        public static bool TryGetLcidForLang(StdDriveLanguage language, out int lcid)
        {
            return s_lcidForStdDrv.TryGetValue(language, out lcid);
        }

        /// <summary>
        /// The LCID is first reduced with CultureExtensions.GetNeutralLcid, so a specific culture
        /// code can find the entry registered for its neutral culture. When no entry exists the out
        /// value is the enum's default.
        /// </summary>
        public static bool TryGetLanguageForLcid(int lcid, out StdDriveLanguage language)
        {
            lcid = CultureExtensions.GetNeutralLcid(lcid);
            return s_stdDrvForLcid.TryGetValue(lcid, out language);
        }

        /// <summary>
        /// Chooses the Best Language given a desired language.  If availableLanguages does not contain desiredLanguage,
        /// the best of availableLanguages for the current UI culture is returned.
        /// </summary>
        public static StdDriveLanguage GetBestLang(StdDriveLanguage desiredLanguage, ICollection<StdDriveLanguage> availableLanguages)
        {
            // A null collection throws here. An empty one falls through to the other overload.
            if (availableLanguages.Contains(desiredLanguage))
            {
                return desiredLanguage;
            }

            return GetBestLang(availableLanguages);
        }


        /// <summary>
        /// Tries, in order, the language that matches the current UI culture, then English, then
        /// the first item the collection enumerates. Unlike TryParseLocalLanguage, it reads the
        /// thread's CurrentUICulture and ignores DefaultThreadCurrentUICulture. Example: if the UI
        /// culture's language is not available and English is, English is chosen. If English is
        /// missing as well, the result depends on the collection's enumeration order.
        /// </summary>
        public static StdDriveLanguage GetBestLang(ICollection<StdDriveLanguage> availableLanguages)
        {
            StdDriveLanguage Language;

            if (TryGetLanguageForLcid(CultureInfo.CurrentUICulture.LCID, out Language))
            {
                if (availableLanguages.Contains(Language))
                {
                    return Language;
                }
            }

            if (availableLanguages.Contains(StdDriveLanguage.English))
            {
                return StdDriveLanguage.English;
            }

            // Throws InvalidOperationException when the collection is empty.
            return availableLanguages.First();
        }

        /// <summary>
        /// Searches the Help folder under Common Program Files for a PDF manual and returns its
        /// full path. It returns null when no file exists or when any exception occurs, which is
        /// logged as an error. Names are the header's text, a four-hex-digit LCID and the id's
        /// codes, with fewer codes at each level: first brand, family, custom and config, then
        /// without config, then brand and family only. Each level tries four LCIDs: the UI
        /// culture's, its neutral culture's, then the fixed values 0409 and 0009. A more specific
        /// file with a fixed LCID is therefore preferred over a less specific file in the user's
        /// culture.
        /// </summary>
        public static string GetUserManualLocation(DraroVioId id)
        {
            try
            {
                string HelpFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + @"\Fenlevio\Help\";
                // Its string form, inserted through {0}, starts every PDF name. The CHM names in
                // GetDeviceHelpLocation do not use it.
                ObjectCatalogIdPart Header = new ObjectCatalogIdPart('T', 3);
                string HelpName;

                // Example: UI LCID 0x0407, brand 1, family 0x22, custom 5 and config 3 give the
                // header text followed by 04070122000503.pdf. Hex format pads short values but
                // does not truncate long ones, so a value wider than its field lengthens the name
                // and it will not match the expected file.
                HelpName = string.Format(CultureInfo.InvariantCulture, "{0}{1:X4}{2:X2}{3:X2}{4:X4}{5:X2}.pdf", Header,
                                         Thread.CurrentThread.CurrentUICulture.LCID, (byte)id.BrandCode, id.FamilyCode, id.CustomCode,
                                         id.ConfigCode);
                if (File.Exists(HelpFolder + HelpName))
                {
                    return HelpFolder + HelpName;
                }

                HelpName = string.Format(CultureInfo.InvariantCulture, "{0}{1:X4}{2:X2}{3:X2}{4:X4}{5:X2}.pdf", Header,
                                         Thread.CurrentThread.CurrentUICulture.GetNeutralCulture().LCID, (byte)id.BrandCode, id.FamilyCode, id.CustomCode,
                                         id.ConfigCode);
                if (File.Exists(HelpFolder + HelpName))
                {
                    return HelpFolder + HelpName;
                }


                // A fixed LCID literal replaces the culture value. The format indexes shift down
                // by one because the LCID is no longer an argument.
                HelpName = string.Format(CultureInfo.InvariantCulture, "{0}0409{1:X2}{2:X2}{3:X4}{4:X2}.pdf", Header, (byte)id.BrandCode,
                                         id.FamilyCode, id.CustomCode, id.ConfigCode);
                if (File.Exists(HelpFolder + HelpName))
                {
                    return HelpFolder + HelpName;
                }

                HelpName = string.Format(CultureInfo.InvariantCulture, "{0}0009{1:X2}{2:X2}{3:X4}{4:X2}.pdf", Header, (byte)id.BrandCode,
                                         id.FamilyCode, id.CustomCode, id.ConfigCode);
                if (File.Exists(HelpFolder + HelpName))
                {
                    return HelpFolder + HelpName;
                }


                // Second level: the config code is dropped from the end of the name.
                HelpName = string.Format(CultureInfo.InvariantCulture, "{0}{1:X4}{2:X2}{3:X2}{4:X4}.pdf", Header,
                         Thread.CurrentThread.CurrentUICulture.LCID, (byte)id.BrandCode, id.FamilyCode, id.CustomCode);
                if (File.Exists(HelpFolder + HelpName))
                {
                    return HelpFolder + HelpName;
                }

                HelpName = string.Format(CultureInfo.InvariantCulture, "{0}{1:X4}{2:X2}{3:X2}{4:X4}.pdf", Header,
                         Thread.CurrentThread.CurrentUICulture.GetNeutralCulture().LCID, (byte)id.BrandCode, id.FamilyCode, id.CustomCode);
                if (File.Exists(HelpFolder + HelpName))
                {
                    return HelpFolder + HelpName;
                }


                HelpName = string.Format(CultureInfo.InvariantCulture, "{0}0409{1:X2}{2:X2}{3:X4}.pdf", Header, (byte)id.BrandCode,
                                         id.FamilyCode, id.CustomCode);
                if (File.Exists(HelpFolder + HelpName))
                {
                    return HelpFolder + HelpName;
                }

                HelpName = string.Format(CultureInfo.InvariantCulture, "{0}0009{1:X2}{2:X2}{3:X4}.pdf", Header, (byte)id.BrandCode,
                                         id.FamilyCode, id.CustomCode);
                if (File.Exists(HelpFolder + HelpName))
                {
                    return HelpFolder + HelpName;
                }

                // Third level: only the brand and family codes remain.
                HelpName = string.Format(CultureInfo.InvariantCulture, "{0}{1:X4}{2:X2}{3:X2}.pdf", Header,
                         Thread.CurrentThread.CurrentUICulture.LCID, (byte)id.BrandCode, id.FamilyCode);
                if (File.Exists(HelpFolder + HelpName))
                {
                    return HelpFolder + HelpName;
                }

                HelpName = string.Format(CultureInfo.InvariantCulture, "{0}{1:X4}{2:X2}{3:X2}.pdf", Header,
                         Thread.CurrentThread.CurrentUICulture.GetNeutralCulture().LCID, (byte)id.BrandCode, id.FamilyCode);
                if (File.Exists(HelpFolder + HelpName))
                {
                    return HelpFolder + HelpName;
                }


                HelpName = string.Format(CultureInfo.InvariantCulture, "{0}0409{1:X2}{2:X2}.pdf", Header, (byte)id.BrandCode,
                                         id.FamilyCode);
                if (File.Exists(HelpFolder + HelpName))
                {
                    return HelpFolder + HelpName;
                }

                HelpName = string.Format(CultureInfo.InvariantCulture, "{0}0009{1:X2}{2:X2}.pdf", Header, (byte)id.BrandCode,
                                         id.FamilyCode);
                if (File.Exists(HelpFolder + HelpName))
                {
                    return HelpFolder + HelpName;
                }

                // No candidate exists at any level; callers must handle null.
                return null;
            }
            catch (Exception ex)
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("Unexpected exception: GetUserManualLocation", ex);
                }

                return null;
            }
        }

        /// <summary>
        /// Finds a CHM help file in the same Help folder, returning its path, or null when nothing
        /// matches or on a logged exception. The name is LCID, brand, family, config and custom, an
        /// order different from the PDF names, and there is no header. When the id has multiple
        /// config codes, config is written as 00 so one file serves all of them. Four LCIDs are
        /// tried in the same order as for manuals: UI culture, its neutral culture, then 0409 and
        /// 0009.
        /// </summary>
        public static string GetDeviceHelpLocation(DraroVioId id, bool idHasMultipleConfigCodes)
        {
            try
            {
                string HelpFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + @"\Fenlevio\Help\";
                string HelpName;
                byte ConfigCode = 0;

                if (!idHasMultipleConfigCodes)
                {
                    ConfigCode = id.ConfigCode;
                }
                // Example: UI LCID 0x040C, brand 2, family 0x10, config 0 and custom 0x0123 give
                // 040C0210000123.chm.
                HelpName = string.Format(CultureInfo.InvariantCulture, "{0:X4}{1:X2}{2:X2}{3:X2}{4:X4}.chm",
                                         Thread.CurrentThread.CurrentUICulture.LCID, (byte)id.BrandCode, id.FamilyCode, ConfigCode,
                                         id.CustomCode);
                if (File.Exists(HelpFolder + HelpName))
                {
                    return HelpFolder + HelpName;
                }

                HelpName = string.Format(CultureInfo.InvariantCulture, "{0:X4}{1:X2}{2:X2}{3:X2}{4:X4}.chm",
                 Thread.CurrentThread.CurrentUICulture.GetNeutralCulture().LCID, (byte)id.BrandCode, id.FamilyCode, ConfigCode,
                 id.CustomCode);
                if (File.Exists(HelpFolder + HelpName))
                {
                    return HelpFolder + HelpName;
                }

   
                HelpName = string.Format(CultureInfo.InvariantCulture, "0409{0:X2}{1:X2}{2:X2}{3:X4}.chm", (byte)id.BrandCode,
                                         id.FamilyCode, ConfigCode, id.CustomCode);
                if (File.Exists(HelpFolder + HelpName))
                {
                    return HelpFolder + HelpName;
                }

                HelpName = string.Format(CultureInfo.InvariantCulture, "0009{0:X2}{1:X2}{2:X2}{3:X4}.chm", (byte)id.BrandCode,
                                         id.FamilyCode, ConfigCode, id.CustomCode);
                if (File.Exists(HelpFolder + HelpName))
                {
                    return HelpFolder + HelpName;
                }

                return null;
            }
            catch (Exception ex)
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("Unexpected exception: GetDeviceHelpLocation", ex);
                }

                return null;
            }
        }

        /// <summary>
        /// Lazily lists the languages that have a database file for a DPI or DSI module. The id's
        /// type picks a fixed Guid, CustomDefinitionData.GetFiles returns file names, and each name
        /// that TryParseLanguageFileName accepts yields its language. Because this is an iterator,
        /// the ArgumentException for other id types is thrown only when enumeration starts, not at
        /// the call. The names come from a HashSet, so output order is not defined, and names that
        /// do not parse are skipped silently.
        /// </summary>
        public static IEnumerable<StdDriveLanguage> GetLanguagesWithDatabases(DraroVioId moduleId)
        {
            Guid moduleDataGuid;
            if (moduleId is DpiId)
            {
                moduleDataGuid = Guid.Parse("30BC1392-0958-44b5-AEC9-CBC0EF416471");
            }
            else if (moduleId is DsiId)
            {
                moduleDataGuid = Guid.Parse("6114e665-3bdc-4c0c-b0dc-d6cb5115b81f");
            }
            else
            {
                throw new ArgumentException("Cannot get languages except for DPI and DSI");
            }
            HashSet<string> files = CustomDefinitionData.GetFiles(moduleId, moduleDataGuid);
            foreach (string file in files)
            {
                StdDriveLanguage language;
                if (TryParseLanguageFileName(file, out language))
                {
                    yield return language;
                }
            }
        }


        /// <summary>
        /// The CIP product code of a drive: its config code in the high byte and its family code in
        /// the low byte, as in the drive's identity key. The node's utility is not needed for that.
        /// </summary>
        public static ushort GetProductCode(this DraroVioId id, Node.IStdDriveNodeUtility utility)
        {
            // Example: ConfigCode 0x12 and FamilyCode 0x34 give (0x12 << 8) + 0x34 = 0x1234.
            return (ushort)((id.ConfigCode << 8) + id.FamilyCode);
        }

        /// <summary>
        /// Joins the prefix, the language's byte value through ToDecString, a dot and the
        /// extension. TryParseLanguageFileName reads back names of this form with up to three
        /// digits.
        /// </summary>
        [DebuggerStepThrough]
        public static string GetLanguageFileName(StdDriveLanguage language)
        {
            return s_LanguageFilePrefix + ((byte)language).ToDecString() + "." + s_LanguageFileExtension;
        }

        /// <summary>
        /// Accepts a name or path that ends in "L_", one to three decimal digits and ".dlf", with a
        /// value of at most 255. The byte is cast to the enum without checking that it is a
        /// declared member. Text before L_ is allowed, so directory paths pass. On any failure it
        /// returns false with NextAvailable_Invalid.
        /// </summary>
        [SuppressMessage("ReSharper", "SpecifyStringComparison")]
        public static bool TryParseLanguageFileName(string file, out StdDriveLanguage language)
        {
            language = StdDriveLanguage.NextAvailable_Invalid;
            uint value;
            // Length of the fixed parts: L_ plus the dot plus dlf gives 2 + 1 + 3 = 6.
            int length = s_LanguageFilePrefix.Length + 1 + s_LanguageFileExtension.Length;
            Match match = Regex.Match(file, @"L_[0-9]+\.dlf");
            // The first match must end at the last character; a first match anywhere else rejects
            // the name.
            if (!match.Success || match.Index + match.Length != file.Length)
            {
                return false;
            }

            // A match longer than 9 has more than three digits. The substring starts after L_ and
            // takes the match length minus 6 characters. For L_12.dlf, 8 - 6 = 2 gives 12, which
            // is accepted. L_300.dlf gives 300, rejected as above 255. L_1000.dlf is 10 long and
            // is rejected before parsing.
            if (match.Length > length + 3 || !Math2.TryParseInteger(match.Value.Substring(s_LanguageFilePrefix.Length, match.Value.Length - length), out value) || value > byte.MaxValue)
            {
                return false;
            }

            language = (StdDriveLanguage)(byte)value;
            return true;
        }

        /// <summary>
        /// The regex in TryParseLanguageFileName spells out these values itself, so changing them
        /// here alone makes GetLanguageFileName produce names that parsing rejects.
        /// </summary>
        public const string s_LanguageFilePrefix = "L_";
        public const string s_LanguageFileExtension = "dlf";

        /// <summary>
        /// Power cycles the port of the device when its configuration differs from the actual device.
        /// </summary>
        /// <param name="token">The task token.</param>
        /// <param name="deviceInfo">The device information of the drive.</param>
        public static void ResetPortIfNeeded(TaskToken token, IStdDriveDeviceInfoClass deviceInfo)
        {

            // deviceInfo must also implement IStdDriveModuleData, or this cast throws
            // InvalidCastException. When the task reports no difference between the configured and
            // actual device for that owner, nothing is done.
            if (!token.IsConfigDifferentThanActual(((IStdDriveModuleData)deviceInfo).Owner))
            {
                return;
            }
            
            // The power cycle is awaited with no time limit, and the connection's translator is
            // marked viable only after it returns. An exception from the power cycle skips that
            // step.
            deviceInfo.PowerCycle.PowerCyclePort(token.GetZeroChild(), Timeout.InfiniteTimeSpan);
            deviceInfo.Connection.SetTranslatorViable();
        }
    }
}
