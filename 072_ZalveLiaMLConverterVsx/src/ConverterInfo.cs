/*
 * Holds the converter tool window's settings as a bindable object and validates them through
 * IDataErrorInfo. Setting the source project name, the documentation name or the same-name switch
 * recomputes the four comment-file paths and then raises a change of IsValid. Binding calls the
 * indexer with a property name. HasError then checks the source and documentation names, and, when
 * a separate documentation name is used, all four comment files, and writes the combined message
 * to Error. HasWarnings records each file's validity in commentFileInfos, which
 * AcknowledgeWarnings later reads to clear the failing paths. The constructor fills in defaults,
 * the filtered controller catalog with a preferred selection, and the list of offered encodings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using ZalveLia.Workbench.Wpf.Utility;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using System.ComponentModel;
using ZalveLia.Workbench.Wpf;
using System.Security.AccessControl;
using System.Xml.Serialization;
using System.Windows;
using ZalveLia.MLConverter.Globalization;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using System.Windows.Controls;

namespace ZalveLia.MLConverter.Vsx
{
    public class ConverterInfo : ObservableObject, IDataErrorInfo
    {
        #region Member variables
        /// <summary>
        /// Controller type keys that GetDefaultControllerCatalogID maps to fixed catalog ids; any
        /// other string falls back to the settings value.
        /// </summary>
        private const string Controller1761 = "START Bul.1761";
        private const string Controller1762 = "START Bul.1762";
        private const string Controller1763 = "START Bul.1763";
        private const string Controller1764 = "START Bul.1764";
        private const string Controller1766 = "START Bul.1766";

        private bool concatenateDescriptionToCommentCheckBox = true;
        private bool documentationUseSameSourceProjectFileName = true;
        private bool helpAvailable = true;
        private string easSourceProjectAddressDescriptionsFilePath;
        private IDeviceCatalogItem catalogItem;
        private string documentationProjectFileName;
        private Encoding encoding;
        private string eicSourceProjectInstructionCommentsFilePath;
        private string lastError;
        private string erpSourceProjectRungDescriptionFilePath;
        private string esgSourceProjectSymbolGroupsFilePath;
        /// <summary>
        /// Formatted once per instance from the resource pattern and the assembly file version;
        /// Title returns it unchanged.
        /// </summary>
        private readonly string _title = string.Format(UIResources.ToolWindowTitle, AssemblyInformation.FileVersion);
        private string sourceProjectFileName;
        private string slcSourceProjectFilePath;

        /// <summary>
        /// One entry per comment-file type. PropertyName must equal the name of the matching path
        /// property, because HasWarnings compares it with the column name passed to the indexer.
        /// IsValid is written by HasWarnings and read by AcknowledgeWarnings.
        /// </summary>
        readonly Dictionary<CommentFileType, CommentFileInfo> commentFileInfos = new Dictionary<CommentFileType, CommentFileInfo>
            {
                { CommentFileType.Eas, new CommentFileInfo(CommentFileType.Eas, "EasSourceProjectAddressDescriptionsFilePath") },
                { CommentFileType.Eic, new CommentFileInfo(CommentFileType.Eic, "EicSourceProjectInstructionCommentsFilePath") },
                { CommentFileType.Erp, new CommentFileInfo(CommentFileType.Erp, "ErpSourceProjectRungDescriptionFilePath") },
                { CommentFileType.Esg, new CommentFileInfo(CommentFileType.Esg, "EsgSourceProjectSymbolGroupsFilePath") }
            };
        #endregion

        #region Construction
        public ConverterInfo()
        {
            Initialize();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// HasError with no name runs every check and returns true only when all pass, so this is
        /// true for valid input. As a side effect it overwrites Error and may update the per-file
        /// flags.
        /// </summary>
        public bool IsValid
        {
            get { return HasError(); }
        }

        /// <summary>
        /// Validates all four comment-file paths with the current encoding; result holds the joined
        /// messages, or null when none fail.
        /// </summary>
        public bool HasWarnings(out string result)
        {
            return HasWarnings(null, out result);
        }

        /// <summary>
        /// Sets to null each comment-file path whose flag was cleared by the last HasWarnings run,
        /// which raises that path's change notification. The flags stay false until the next
        /// validation.
        /// </summary>
        public void AcknowledgeWarnings()
        {
            foreach (var item in this.commentFileInfos)
            {
                var file = item.Value;
                if (!file.IsValid)
                {
                    switch (file.CommentFileType)
                    {
                        case CommentFileType.Eas:
                            this.EasSourceProjectAddressDescriptionsFilePath = null;
                            break;
                        case CommentFileType.Eic:
                            this.EicSourceProjectInstructionCommentsFilePath = null;
                            break;
                        case CommentFileType.Erp:
                            this.ErpSourceProjectRungDescriptionFilePath = null;
                            break;
                        case CommentFileType.Esg:
                            this.EsgSourceProjectSymbolGroupsFilePath = null;
                            break;
                        default:
                            // Reached only for a type outside the four handled cases.
                            throw new InvalidEnumArgumentException(file.CommentFileType.ToString(), (int)file.CommentFileType, typeof(CommentFileType));
                    }
                }
            }
        }

        /// <summary>
        /// A null propertName validates all four files. A name equal to one entry's PropertyName
        /// validates only that file, and any other name validates none and returns false.
        /// </summary>
        private bool HasWarnings(string propertName, out string result)
        {
            result = null;
            var validationResults = new Dictionary<CommentFileType, string>();
            if (propertName == null || propertName == this.commentFileInfos[CommentFileType.Eas].PropertyName)
            {
                validationResults.Add(CommentFileType.Eas, MlConverterParameter.ValidateEasSourceProjectAddressDescriptionsFilePath(this.EasSourceProjectAddressDescriptionsFilePath, this.Encoding));
            }
            if (propertName == null || propertName == this.commentFileInfos[CommentFileType.Eic].PropertyName)
            {
                validationResults.Add(CommentFileType.Eic, MlConverterParameter.ValidateEicSourceProjectInstructionCommentsFilePath(this.EicSourceProjectInstructionCommentsFilePath, this.Encoding));
            }
            if (propertName == null || propertName == this.commentFileInfos[CommentFileType.Erp].PropertyName)
            {
                validationResults.Add(CommentFileType.Erp, MlConverterParameter.ValidateErpSourceProjectRungDescriptionFilePath(this.ErpSourceProjectRungDescriptionFilePath, this.Encoding));
            }
            if (propertName == null || propertName == this.commentFileInfos[CommentFileType.Esg].PropertyName)
            {
                validationResults.Add(CommentFileType.Esg, MlConverterParameter.ValidateEsgSourceProjectRungDescriptionFilePath(this.EsgSourceProjectSymbolGroupsFilePath, this.Encoding));
            }

            // Each validated file's flag is set to whether its validator returned null; files not
            // validated in this call keep their old flag. Messages are joined with a blank line,
            // e.g. failures "A" and "B" give "A\n\nB" and a true return.
            foreach (var kvp in validationResults)
            {
                var validationResult = kvp.Value;
                this.commentFileInfos[kvp.Key].IsValid = validationResult == null;

                if (validationResult != null)
                {
                    if (result != null)
                    {
                        result += "\n\n";
                    }
                    result += validationResult;
                }
            }

            return result != null;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// The name of the SLC source file.<br />
        /// Is a full path, including the path and the filename.
        /// </summary>
        public string SourceProjectFileName
        {
            get
            {
                return this.sourceProjectFileName;
            }
            set
            {
                if (this.sourceProjectFileName != value)
                {
                    this.sourceProjectFileName = value;
                    // Keeps a copy without leading and trailing spaces and double quotes, e.g.
                    // "C:\p\x.y" in quotes with a trailing space becomes C:\p\x.y. A null value
                    // makes the Trim call throw.
                    slcSourceProjectFilePath = value.Trim(new char[] { ' ', '\"' });
                    // The name is announced first, then the comment-file paths are recomputed from
                    // the trimmed path. Only then is IsValid re-announced, so its getter validates
                    // against the new paths.
                    NotifyPropertyChanged(() => this.SourceProjectFileName);
                    ChangeDocumentationFiles();
                    NotifyPropertyChanged(() => this.IsValid);
                }
            }
        }

        /// <summary>
        /// The tool window title.
        /// </summary>
        public string Title
        {
            get
            {
                bool demoVersion = false;
                var title = this._title;
                if (demoVersion)
                {
                    title += UIResources.ForEvaluationPurposeOnly;
                }
                return title;
            }
        }
        /// <summary>
        /// The SLC source filepath cleared from extra quotation characters.
        /// </summary>
        public string SlcSourceProjectFilePath
        {
            get { return slcSourceProjectFilePath; }
        }

        /// <summary>
        /// If true create a SLC conversion file with the same name as the SLC project file.
        /// </summary>
        public bool DocumentationUseSameSourceProjectFileName
        {
            get
            {
                return documentationUseSameSourceProjectFileName;
            }
            set
            {
                if (documentationUseSameSourceProjectFileName != value)
                {
                    documentationUseSameSourceProjectFileName = value;
                    NotifyPropertyChanged(() => this.DocumentationUseSameSourceProjectFileName);
                    // Switching the flag changes which base name ChangeDocumentationFiles uses, so
                    // all four comment-file paths are replaced.
                    ChangeDocumentationFiles();
                    NotifyPropertyChanged(() => this.IsValid);
                }
            }
        }
        /// <summary>
        /// The file name of the documentation project file.<br />
        /// Is a full path, including the path and the filename.
        /// If not specified, it will be the same name as the SLC source project file will 
        /// </summary>
        public string DocumentationProjectFileName
        {
            get
            {
                return this.documentationProjectFileName;
            }
            set
            {
                if (documentationProjectFileName != value)
                {
                    documentationProjectFileName = value;
                    // Recomputed paths follow this name only when
                    // DocumentationUseSameSourceProjectFileName is false.
                    NotifyPropertyChanged(() => this.DocumentationProjectFileName);
                    ChangeDocumentationFiles();
                    NotifyPropertyChanged(() => this.IsValid);
                }
            }
        }

        public string EasSourceProjectAddressDescriptionsFilePath
        {
            get
            {
                return easSourceProjectAddressDescriptionsFilePath;
            }
            set
            {
                if (easSourceProjectAddressDescriptionsFilePath != value)
                {
                    easSourceProjectAddressDescriptionsFilePath = value;
                    // The comment-file setters only notify; they do not re-run validation or raise
                    // IsValid.
                    NotifyPropertyChanged(() => this.EasSourceProjectAddressDescriptionsFilePath);
                }
            }
        }

        public string EicSourceProjectInstructionCommentsFilePath
        {
            get
            {
                return eicSourceProjectInstructionCommentsFilePath;
            }
            set
            {
                if (eicSourceProjectInstructionCommentsFilePath != value)
                {
                    eicSourceProjectInstructionCommentsFilePath = value;
                    NotifyPropertyChanged(() => this.EicSourceProjectInstructionCommentsFilePath);
                }
            }
        }

        public string ErpSourceProjectRungDescriptionFilePath
        {
            get
            {
                return erpSourceProjectRungDescriptionFilePath;
            }
            set
            {
                if (erpSourceProjectRungDescriptionFilePath != value)
                {
                    erpSourceProjectRungDescriptionFilePath = value;
                    NotifyPropertyChanged(() => this.ErpSourceProjectRungDescriptionFilePath);
                }
            }
        }

        public string EsgSourceProjectSymbolGroupsFilePath
        {
            get
            {
                return esgSourceProjectSymbolGroupsFilePath;
            }
            set
            {
                if (esgSourceProjectSymbolGroupsFilePath != value)
                {
                    esgSourceProjectSymbolGroupsFilePath = value;
                    NotifyPropertyChanged(() => this.EsgSourceProjectSymbolGroupsFilePath);
                }
            }
        }

        /// <summary>
        /// The Catalog item from the deviceCatalog service and DeviceCatalogRevisionManager
        /// </summary>
        public IEnumerable<IDeviceCatalogItem> CatalogItems { get; private set; }

        /// <summary>
        /// Selects the catalog item from the deviceCatalog service and DeviceCatalogRevisionManager
        /// </summary>
        public IDeviceCatalogItem CatalogItem
        {
            get
            {
                return this.catalogItem;
            }
            set
            {
                if (this.catalogItem != value)
                {
                    this.catalogItem = value;
                    NotifyPropertyChanged(() => this.CatalogItem);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether description concatenated to comment.
        /// </summary>
        /// <value><c>true</c> if description concatenated to comment; otherwise, <c>false</c>.</value>
        public bool ConcatenateDescriptionToComment
        {
            get
            {
                return concatenateDescriptionToCommentCheckBox;
            }
            set
            {
                if (concatenateDescriptionToCommentCheckBox != value)
                {
                    concatenateDescriptionToCommentCheckBox = value;
                    NotifyPropertyChanged(() => this.ConcatenateDescriptionToComment);
                }
            }
        }

        /// <summary>
        /// A collection of supported encodings.
        /// </summary>
        public IEnumerable<Encoding> Encodings { get; private set; }

        /// <summary>
        /// Gets or sets the encoding for the output file.
        /// </summary>
        /// <value>The encoding.</value>
        public Encoding Encoding
        {
            get
            {
                return this.encoding;
            }
            set
            {
                // object.Equals accepts a null current or new value and otherwise uses the
                // encoding's own Equals.
                if (!object.Equals(encoding, value))
                {
                    encoding = value;
                    NotifyPropertyChanged(() => this.Encoding);
                }
            }
        }

        /// <summary>
        /// Gets the help button visibility.
        /// </summary>
        /// <value>The help button visibility.</value>
        public Visibility HelpAvailable
        {
            get
            {
                Visibility showHelpButton = Visibility.Visible;
                if (!this.helpAvailable)
                {
                    showHelpButton = Visibility.Hidden;
                }
                return showHelpButton;
            }
            set
            {
                // Visible maps to true and any other value to false. The getter returns Hidden for
                // false, so a Collapsed value reads back as Hidden. This notifies on every set,
                // even when the value is unchanged.
                helpAvailable = (value == Visibility.Visible);
                NotifyPropertyChanged(() => this.HelpAvailable);
            }
        }

        public string Error
        {
            get
            {
                return lastError;
            }
            // Only HasError writes this. A change raises both the Error and the IsValid
            // notification.
            private set
            {
                if (this.lastError != value)
                {
                    this.lastError = value;
                    NotifyPropertyChanged(() => this.Error);
                    NotifyPropertyChanged(() => this.IsValid);
                }
            }
        }


        /// <summary>
        /// Gets an error message indicating what is wrong with this object.
        /// </summary>
        /// <param name="columnName">Name of the property to be validated</param>
        /// <returns>Returns null if property is valid</returns>
        public string this[string columnName]
        {
            // Called by binding with a property name. Besides returning the message, it overwrites
            // Error with the result of this one property's check and announces IsValid, whose
            // getter then re-runs all checks.
            get
            {
                string error;
                this.HasError(columnName, out error);
                NotifyPropertyChanged(() => this.IsValid);
                return error;
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Runs the checks for the named property, or all checks when the name is null, and
        /// discards the message.
        /// </summary>
        private bool HasError(string name = null)
        {
            string error;
            return this.HasError(name, out error);
        }

        /// <summary>
        /// Returns true when every applicable check passes. Any name other than the two handled
        /// ones skips both branches, returns true and clears Error.
        /// </summary>
        private bool HasError(string name, out string result)
        {
            bool valid = true;
            result = null;

            // The documentation name is checked only when a separate name is used. An empty name
            // or the resource default fails with no message. Otherwise all four comment files are
            // validated.
            if ((name == "DocumentationProjectFileName") || (name == null))
            {
                if (!this.DocumentationUseSameSourceProjectFileName)
                {
                    if ((!string.IsNullOrEmpty(this.DocumentationProjectFileName)) && (this.DocumentationProjectFileName != UIResources.DefaultDocFilename))
                    {
                        valid = !HasWarnings(out result);
                    }
                    else
                    {
                        valid = false;
                    }
                }
            }

            if ((name == "SourceProjectFileName") || (name == null))
            {
                // An empty source name or the resource default fails with no message; otherwise
                // the trimmed path is validated.
                if ((!string.IsNullOrEmpty(this.SourceProjectFileName)) && (this.SourceProjectFileName != UIResources.DefaultSLCFilename))
                {
                    string sourceResult = MlConverterParameter.ValidateSlcSourceProjectFilePath(this.SlcSourceProjectFilePath);
                    valid = (sourceResult == null) && valid;
                    // A source-path message takes precedence; the comment-file message survives
                    // only when the source path passes.
                    result = sourceResult ?? result;
                }
                else
                {
                    valid = false;
                }
            }

            if (result != null)
            {
                valid = false;
            }

            // Error is overwritten on every call, also with null, so it reflects only the latest
            // check.
            this.Error = result;
            return valid;
        }

        /// <summary>
        /// Change the documentation file names.
        /// </summary>
        private void ChangeDocumentationFiles()
        {
            // The base path is the trimmed source path when the same-name switch is on, and
            // otherwise the documentation name as entered.
            string baseFilePath;
            if (DocumentationUseSameSourceProjectFileName)
            {
                baseFilePath = slcSourceProjectFilePath; //cleared from extra quotation characters.
            }
            else
            {
                baseFilePath = documentationProjectFileName;
            }

            // extension ends up holding the directory plus the file name without its extension.
            // E.g. C:\p\plant.x gives C:\p\plant and the paths C:\p\plant.EAS, .EIC, .ERP and
            // .ESG. A base with no directory keeps only the bare name.
            string extension = String.Empty;
            if (!string.IsNullOrEmpty(baseFilePath))
            {
                try
                {
                    extension = Path.GetFileNameWithoutExtension(baseFilePath);
                    string dirPath = Path.GetDirectoryName(baseFilePath);
                    if ((!string.IsNullOrEmpty(dirPath)))
                    {
                        extension = Path.Combine(dirPath, extension);
                    }
                }
                catch (Exception e)
                {
                    // Invalid path characters or an over-long path leave extension empty; any
                    // other exception propagates.
                    if ((e is ArgumentException) || (e is PathTooLongException))
                    {
                        extension = String.Empty;
                    }
                    else
                    {
                        throw;
                    }
                }
            }

            // With an empty extension, the EIC, ERP and ESG paths become empty, while the EAS path
            // becomes just the suffix. Each assignment goes through its property setter and raises
            // that property's notification.
            EasSourceProjectAddressDescriptionsFilePath = extension + ".EAS";
            EicSourceProjectInstructionCommentsFilePath = ((extension == String.Empty) ? String.Empty : extension + ".EIC");
            ErpSourceProjectRungDescriptionFilePath = ((extension == String.Empty) ? String.Empty : extension + ".ERP");
            EsgSourceProjectSymbolGroupsFilePath = ((extension == String.Empty) ? String.Empty : extension + ".ESG");
        }

        /// <summary>
        /// Initialize this instance with default values from
        /// AssemblyInformation, Acfsettings, UIResources,
        /// </summary>
        private void Initialize()
        {
            // Fields are assigned directly rather than through their setters, so no notifications
            // or path recomputation happen here.
            lastError = String.Empty;
            sourceProjectFileName = String.Empty;
            slcSourceProjectFilePath = String.Empty;
            documentationUseSameSourceProjectFileName = true;
            documentationProjectFileName = String.Empty;
            concatenateDescriptionToCommentCheckBox = true;
            // The help button is hidden when the help page file cannot be found.
            helpAvailable = Help.IsHelpAvailable();

            //get all the catalog items
            var filteredCatalogItems = from controllerData in FilterCatalogItems(DeviceCatalog.GetCatalogItems()).ToList()
                                       select new DeviceCatalogItem(controllerData);
            // ToList fixes the wrapped items, so the CatalogItem picked on the next line is the
            // same instance that later enumerations return. The CatalogItem setter raises its
            // notification.
            CatalogItems = filteredCatalogItems.Cast<IDeviceCatalogItem>().ToList();
            CatalogItem = DefaultCatalogItem(CatalogItems);

            // Get the available encodings
            Encoding = new DisplayCustomizedEncoding(Encoding.Default, UIResources.EncodingDefault, string.Empty);
            // The first entry is the same object as Encoding, so the initial selection is found in
            // Encodings; the others wrap fixed encodings by code page.
            var list = new List<Encoding>
            {
                Encoding,
                new DisplayCustomizedEncoding(Encoding.GetEncoding(1252)),
                new DisplayCustomizedEncoding(Encoding.UTF7),
                new DisplayCustomizedEncoding(Encoding.UTF8),
                new DisplayCustomizedEncoding(Encoding.Unicode),
                new DisplayCustomizedEncoding(Encoding.BigEndianUnicode),
                new DisplayCustomizedEncoding(Encoding.GetEncoding(1256)),
                new DisplayCustomizedEncoding(Encoding.GetEncoding(1257)),
                new DisplayCustomizedEncoding(Encoding.GetEncoding(936)),
                new DisplayCustomizedEncoding(Encoding.GetEncoding(950)),
                new DisplayCustomizedEncoding(Encoding.GetEncoding(1251)),
                new DisplayCustomizedEncoding(Encoding.GetEncoding(1253)),
                new DisplayCustomizedEncoding(Encoding.GetEncoding(1255)),
                new DisplayCustomizedEncoding(Encoding.GetEncoding(932)),
                new DisplayCustomizedEncoding(Encoding.GetEncoding(949)),
                new DisplayCustomizedEncoding(Encoding.GetEncoding(874)),
                new DisplayCustomizedEncoding(Encoding.GetEncoding(1254)),
                new DisplayCustomizedEncoding(Encoding.GetEncoding(1258))
            };
            Encodings = list;
        }

        /// <summary>
        /// Filters all the valid CatalogItems for the MicroLogixToMicro800Converter.
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        private static IEnumerable<IMicro800Data> FilterCatalogItems(IEnumerable<IMicro800Data> items)
        {//any additional business rules can be done via linq by adding the next 'where' clause

            // Keeps only controllers whose firmware major revision is 8 or higher, e.g. 10.x
            // passes and 7.x is dropped.
            return from deviceCatalogItem in items
                   where deviceCatalogItem.FirmwareOSRevision.Major >= 8
                   select deviceCatalogItem;
        }


        /// <summary>
        /// Defaults the item of the catalogItems
        /// </summary>
        /// <param name="items">The items.</param>
        /// <returns></returns>
        private static IDeviceCatalogItem DefaultCatalogItem(IEnumerable<IDeviceCatalogItem> items)
        {
            // Uses the same selection rule as the public overload, with the Controller1764 key
            // fixed.
            const string defaultControllerType = Controller1764;

            string defaultCatalogId = GetDefaultControllerCatalogID(defaultControllerType);

            var deviceCatalogItems = items.ToList();
            if (!deviceCatalogItems.Any())
            {
                return null;
            }
            // Priority: first an item whose Name equals the controller's catalog id ignoring case,
            // then the first item passing IsMicro850, then the first item. An empty list gives
            // null.
            var preferedControllers = deviceCatalogItems.FirstOrDefault(i => i.ControllerData.IsMicro850());
            var firstController = preferedControllers ?? deviceCatalogItems.FirstOrDefault();
            var textboxSettingsController = deviceCatalogItems.FirstOrDefault(deviceCatalogItem => string.Compare(deviceCatalogItem.Name, defaultCatalogId, StringComparison.InvariantCultureIgnoreCase) == 0);
            return textboxSettingsController ?? firstController;
        }

        /// <summary>
        /// Same choice as the static overload, but for a caller-given controller type over
        /// CatalogItems. Returns null when that list is null or empty, and returns the item without
        /// changing CatalogItem.
        /// </summary>
        public IDeviceCatalogItem DefaultCatalogItem(string controllerType)
        {
            if (CatalogItems == null)
            {
                return null;
            }
            var deviceCatalogItems = CatalogItems.ToList();
            if (!deviceCatalogItems.Any())
            {
                return null;
            }

            string defaultCatalogId = GetDefaultControllerCatalogID(controllerType);

            var preferedControllers = deviceCatalogItems.FirstOrDefault(i => i.ControllerData.IsMicro850());
            var firstController = preferedControllers ?? deviceCatalogItems.FirstOrDefault();
            var textboxSettingsController = deviceCatalogItems.FirstOrDefault(deviceCatalogItem => string.Compare(deviceCatalogItem.Name, defaultCatalogId, StringComparison.InvariantCultureIgnoreCase) == 0);
            return textboxSettingsController ?? firstController;
        }

        private static string GetDefaultControllerCatalogID(string controllerType)
        {
            // Starts from the settings default. The five known keys override it with fixed ids,
            // and any other controller type, null included, keeps the settings value. E.g.
            // Controller1763 gives 2080-LC50-24QBB.
            var result = Singleton<Settings>.Instance.DefaultCatalogId;
            switch (controllerType)
            {
                case Controller1761:
                    result = "2080-LC50-48QBB";
                    break;
                case Controller1762:
                    result = "2080-LC50-48QBB";
                    break;
                case Controller1763:
                    result = "2080-LC50-24QBB";
                    break;
                case Controller1764:
                    result = "2080-LC70-24QBB";
                    break;
                case Controller1766:
                    result = "2080-LC70-24QBB";
                    break;
            }
            return result;
        }
        #endregion
    }
}
