namespace ZalveLia.Opc.ConfigurationInfo.DotNetUtil
{
    using System;
    using System.Configuration;
    using System.Drawing;

    /// <summary>
    /// Classe de base pour lire des param√®tres configurables.
    /// </summary>
    public abstract class BaseConfigSettings
    {
        private readonly Configuration _config;

        /// <summary>
        /// Opens "&lt;assembly CodeBase&gt;.config" beside this type's assembly.
        /// </summary>
        protected BaseConfigSettings()
        {
            _config = GetType().GetConfigFile();
        }

        protected BaseConfigSettings(string fileName)
        {
            // CodeBase is a file URI, so the directory still has a URI form.
            string codebase = GetType().Assembly.CodeBase;
            string dirname = System.IO.Path.GetDirectoryName(codebase);

            // No separator is inserted between the folder and the file, so fileName has to begin
            // with one, for example "\app.config".
            Uri uri = new Uri(dirname + fileName);

            _config = uri.GetConfigFile();
        }

        /// <summary>
        /// Retourne la configuration actuellement charg√©e.
        /// </summary>
        public Configuration CurrentConfig
        {
            get { return _config; }
        }

        /// <summary>
        /// Retourne la valeur associ√©e √† la cl√© fournie.
        /// </summary>
        /// <param name="key">Nom du param√®tre.</param>
        /// <returns>Valeur du param√®tres (sous forme de cha√Æne de caract√®res</returns>
        protected string GetValue(string key)
        {
            // A null configuration yields null, or the caller's default in the methods below,
            // rather than throwing.
            if (_config == null) return null;
            return _config.GetValue(key);
        }

        /// <summary>
        /// Retourne la valeur associ√©e √† la cl√© fournie.
        /// </summary>
        /// <param name="key">Nom du param√®tre.</param>
        /// <param name="defaultValue">Valeur √† retourner si le param√®tre est inconnu.</param>
        /// <returns>La valeur du param√®tre.</returns>
        public bool GetBooleanValue(string key, bool defaultValue)
        {
            if (_config == null) return defaultValue;
            return _config.GetBooleanValue(key, defaultValue);
        }

        /// <summary>
        /// Retourne la valeur associ√©e √† la cl√© fournie.
        /// </summary>
        /// <param name="key">Nom du param√®tre.</param>
        /// <returns>La valeur du param√®tre ou <value>null</value> si le param√®tre est inconnu.</returns>
        public bool? GetBooleanValue(string key)
        {
            if (_config == null) return null;
            return _config.GetBooleanValue(key);
        }

        /// <summary>
        /// Retourne la valeur associ√©e √† la cl√© fournie.
        /// </summary>
        /// <param name="key">Nom du param√®tre.</param>
        /// <param name="defaultValue">Valeur √† retourner si le param√®tre est inconnu.</param>
        /// <returns>La valeur du param√®tre.</returns>
        public int GetIntegerValue(string key, int defaultValue)
        {
            if (_config == null) return defaultValue;
            return _config.GetIntegerValue(key, defaultValue);
        }

        /// <summary>
        /// Retourne la valeur associ√©e √† la cl√© fournie.
        /// </summary>
        /// <param name="key">Nom du param√®tre.</param>
        /// <param name="defaultValue">Valeur √† retourner si le param√®tre est inconnu.</param>
        /// <returns>La valeur du param√®tre.</returns>
        public Point GetPointValue(string key, Point defaultValue)
        {
            if (_config == null) return defaultValue;
            return _config.GetPointValue(key, defaultValue);
        }

        /// <summary>
        /// Retourne la valeur associ√©e √† la cl√© fournie.
        /// </summary>
        /// <param name="key">Nom du param√®tre.</param>
        /// <param name="defaultValue">Valeur √† retourner si le param√®tre est inconnu.</param>
        /// <returns>La valeur du param√®tre.</returns>
        public string GetStringValue(string key, string defaultValue)
        {
            if (_config == null) return defaultValue;
            return _config.GetStringValue(key, defaultValue);
        }
    }
}
