/*
 * Reads settings from the XML file beside the assembly, named as the assembly path plus ".config".
 * The file is loaded once in the static constructor, with a minimal document used instead when it
 * is missing or malformed. Every property calls GetValue, which finds the first value element
 * whose parent's name attribute matches, adds a setting with the default value to the in-memory
 * document when none exists, and converts the text to the requested type. Bad text falls back to
 * the default. Added settings stay in memory; nothing here writes the file back.
 */
namespace ZalveLia.Acf {
    using System;
    using System.IO;
    using System.Reflection;
    using System.Xml;
    using System.Xml.Linq;
    using System.Linq;

    public static class Settings {

        #region [ Fields ]

        /// <summary>
        /// Each constant is matched against the name attribute of the element that wraps a value
        /// element.
        /// </summary>
        private const string _SaveAsHideSolution = "SaveAsHideSolution";

        private const string _SaveAsProjectOnDevice = "SaveAsProjectOnDevice";

        private const string _SaveAsProjectOnResource = "SaveAsProjectOnResource";

        private const string _SaveAsProjectOnPou = "SaveAsProjectOnPou";

        private const string _SupportMessageWithoutEmail = "SupportMessageWithoutEmail";

        /// <summary>
        /// The stored key is PromptToUpdateProjectDatabase, not the property's name.
        /// </summary>
        private const string _PromptToUpdateProject = "PromptToUpdateProjectDatabase";

        private const string _FunctionBlocksCaptionSetting = "FunctionBlocksCaptionSetting";

        private const string _BuildCommandBehavior = "BuildCommandBehavior";

        private const string _solutionFileUnicodeConversion = "SolutionFileUnicodeConversion";

        private const string _showAccessDeniedDialog = "ShowAccessDeniedDialog";

        private const string _supportSourceControl = "SupportSourceControl";

        #endregion

        #region [ Parse App.config ]

        /// <summary>
        /// Loaded once by the static constructor and grown by GetElement as missing settings are
        /// read.
        /// </summary>
        private static XDocument _document;

        static Settings() {
            ReadDotConfig();
        }

        private static void ReadDotConfig() {
            // For example, a library at Acf.dll is looked up as Acf.dll.config.
            string configPath = Assembly.GetExecutingAssembly().Location + ".config";
            
            if(!File.Exists(configPath)) {
                CreateDefaultDocument();
                return;
            }

            try {
                _document = XDocument.Load(configPath);

                // A document without a root is handled the same as unreadable XML.
                if(_document.Root == null) {
                    throw new XmlException("No root");
                }
            } catch(FileNotFoundException) {
                CreateDefaultDocument();
            } catch(XmlException) {
                CreateDefaultDocument();
            }
        }

        private static void CreateDefaultDocument() {
            // Only the root matters to lookups: new settings go straight under it and are found by
            // the descendant search.
            _document = XDocument.Parse(
@"<configuration><applicationSettings></applicationSettings></configuration>");
        }

        #endregion

        #region [ Settings ]

        public static bool SaveAsHideSolution {
            get {
                return GetValue<bool>(_SaveAsHideSolution, defaultValue: false);
            }
        }

        public static bool SaveAsProjectOnDevice {
            get {
                return GetValue<bool>(_SaveAsProjectOnDevice, defaultValue: false);
            }
        }

        public static bool SaveAsProjectOnResource {
            get {
                return GetValue<bool>(_SaveAsProjectOnResource, defaultValue: false);
            }
        }

        public static bool SaveAsProjectOnPou {
            get {
                return GetValue<bool>(_SaveAsProjectOnPou, defaultValue: false);
            }
        }

        public static bool SupportMessageWithoutEmail {
            get {
                return GetValue<bool>(_SupportMessageWithoutEmail, defaultValue: false);
            }
        }

        public static bool PromptToUpdateProject {
            get {
                // This setting and the last three default to true; the other boolean settings
                // default to false.
                return GetValue<bool>(_PromptToUpdateProject, defaultValue: true);
            }
        }

