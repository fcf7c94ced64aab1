/*
 * Resolves the user's Personal folder through a chain of fallbacks and caches the result for two
 * properties in two separate fields. Both properties try Environment.SpecialFolder.Personal, then
 * the SystemDrive environment variable, then the path root of the calling assembly's location.
 * UserPersonalFolder also turns null into empty and makes sure the result ends with a directory
 * separator. UserMyDocumentFolder returns the value as found, and Persistence uses it.
 */
using System;
using System.IO;
using System.Reflection;

namespace ZalveLia.Setup
{
    public static class SpecialPath
    {
        private static string _userPersonalFolder;
        /// <summary>
        /// Backs UserMyDocumentFolder; InitUserMyDocumentFolder fills it with the Personal folder
        /// path.
        /// </summary>
        private static string _userApplicationDataFolder;

        public static string UserPersonalFolder
        {
            get { return _userPersonalFolder ?? InitUserPersonalFolder(); }
        }

        public static string UserMyDocumentFolder
        {
            get { return _userApplicationDataFolder ?? InitUserMyDocumentFolder();  }
        }

        private static string InitUserPersonalFolder()
        {
            if (string.IsNullOrEmpty(_userPersonalFolder))
            {
                _userPersonalFolder = string.Empty;
                try
                {
                    _userPersonalFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                catch (PlatformNotSupportedException pnsEx)
                {
                    System.Diagnostics.Trace.Write("Exception happenened: " + pnsEx);
                }

                // Also reached after a caught PlatformNotSupportedException, because the field was
                // set to empty before the call.
                if (string.IsNullOrEmpty(_userPersonalFolder))
                {
                    // Example: a SystemDrive of C: becomes C:\ after the separator step below.
                    _userPersonalFolder = Environment.GetEnvironmentVariable("SystemDrive");
                }

                if (string.IsNullOrEmpty(_userPersonalFolder))
                {
                    _userPersonalFolder = Path.GetPathRoot(Assembly.GetCallingAssembly().Location);
                }

                if (_userPersonalFolder == null)
                {
                    _userPersonalFolder = string.Empty;
                }

                // Lets callers append a file name directly. If every source was empty, the result
                // is a lone separator.
                if (!_userPersonalFolder.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.CurrentCulture))
                {
                    _userPersonalFolder += Path.DirectorySeparatorChar;
                }
            }

            return _userPersonalFolder;
        }

        private static string InitUserMyDocumentFolder()
        {
            if (string.IsNullOrEmpty(_userApplicationDataFolder))
            {
                _userApplicationDataFolder = string.Empty;
                try
                {
                    _userApplicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                catch (PlatformNotSupportedException pnsEx)
                {
                    System.Diagnostics.Trace.Write("Exception happenened: " + pnsEx);
                }

                // This repeats the same fallback chain, but no trailing separator is added here.
                if (string.IsNullOrEmpty(_userApplicationDataFolder))
                {
                    _userApplicationDataFolder = Environment.GetEnvironmentVariable("SystemDrive");
                }

                if (string.IsNullOrEmpty(_userApplicationDataFolder))
                {
                    _userApplicationDataFolder = Path.GetPathRoot(Assembly.GetCallingAssembly().Location);
                }
            }

            return _userApplicationDataFolder;
        }
    }
}
