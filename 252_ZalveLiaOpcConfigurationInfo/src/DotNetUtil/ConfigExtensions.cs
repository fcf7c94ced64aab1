/*
 * Opens a .NET configuration file tied to an assembly or URI and reads its appSettings entries as
 * text, bool, int or Point. Every reader goes through GetValue, which returns null for a null
 * configuration or an absent key. Each typed reader turns null or unparsable text into the
 * caller's default, or into null for the nullable bool.
 */
namespace ZalveLia.Opc.ConfigurationInfo.DotNetUtil
{
    using System;
    using System.Configuration;
    using System.Drawing;
    using System.Globalization;
    using System.Text.RegularExpressions;

    public static class ConfigExtensions
    {
        /// <summary>
        /// Accepts two signed integers separated by a comma, with optional spaces; for example, "
        /// 12 , -5 " gives X 12 and Y -5. Text such as "12;5" or "1.5,2" does not match.
        /// </summary>
        internal static readonly Regex POINT_REGEX = new Regex(@"^\s*(?<X>[+-]?\d+)\s*,\s*(?<Y>[+-]?\d+)\s*$");

        public static Configuration GetConfigFile(this Type type)
        {
            if (type != null)
            {
                Uri uri = new Uri(type.Assembly.CodeBase + ".config");
                return uri.GetConfigFile();
            }
            return null;
        }

        public static Configuration GetConfigFile(this Uri uri)
        {
            if (uri != null)
            {
                ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
                fileMap.ExeConfigFilename = uri.LocalPath;
                return ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
            }
            return null;
        }

        public static string GetValue(this Configuration config, string key)
        {
            if (config != null)
            {
                // Each stored key is compared with the caller's key case-insensitively; null comes
                // back when none matches.
                foreach (String setting in config.AppSettings.Settings.AllKeys)
                {
                    if (setting.Equals(key, StringComparison.OrdinalIgnoreCase))
                    {
                        return config.AppSettings.Settings[key].Value;
                    }
                }
            }
            return null;
        }

        public static bool GetBooleanValue(this Configuration config, string key, bool defaultValue)
        {
            if (config != null)
            {
                // A missing key becomes "", so TryParse fails and the default is returned. Text
                // such as "yes" or "1" also yields the default, since only true or false, in any
                // case, parse.
                string s = config.GetValue(key) ?? "";
                bool b;

                if (Boolean.TryParse(s, out b))
                {
                    return b;
                }
            }
            return defaultValue;
        }

        public static bool? GetBooleanValue(this Configuration config, string key)
        {
            if (config != null)
            {
                string s = config.GetValue(key);
                if (s == null) return null;
                bool b;
                if (Boolean.TryParse(s, out b))
                {
                    return b;
                }
            }
            return null;
        }

        public static int GetIntegerValue(this Configuration config, string key, int defaultValue)
        {
            if (config != null)
            {
                string s = config.GetValue(key) ?? "";
                int i;

                // NumberStyles.Any with the invariant culture accepts surrounding spaces,
                // thousands separators and a sign; for example, " 1,000 " gives 1000. Values
                // outside the Int32 range fall back to the default.
                if (Int32.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out i))
                {
                    return i;
                }
            }
            return defaultValue;
        }

        public static Point GetPointValue(this Configuration config, string key, Point defaultValue)
        {
            if (config != null)
            {
                string s = config.GetValue(key) ?? "";
                var lMatch = POINT_REGEX.Match(s);
                if (lMatch.Success)
                {
                    // The regex guarantees digits, but a number too large for Int32 makes Parse
                    // throw OverflowException instead of returning the default.
                    var x = Int32.Parse(lMatch.Groups["X"].Value, CultureInfo.InvariantCulture);
                    var y = Int32.Parse(lMatch.Groups["Y"].Value, CultureInfo.InvariantCulture);
                    return new Point(x, y);
                }
            }
            return defaultValue;
        }

        public static string GetStringValue(this Configuration config, string key, string defaultValue)
        {
            if (config != null)
            {
                var s = config.GetValue(key);
                // Only null selects the default, so a key present with an empty value returns "".
                if (s != null) return s;
            }
            return defaultValue;
        }
    }
}