        public static string FunctionBlocksCaptionSetting {
            get {
                return GetValue<string>(_FunctionBlocksCaptionSetting,
                    defaultValue: "SolutionExplorerNodeCaptionFunctionBlocks");
            }
        }

        public static BuildBehavior BuildCommandBehavior {
            get {
                // Text that is not a defined BuildBehavior name falls back to DefaultBuild.
                return
                    GetValue<BuildBehavior>(_BuildCommandBehavior,
                    defaultValue: BuildBehavior.DefaultBuild);
            }
        }

        public static bool SolutionFileUnicodeConversion {
            get {
                return GetValue<bool>(_solutionFileUnicodeConversion, defaultValue: true);
            }
        }

        public static bool ShowAccessDeniedDialog {
            get {
                return GetValue<bool>(_showAccessDeniedDialog, defaultValue: true);
            }
        }

        public static bool SupportSourceControl {
            get {
                return GetValue<bool>(_supportSourceControl, defaultValue: true);
            }
        }

        #endregion

        #region [ GetValue ]

        private static T GetValue<T>(string settingName, T defaultValue) {
            // GetElement returns an element in every case, so a missing setting converts its own
            // freshly written default.
            XElement element = GetElement(settingName, defaultValue);

            try {
                if(typeof(T) == typeof(bool)) {
                    // Uses XML boolean parsing, so text such as "yes" raises FormatException and
                    // the default is returned.
                    return (T) (object) (bool) element;
                }

                if(typeof(T) == typeof(string)) {
                    return (T) (object) (string) element;
                }

                if(typeof(T) == typeof(decimal)) {
                    return (T) (object) (decimal) element;
                }

                if(typeof(T) == typeof(short)) {
                    return (T) (object) (short) (int) element;
                }

                if(typeof(T) == typeof(int)) {
                    return (T) (object) (int) element;
                }

                if(typeof(T) == typeof(long)) {
                    return (T) (object) (long) element;
                }

                if(typeof(T) == typeof(float)) {
                    return (T) (object) (float) (float) element;
                }

                if(typeof(T) == typeof(double)) {
                    return (T) (object) (double) (double) element;
                }

                if(typeof(T) == typeof(decimal)) {
                    return (T) (object) (decimal) element;
                }

                if(typeof(T) == typeof(DateTime)) {
                    return (T) (object) (DateTime) element;
                }

                if(typeof(T) == typeof(TimeSpan)) {
                    return (T) (object) (TimeSpan) element;
                }

                if(typeof(T) == typeof(Guid)) {
                    return (T) (object) (Guid) element;
                }

                if(typeof(T) == typeof(BuildBehavior)) {
                    // IsDefined with a string matches names only and by exact case, so
                    // "defaultbuild" or "0" returns the default.
                    if(!Enum.IsDefined(typeof(BuildBehavior), (string) element)) {
                        return defaultValue;
                    }

                    return (T) Enum.Parse(typeof(BuildBehavior), (string) element, false);
                }
            } catch(FormatException) {
                return defaultValue;
            } catch(OverflowException) {
                return defaultValue;
            }

            // Types with no branch above get the default, whatever the file holds.
            return defaultValue;
        }

        private static XElement GetElement(string settingName, object defaultValue) {
            XElement valueElement =
                _document.Descendants("value").Where(c => c.Parent.Attribute("name").Value == settingName).FirstOrDefault();

            if(valueElement == null) {
                // The default is written as element content, e.g. false becomes "false" and
                // DefaultBuild becomes "DefaultBuild", so reading it back gives the default.
                valueElement = new XElement("value", defaultValue);

                XElement newSetting = new XElement("setting",
                    new XAttribute("name", settingName), valueElement);

                _document.Root.Add(newSetting);
            }

            return valueElement;
        }

        #endregion
    }
}
