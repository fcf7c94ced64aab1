using ZalveLia.DotNet.Util;

namespace ZalveLia.MLConverter.Vsx {
    /// <summary>
    /// Class holding the wrapped application setting of the current application.
    /// This is a singleton because the settings are the same for the entire application.
    /// </summary>
    public class Settings : BaseConfigSettings {
        #region Constructors, destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Settings"/> class.
        /// </summary>
        public Settings() {
            // Logs every effective value when the object is created, defaults included, so the log
            // shows the settings a conversion used.
            Log.GetLogger().Debug("App.config: \n\nConvertDataFilesToSimpleDataTypeVariables=" + ConvertDataFilesToSimpleDataTypeVariables + "\nCleanUpTemporyFilesAfterConversion=" + CleanUpTemporyFilesAfterConversion + "\nExitAfterCmdLineConversion=" + ExitAfterCmdLineConversion + "\nShowNumberOfExpectedTokens=" + ShowNumberOfExpectedTokens + "\nConversionReportMessagesUsage=" + ConversionReportMessagesUsage + "\nDefaultCatalogId=" + DefaultCatalogId + "\nContinueConversionOnIncompatibleCcwVersion=" + ContinueConversionOnIncompatibleCcwVersion + "\nImportAllUdfbIntoConvertedProject=" + ImportAllUdfbIntoConvertedProject);
        }
        #endregion // Constructors, destructors

        #region Properties

        /// <summary>
        /// Converts Data Files to Simple Data Type Variables in MicroLogix to Micro800 Conversion.
        /// </summary>
        public bool ConvertDataFilesToSimpleDataTypeVariables {
            get {
                // Each getter reads the configured value on every access, with the default given
                // here used when none is set.
                return GetBoolValue("ConvertDataFilesToSimpleDataTypeVariables", false);
            }
        }

        /// <summary>
        /// Clean Up Temporary Files after Conversion in MicroLogix to Micro800 Conversion.
        /// </summary>
        public bool CleanUpTemporyFilesAfterConversion {
            get {
                return GetBoolValue("CleanUpTemporyFilesAfterConversion", true);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the application should exit after a conversion launched by commandline or not.
        /// </summary>
        public bool ExitAfterCmdLineConversion {
            get {
                // Off by default, so a command-line conversion leaves the workbench open unless
                // configured otherwise.
                return GetBoolValue("ExitAfterCmdLineConversion", false);
            }
        }

        /// <summary>
        /// Gets the maximum number of number of expected tokens to display during a conversion error.
        /// </summary>
        public int ShowNumberOfExpectedTokens {
            get {
                // The upper limit on expected tokens listed in one conversion error message.
                return GetIntValue("ShowNumberOfExpectedTokens", 5);
            }
        }

        /// <summary>
        /// Gets the default catalog ID.
        /// </summary>
        public string DefaultCatalogId {
            get {
                // Used as the target controller when none is chosen.
                return GetStringValue("DefaultCatalogId", "2080-LC50-48QBB");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the conversion should continue if the CCW version is not the main
        /// supported version.
        /// </summary>
        public bool ContinueConversionOnIncompatibleCcwVersion {
            get {
                // Off by default, so an older workbench major version stops the conversion after
                // the warning.
                return GetBoolValue("ContinueConversionOnIncompatibleCcwVersion", false);
            }
        }

        /// <summary>
        /// Gets a value indicating if all User-Defined Function Block should be imported into a converted project or not.
        /// </summary>
        public bool ImportAllUdfbIntoConvertedProject {
            get {
                return GetBoolValue("ImportAllUdfbIntoConvertedProject", false);
            }
        }

        /// <summary>
        /// Gets a value indicating if Conversion Report messages usage should be displayed in the conversion report or not.
        /// </summary>
        public bool ConversionReportMessagesUsage {
            get {
                return GetBoolValue("ConversionReportMessagesUsage", false);
            }
        }
        #endregion // Properties
    }
}
