namespace ZalveLia.DotNet.Util
{
    using System.Configuration;
    using System.Drawing;

    /// <summary>
    /// Base of the settings classes: reads appSettings from "&lt;assembly&gt;.config" beside the
    /// assembly of the derived class. A key that is absent or does not parse gives the default.
    /// </summary>
    public abstract class BaseConfigSettings
    {
        private readonly Configuration _config;

        protected BaseConfigSettings()
        {
            _config = GetType().GetConfigFile();
        }

        /// <summary>The configuration that was loaded.</summary>
        public Configuration CurrentConfig
        {
            get { return _config; }
        }

        /// <summary>The value of the key, or null when it is absent.</summary>
        protected string GetValue(string key)
        {
            return _config.GetValueEx(key);
        }

        public string GetStringValue(string key, string defaultValue)
        {
            return GetValue(key) ?? defaultValue;
        }

        public bool GetBoolValue(string key, bool defaultValue)
        {
            return ConfigExtensions.ParseBool(GetValue(key)) ?? defaultValue;
        }

        /// <summary>Null when the key is absent or not a boolean.</summary>
        public bool? GetBoolValue(string key)
        {
            return ConfigExtensions.ParseBool(GetValue(key));
        }

        public int GetIntValue(string key, int defaultValue)
        {
            return ConfigExtensions.ParseInt(GetValue(key)) ?? defaultValue;
        }

        public Point GetPointValue(string key, Point defaultValue)
        {
            return ConfigExtensions.ParsePoint(GetValue(key)) ?? defaultValue;
        }
    }
}
