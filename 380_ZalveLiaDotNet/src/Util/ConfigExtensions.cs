namespace ZalveLia.DotNet.Util
{
    using System;
    using System.Configuration;
    using System.Drawing;
    using System.Globalization;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Reads appSettings values from a configuration file opened by path.
    /// </summary>
    public static class ConfigExtensions
    {
        /// <summary>"X,Y" integers, each with an optional sign, spaces allowed around them.</summary>
        private static readonly Regex PointRegex = new Regex(@"^\s*(?<X>[+-]?\d+)\s*,\s*(?<Y>[+-]?\d+)\s*$");

        /// <summary>
        /// Opens "&lt;assembly CodeBase&gt;.config" beside the type's assembly.
        /// </summary>
        public static Configuration GetConfigFile(this Type type)
        {
            return type == null ? null : new Uri(type.Assembly.CodeBase + ".config").GetConfigFileEx();
        }

        /// <summary>
        /// Opens the configuration file that the URI names; a missing file gives an empty
        /// configuration.
        /// </summary>
        public static Configuration GetConfigFileEx(this Uri uri)
        {
            if (uri == null) return null;
            var fileMap = new ExeConfigurationFileMap { ExeConfigFilename = uri.LocalPath };
            return ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
        }

        /// <summary>
        /// The appSettings value of the key (matched without case), or null when it is absent.
        /// </summary>
        public static string GetValueEx(this Configuration config, string key)
        {
            if (config == null) return null;
            foreach (string setting in config.AppSettings.Settings.AllKeys)
            {
                if (setting.Equals(key, StringComparison.OrdinalIgnoreCase))
                    return config.AppSettings.Settings[setting].Value;
            }
            return null;
        }

        internal static bool? ParseBool(string s)
        {
            bool b;
            return s != null && bool.TryParse(s, out b) ? b : (bool?)null;
        }

        internal static int? ParseInt(string s)
        {
            int i;
            return s != null && int.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out i) ? i : (int?)null;
        }

        internal static Point? ParsePoint(string s)
        {
            var match = PointRegex.Match(s ?? "");
            if (!match.Success) return null;
            return new Point(int.Parse(match.Groups["X"].Value, CultureInfo.InvariantCulture),
                             int.Parse(match.Groups["Y"].Value, CultureInfo.InvariantCulture));
        }
    }
}
