/*
 * Reads and writes a whole project or library as a "Project" XML element. Scalar settings are held
 * as attributes, and each kind of content sits in a child section that is created on first access.
 * Export copies the library's settings, then asks each section to export itself in a fixed order,
 * plus the annexed files for full exports. Import first applies the password rules for the project
 * type. ImportData then validates the configuration files and fills the sections, and
 * configurations are imported only when the recursive option is still set after validation.
 * Cleaning of data types and targets and reloading of annexed data follow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DataImport.IXml;
using ZalveLia.ObviFen.DataImport.Xml.Target;
using static ZalveLia.ObviFen.ProjectStructure;
using ZalveLia.ObviFen.Legacy;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XProject : XmlBase
    {
        /// <summary>
        /// The numeric values match the library's own library type, which Export casts straight
        /// into this enum.
        /// </summary>
        public enum ProjectType
        {
            Project = 0,
            Library = 1
        }

        #region private fields
        /// <summary>
        /// Each section field stays null until its property first calls InitElement.
        /// </summary>
        private XFileHeader _fileHeader;
        private XDataTypes _dataTypes;
        private XDefineWords _defineWords;
        private XConfigurations<XConfigRef> _configurations;
        private XLibraries _libraries;
        private XNetworkInstances _networkInstances;
        private XTargets _targets;
        private XNetworks _networks;
        #endregion

        #region public properties
        public string Name
        {
            get { return this.ReadAttribute<string>(() => this.Name); }
            set { this.WriteAttribute(() => this.Name, value); }
        }

        public Guid ElementGuid
        {
            // A missing attribute reads as Guid.Empty.
            get { return this.ReadAttribute<Guid>(() => this.ElementGuid, Guid.Empty); }
            set { this.WriteAttribute(() => this.ElementGuid, value); }
        }
        
        public override string ElementName
        {
            get { return "Project"; }
        }

        public string Comment
        {
            get { return this.ReadAttribute<string>(() => this.Comment); }
            set { this.WriteAttribute(() => this.Comment, value); }
        }
        public string SingleTextLine
        {
            get { return this.ReadAttribute<string>(() => this.SingleTextLine); }
            set { this.WriteAttribute(() => this.SingleTextLine, value); }
        }
        public string FileVersion
        {
            get { return this.ReadAttribute<string>(() => this.FileVersion); }
            set { this.WriteAttribute(() => this.FileVersion, value); }
        }
        /// <summary>
        /// Any parse failure, including a missing attribute, is caught on purpose so that reading
        /// the version never throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031")]
        public Version XmlVersion
        {
            get
            {
                try
                {
                    // Export writes "200.00.002", which parses as Version 200.0.2, since leading
                    // zeros in a component are accepted.
                    return new Version(this.FileVersion);
                }
                catch (Exception)
                {
                    // A missing or malformed FileVersion falls back to the 200.0 version constant.
                    return FileVersions.FILE_VERSION_200_0;
                }
            }
        }
        public string DbVersion
        {
            get { return this.ReadAttribute<string>(() => this.DbVersion); }
            set { this.WriteAttribute(() => this.DbVersion, value); }
        }
        public bool LegacyBinding
        {
            // Like the other bool and int attributes, this is read with no explicit default.
            get { return this.ReadAttribute<bool>(() => this.LegacyBinding); }
            set { this.WriteAttribute(() => this.LegacyBinding, value); }
        }
        public string Password
        {
            get { return this.ReadAttribute<string>(() => this.Password); }
            set { this.WriteAttribute(() => this.Password, value); }
        }
        public bool ReadOnly
        {
            get { return this.ReadAttribute<bool>(() => this.ReadOnly); }
            set { this.WriteAttribute(() => this.ReadOnly, value); }
        }


        public XFileHeader FileHeader
        {
            get { return InitElement(ref this._fileHeader); }
        }
        
        public virtual XLibraries Libraries
        {
            get { return InitElement(ref this._libraries); }
        }

        public virtual XDefineWords DefineWords
        {
            get { return InitElement(ref this._defineWords); }
        }
        public virtual XDataTypes DataTypes
        {
            get { return InitElement(ref this._dataTypes); }
        }
        public XNetworks Networks
        {
            get { return InitElement(ref this._networks); }
        }
        public XNetworkInstances NetworkInstances
        {
            get { return InitElement(ref this._networkInstances); }
        }
        public XTargets Targets
        {
            get { return InitElement(ref this._targets); }
        }

        public virtual IXConfigurations Configurations
        {
            get { return InitElement(ref this._configurations); }
        }

        public virtual ProjectType LibraryType
        {
            // A missing attribute is read as a project, not a library.
            get { return this.ReadAttribute<ProjectType>(() => this.LibraryType, ProjectType.Project); }
            set { this.WriteAttribute(() => this.LibraryType, value); }
        }
        #endregion
        

        #region public methods
        public void Export(Isa5Library library, ExportOptions options)
        {
            this.Name = library.Name;
            // Export always stamps this fixed file version, whatever the XML version the import
            // came from.
            this.FileVersion = "200.00.002";
            var projectRow = library.GetProjectRow();
            // The comment is written from the library's documentation only when the project row
            // has a SingleTextLine; otherwise it is written empty.
            if(projectRow.IsSingleTextLineNull())
            {
                this.Comment = string.Empty;
            }
            else
            {
                this.Comment = library.Documentation;
            }
            SingleTextLine = projectRow.IsSingleTextLineNull() ? null : projectRow.SingleTextLine;
            this.DbVersion = library.DBVersion;
            this.LibraryType = (ProjectType)library.LibraryType;
            // Null database flags are written as false, so the XML always carries a value for
            // LegacyBinding and ReadOnly.
            if (projectRow.IsLegacyBindingsNull())
            {
                LegacyBinding = false;
            }
            else
            {
                LegacyBinding = projectRow.LegacyBindings;
            }
            this.Password = library.Password;
            if (projectRow.IsReadOnlyNull())
            {
                ReadOnly = false;
            }
            else
            {
                ReadOnly = projectRow.ReadOnly;
            }
            this.FileHeader.Export(library, options);
            // The referenced libraries section is left out of partial exports.
            if (!options.IsPartialProject)
            {
                Libraries.Export(library, options);
            }
            
            this.DefineWords.Export(library, options);
            this.DataTypes.Export(library, options);
            Networks.Export(library, options);
            NetworkInstances.Export(library, options);
            Targets.Export(library, options);
            // Configurations go last among the sections. In a partial export, only the
            // configurations in the used-element set are written.
            this.Configurations.Export(library, options);
            // Annexed data is exported only for full exports that ask for it.
            if (options.IsIncludingAnnex && !options.IsPartialProject) 
                ExportDependentFiles(library, options);
        }

        private void ExportDependentFiles(Isa5Library library, ExportOptions options)
        {
            // The annexed data is written under the export directory, using the library name.
            this.ExportAnnexedData(library, options.FileDirectory, library.Name, options);
        }

        public virtual void Import(Isa5Library library, ImportOptions options)
        {
            switch (LibraryType)
            {
                // For a library, password checks are suspended for the whole import and restored
                // at the end. The library is then also locked.
                case ProjectType.Library:
                    library.IsPasswordSuspended = true;
                    break;
                case ProjectType.Project:
                    string prevPassword = library.Password;
                    // When the XML carries a password that differs from the library's current one,
                    // the library gets the decrypted value. It is then locked and the password is
                    // validated right away.
                    if (Password != null)
                    {
                        if (library.Password != Password)
                        {
                            library.Password = Isa5PasswordEncryption.DecryptPassword(Password.ToCharArray());
                            library.IsLocked = true;
                            library.ValidatePassword();
                        }
                    }
                    else
                    {
                        // A project with no password attribute clears the library's password.
                        library.Password = Password;
                    }
                    break;
                default:
                    break;
            }
            // ImportData runs before the recursive check because Validate inside it may clear or
            // set options.Recursive.
            this.ImportData(library, options);
            if (options.Recursive)
            {
                this.Configurations.Import(library, options);
            }
            // Data types are cleaned only after configurations have been imported.
            this.DataTypes.Clean(library);
            ImportAnnexedAndReload(library, options);
            // Targets are cleaned after annexed data has been imported and reloaded.
            Targets.Clean(library, options);
            if (LibraryType == ProjectType.Library)
            {
                library.IsLocked = true;
                library.IsPasswordSuspended = false;
            }
        }
        protected void ImportAnnexedAndReload(Isa5Library library, ImportOptions options)
        {
            // Annexed data is read using the import file name, whereas export uses the directory.
            ImportAnnexedData(library, options.FileName, library.Name);
        }
        protected void ImportData(Isa5Library library, ImportOptions options)
        {
            // A false result from Validate skips all project data. The caller's later steps still
            // run.
            if (!this.Validate(library, options))
            {
                return;
            }
            ProjectRow projectRow = library.GetProjectRow();
            // The project row's status stores the numeric project type: 0 for a project, 1 for a
            // library.
            projectRow.Status = (int) LibraryType;
            VsOutput.PrintToOutputWindow(library.FullName + ": " + Globalization.ImportExport.XMLImportPrjData, false, Globalization.ImportExport.OutputImportExport);
            // A missing SingleTextLine is stored as an empty string, not null.
            projectRow.SingleTextLine = (SingleTextLine ?? string.Empty);
            library.Documentation = Comment;
            // Sections are imported in this sequence: libraries, define words, data types, then
            // networks and targets.
            this.Libraries.Import(library, options);
            // The third argument is passed as false for the project-level define words.
            this.DefineWords.Import(library, options,false);
            this.DataTypes.Import(library, options);
            this.ImportNetworks(library, options);
            this.ImportTargets(library, options);
        }

        protected virtual void ImportNetworks(Isa5Library library, ImportOptions options)
        {
            VsOutput.PrintToOutputWindow(library.FullName + ": " + Globalization.ImportExport.XMLImportNetworks, false, Globalization.ImportExport.OutputImportExport);
            Networks.Import(library, options);
            // Network instances are imported after the networks themselves.
            NetworkInstances.Import(library, options);
        }

        /// <summary>
        /// A null targetName is passed through unchanged to the targets section.
        /// </summary>
        protected internal virtual void ImportTargets(Isa5Library library, ImportOptions options, string targetName = null)
        {
            VsOutput.PrintToOutputWindow(library.FullName + ": " + Globalization.ImportExport.XMLImportTargets, true, Globalization.ImportExport.OutputImportExport);
            Targets.Import(library, options, targetName);
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Builds the same folder-per-configuration path as the configurations section. Here,
        /// though, the extension is supplied by the caller.
        /// </summary>
        protected virtual string GetConfigFileName(IXConfigRef config, string rootDirectory, string defaulExtension)
        {
            var folder = Path.Combine(rootDirectory, config.Name);
            return Path.Combine(folder, config.Name + defaulExtension);
        }
        protected virtual bool Validate(Isa5Library library, ImportOptions options)
        {
            if (options.Recursive)
            {

                // In recursive mode each referenced configuration file must exist, including those
                // of excluded references. Only existence is checked, not file size.
                List<string> missingFiles = new List<string>();
                foreach (var xConfigRef in this.Configurations.Configurations)
                {
                    // The extension used here is the library's own FileDefaultExtension.
                    string fileName = this.GetConfigFileName(xConfigRef, options.FileDirectory, library.FileDefaultExtension);
                    if (!File.Exists(fileName))
                    {
                        missingFiles.Add(fileName);
                    }
                }
                if (missingFiles.Any())
                {
                    // Missing paths are appended to the messages only when that collection is a
                    // List<string>.
                    var messageList = options.Messages as List<string>;
                    if (messageList != null) messageList.AddRange(missingFiles);
                    string message = "The xml files of the following configurations are missing: \n\n";
                    foreach (var missingFile in missingFiles)
                    {
                        message += "\n-  " + missingFile;
                    }
                    message += "\nA recursive import is not possible, only the project will be imported. \nDo you want to continue?";
                    MessageBoxResult result = MessageBox.Show(message, "I/E errors", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    // Yes imports the project without the missing configuration files, so
                    // Recursive is cleared and configurations are not imported.
                    if (result == MessageBoxResult.Yes)
                    {
                        options.Recursive = false;
                        return true;   
                    }
                    return false;
                }
            }
            else
            {
                List<string> toBeImportButNotImportedConfigurations = new List<string>();
                foreach (var xConfigRef in this.Configurations.Configurations)
                {
                    string configName = xConfigRef.Name;
                    // A reference counts as present only if a library configuration has exactly
                    // the same name.
                    var config = library.Configurations.FirstOrDefault(c => c.Name==configName) as Isa5Configuration;
                    if(config != null)
                    {
                        continue;
                    }
                    toBeImportButNotImportedConfigurations.Add(configName);
                }
                // A dialog is shown only when at least one referenced configuration is absent.
                // With none absent, the import proceeds non-recursively without asking.
                if(toBeImportButNotImportedConfigurations.Count>0)
                {
                    var result = MessageBox.Show(@"Some of the configurations of the project version you're trying to import do not exist in the actual project.
                            To make sure the project still coherent after the import, you should import the project recursively.
                            Do you want to make a recursive import of the project?", "I/E errors",MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                    // Yes turns this into a recursive import. No imports the project alone,
                    // and Cancel skips the project data.
                    options.Recursive = (result==MessageBoxResult.Yes);
                    if (result == MessageBoxResult.Cancel)
                    {
                        return false;
                    }
                }
                return true;
            }
            // This is reached in recursive mode when every configuration file was found.
            return true;
        }
        #endregion
    }
}
