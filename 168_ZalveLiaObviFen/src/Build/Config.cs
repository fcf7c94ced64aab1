/*
 * Build configuration settings. Each instance reads a "Pipe" flag through the base class. A static
 * accessor reads the "CompilerSuppressMessage" key from the persisted config once and keeps it for
 * the rest of the process.
 */
namespace ZalveLia.ObviFen.Build
{
    using System;

    using ZalveLia.ObviFen.Globalization;
    using ZalveLia.Setup;
    using ZalveLia.DotNet.Util;

    public class Config : BaseConfigSettings
    {
        private const string CompilerSuppressMessage = "CompilerSuppressMessage";

        private static string _suppress;

        private static bool _initSuppress = false;

        public Config()
        {
            this.UsePipe = this.GetBoolValue("Pipe", false);
        }

        public bool UsePipe { get; set; }

        /// <summary>
        /// The first call caches its result, including an empty string when the file or key is
        /// missing, so later edits to the config are never seen. The flag is not locked, so
        /// concurrent first calls may each read the file.
        /// </summary>
        public static string SuppressCompilerMessage()
        {
            if (!_initSuppress)
            {
                _suppress = string.Empty;
                _suppress = GetStringKeyFromConfig(CompilerSuppressMessage);
                _initSuppress = true;
            }

            return _suppress;
        }

        private static string GetStringKeyFromConfig(string keyName)
        {
            var keyValue = string.Empty;
            // Yields an empty string when no config file exists, when the settings read back as
            // null, or when the key is absent.
            if (Persistence.VerifyIfConfigFileExists())
            {
                var settings = Persistence.ReadConfig();
                if ((settings != null) && settings.Contains(keyName))
                {
                    keyValue = settings[keyName].ToString();
                }
            }

            return keyValue;
        }
    }
}
