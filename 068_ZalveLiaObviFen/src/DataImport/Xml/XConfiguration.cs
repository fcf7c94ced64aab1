/*
 * Converts a configuration object to and from one XML element. Export copies the configuration's
 * name, identifier, target name, documentation, password and flags into attributes, then hands
 * connections and each selected resource to child elements, and can also write annexed files.
 * Import does the reverse: it applies the attributes, resolves the target by name in the library,
 * and then reconciles the resources by name. Resources is built on first use and, by default, is
 * an XmlCollection bound to this element, so adding an item also inserts its XML child node.
 * During Import, IsPasswordSuspended is set before the password is changed and cleared only after
 * the sub-elements have been imported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.ObviFen.Globalization;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using static ZalveLia.ObviFen.ProjectStructure;
using ZalveLia.ObviFen.Legacy;
using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    /// <summary>
    /// Represents an XML file which transports an ZalveLia 5 Configuration.
    /// </summary>
    public class XConfiguration : XmlBase
    {
        /// <summary>
        /// Overrides ElementName
        /// </summary>
        /// <value></value>
        public override string ElementName
        {
            // XmlCollection finds an item type's child nodes by the ElementName of a default
            // instance, so this literal is how configuration nodes are matched.
            get { return "Configuration"; }
        }

        /// <summary>
        /// Gets or sets the version of the file format.
        /// </summary>
        /// <value></value>
        public String FileVersion
        {
            get { return ReadAttribute(() => FileVersion); }
            set { WriteAttribute(() => FileVersion, value); }
        }

        /// <summary>
        /// Gets the version of the file format
        /// </summary>
        /// <value>The version of the file format.</value>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        public System.Version XmlVersion
        {
            get
            {
                try
                {
                    // The System.Version constructor throws on null, empty or malformed text; for
                    // example, the "200.00.002" written by Export parses to 200.0.2.
                    return new System.Version(FileVersion);
                }
                catch (Exception)
                {
                    // Any parse failure falls back to FILE_VERSION_200_0 instead of throwing, so a
                    // file without a readable version can still be imported; Import compares this
                    // value to decide whether to decrypt the password.
                    return FileVersions.FILE_VERSION_200_0;
                }
            }
        }

        public virtual String Name
        {
            get { return ReadAttribute(() => Name); }
            set { WriteAttribute(() => Name, value); }
        }

        public Guid ElementGuid
        {
            // Guid.Empty is the default given to ReadAttribute, and Import treats it as "no
            // identifier", keeping the configuration's own GUID.
            get { return ReadAttribute(() => ElementGuid, Guid.Empty); }
            set { WriteAttribute(() => ElementGuid, value); }
        }

        public String TargetName
        {
            get { return ReadAttribute(() => TargetName); }
            set { WriteAttribute(() => TargetName, value); }
        }

        public String Comment
        {
            get { return ReadAttribute(() => Comment); }
            set { WriteAttribute(() => Comment, value); }
        }

        public String SingleTextLine
        {
            get { return ReadAttribute(() => SingleTextLine); }
            set { WriteAttribute(() => SingleTextLine, value); }
        }

        public String Password
        {
            // String.Empty is the default here; Import calls ToCharArray on the value before
            // decrypting it.
            get { return ReadAttribute(() => Password, String.Empty); }
            set { WriteAttribute(() => Password, value); }
        }

        public Boolean IsEnhanced
        {
            get { return ReadAttribute(() => IsEnhanced); }
            set { WriteAttribute(() => IsEnhanced, value); }
        }

        public Boolean IsEnhancedTarget
        {
            get { return ReadAttribute(() => IsEnhancedTarget); }
            set { WriteAttribute(() => IsEnhancedTarget, value); }
        }

        public Boolean IsGaltabex
        {
            get { return ReadAttribute(() => IsGaltabex); }
            set { WriteAttribute(() => IsGaltabex, value); }
        }

        public AcfOnlineBehavior onlineBehavior
        {
            get { return ReadAttribute(() => onlineBehavior); }
            set { WriteAttribute(() => onlineBehavior, value); }
        }

        public IEnumerable<XResourceRef> Resources
        {
            get
            {
                // The collection is created once and cached, so the items Export adds are the same
                // ones that Import and Clean enumerate later.
                if (this._resources == null)
                {
                    this._resources = CreateResourceCollection();
                }

                return this._resources;
            }
        }

        protected virtual IEnumerable<XResourceRef> CreateResourceCollection()
        {
            // Export casts this result to XmlCollection<XResourceRef>, so an override used with
            // Export must return that type; the constructor wraps the existing child nodes of this
            // element.
            return new XmlCollection<XResourceRef>(this.Element);
        }

        public XConnections Connections
        {
            // InitElement receives the backing field by reference and returns the connections
            // child, which is cached in _connections.
            get { return InitElement(ref this._connections); }
        }

        /// <summary>
        /// Exports the ZalveLia configuration into this XML node.
        /// </summary>
        /// <param name="config">An ZalveLia configuration.</param>
        /// <param name="options">The export options.</param>
        public void Export(ObviFen.Control.Iec61131.Isa5Configuration config, ExportOptions options)
        {
            // The row's nullable columns are checked with the Is...Null methods before they are
            // read; a null SingleTextLine becomes an empty string and a null IsGaltabex becomes
            // false.
            var row = config.GetRow();

            // The same version text is written whatever the source is; when this file is imported,
            // XmlVersion compares it against FILE_VERSION_200_2.
            this.FileVersion = "200.00.002";
            this.Name = config.Name;
            this.ElementGuid = config.ElementGuid;
            this.onlineBehavior = config.OnlineBehavior;
            this.TargetName = config.Info.Name;
            this.Comment = config.Documentation;
            this.SingleTextLine = row.IsSingleTextLineNull() ? String.Empty : row.SingleTextLine;

            //
            // Version 2.2 : Added password support for the configuration.
            this.Password = config.Password;

            this.IsEnhanced = config.IsEnhanced;
            this.IsEnhancedTarget = config.IsEnhancedTarget;
            this.IsGaltabex = row.IsIsGaltabexNull() ? false : row.IsGaltabex;

            // Connections are exported before resources, and the connection export receives the
            // same options.
            this.Connections.Export(config, options);

            // The array is built once, so the Contains check for each resource does not enumerate
            // GetUsedElements again.
            var usedResources = options.GetUsedElements<ObviFen.Control.Iec61131.IIsa5Resource>().ToArray();

            // OfType skips any resource that is not a concrete Isa5Resource.
            foreach (var resource in config.Resources.OfType<ObviFen.Control.Iec61131.Isa5Resource>())
            {
                // In a partial export context, process only resources used by the communication subscriptions.
                if (options.IsPartialProject && usedResources.Contains(resource) == false)
                {
                    // Example: in a partial export where only R1 is among the used elements,
                    // resources R2 and R3 produce no XResourceRef.
                    continue;
                }

                // Adding the reference through XmlCollection appends its element under this
                // configuration node.
                var xresource = new XResourceRef();
                xresource.Export(resource, options);
                ((XmlCollection<XResourceRef>)this.Resources).Add(xresource);
            }

            // Export the included files.
            if (options.IsIncludingAnnex)
            {
                // Annexed files are written only when IsIncludingAnnex is set and the export is
                // not partial.
                if (!options.IsPartialProject)
                {
                    this.ExportDependentFiles(config, options);
                }
            }
        }

        /// <summary>
        /// Exports the dependent files declared by the ZalveLia Configuration.
        /// </summary>
        /// <param name="config">An ZalveLia Configuration.</param>
        /// <param name="options">the export options.</param>
        private void ExportDependentFiles(ObviFen.Control.Iec61131.Isa5Configuration config, ExportOptions options)
        {
            // The export directory and the configuration name are passed on; ImportSubElements
            // reads annexed data with options.FileName and the same name.
            ExportAnnexedData(config, options.FileDirectory, config.Name, options);
        }

        /// <summary>
        /// Imports this XML node into the ZalveLia configuration.
        /// </summary>
        /// <param name="config">An ZalveLia configuration.</param>
        /// <param name="options">The import options.</param>
        public virtual void Import(ObviFen.Control.Iec61131.Isa5Configuration config, ImportOptions options)
        {
            // An empty GUID in the XML leaves the configuration's existing identifier unchanged.
            if (this.ElementGuid != Guid.Empty)
            {
                config.ElementGuid = this.ElementGuid;
            }

            VsOutput.PrintToOutputWindow(config.FullName + ": " + String.Format(ImportExport.XMLImportConfig, Name), false, ImportExport.OutputImportExport);
            // This is set before Password is assigned and reset only after ImportSubElements.
            config.IsPasswordSuspended = true;

            var innerOptions = options.InnerOptions as AcfCorePortArguments;
            // The name is overwritten only when the inner options are AcfCorePortArguments with
            // PreserveName false; null or any other options type keeps the current name.
            if (innerOptions != null && innerOptions.PreserveName == false)
            {
                config.Name = this.Name;
            }

            config.Documentation = this.Comment;
            config.GetRow().SingleTextLine = this.SingleTextLine;

            //
            // Version 2.2 : Added password support for the configuration.
            if (this.XmlVersion >= FileVersions.FILE_VERSION_200_2)
            {
                // Decryption runs only for files whose parsed version is at least
                // FILE_VERSION_200_2; older files leave the configuration's password unchanged.
                config.Password = Isa5PasswordEncryption.DecryptPassword(this.Password.ToCharArray());
            }

            // IsLocked is set on every import, whatever the XML contains.
            config.IsLocked = true;
            config.OnlineBehavior = this.onlineBehavior;
            config.IsEnhancedTarget = this.IsEnhancedTarget;
            config.IsEnhanced = this.IsEnhanced;
            config.GetRow().IsGaltabex = this.IsGaltabex;

            var library = (Isa5Library)config.Library;
            // The target is matched by exact, case-sensitive string equality on the device info
            // name.
            IAcfDeviceInfo matchingInfo = library.DeviceInfos.FirstOrDefault(d => d.Name == this.TargetName);

            if (matchingInfo == null) // target not in ISe.
            {
                // If the file contain the target of the configuration, import it.
                options.TryImportTarget(library, this.TargetName);
                // The search is repeated after TryImportTarget so that a target it added to the
                // library is found.
                matchingInfo = library.DeviceInfos.FirstOrDefault(d => d.Name == this.TargetName);
            }

            if (matchingInfo == null)
            {
                // By this point the name, documentation, password and flags above have already
                // been applied to config.
                throw new ArgumentException(String.Format("Not able to change the target to {0}", this.TargetName));
            }

            // Info is replaced only when a different device info object is found.
            if (matchingInfo != config.Info)
            {
                try
                {
                    // SkipTargetValidation covers only the Info assignment, and the finally block
                    // resets it even if the setter throws.
                    config.SkipTargetValidation = true;
                    config.Info = matchingInfo;
                }
                finally
                {
                    config.SkipTargetValidation = false;
                }
            }

            // Sub-elements are imported only after the target has been resolved and assigned.
            this.ImportSubElements(config, options);

            config.IsPasswordSuspended = false;
        }

        /// <summary>
        /// Imports the Isa5Confiog sub-elements from the XML stream.
        /// 1- Connections
        /// 2- Resources
        /// 3- Dependentfile
        /// </summary>
        /// <param name="config">The configuration to import data in.</param>
        /// <param name="options">Importing option.</param>
        protected virtual void ImportSubElements(ObviFen.Control.Iec61131.Isa5Configuration config, ImportOptions options)
        {
            // Connections are imported only for recursive imports; resources and annexed data are
            // imported in every case.
            if (options.Recursive)
            {
                this.Connections.Import(config, options);
            }

            this.ImportResources(config, options);
            this.ImportAnnexedData(config, options.FileName, config.Name);
        }

        protected virtual void ImportResources(ObviFen.Control.Iec61131.Isa5Configuration config, ImportOptions options)
        {
            // Excluded references are skipped here, and Clean uses the same filter, so a resource
            // whose XML reference is excluded is removed from the configuration.
            foreach (var xresource in this.Resources.Where(c => (c.IsExcluded == false)))
            {
                // An existing resource is matched by name, and the cast requires it to be a
                // concrete Isa5Resource.
                var resource = (ObviFen.Control.Iec61131.Isa5Resource)config.Resources.FirstOrDefault(r => r.Name == xresource.Name);
                if (resource != null)
                {
                    //
                    // This will handle the following cases:
                    // 1.  Resource exists in configuration 
                    //     -- Import new resource in configuration 
                    // 
                    xresource.Import(resource, options);
                }
                else
                {
                    // A new resource is created first because GetFilePath takes it as an argument;
                    // it joins config.Resources only if its file check passes.
                    resource = (ObviFen.Control.Iec61131.Isa5Resource)config.CreateResource();

                    //check file existing
                    string fileName = xresource.GetFilePath(options.FileName, resource);
                    // A file that is absent or zero bytes long counts as missing: its path is
                    // recorded in MissingFiles and Messages, and the new resource is discarded.
                    if (!File.Exists(fileName) || new FileInfo(fileName).Length == 0)
                    {
                        options.MissingFiles.Add(fileName);
                        options.Messages.Add(string.Format("Missing File : {0}", fileName));
                    }
                    else
                    {
                        resource.Name = xresource.Name;

                        // The GUID is copied only when the XML carries one; otherwise the newly
                        // created resource keeps its own.
                        if (xresource.ElementGuid != Guid.Empty)
                        {
                            resource.ElementGuid = xresource.ElementGuid;
                        }

                        // The resource is added to the configuration before xresource.Import fills
                        // it.
                        config.Resources.Add(resource);

                        xresource.Import(resource, options);
                    }
                }
            }

            // Clean runs after all resources are imported, so the resources added above survive it
            // because their names are in the XML.
            this.Clean(config);
        }

        protected virtual void Clean(ObviFen.Control.Iec61131.Isa5Configuration config)
        {
            // This removes every resource whose name has no non-excluded reference; for example,
            // with resources A, B, C and XML references A and C, B is removed. ToArray takes a
            // snapshot so that Remove does not change config.Resources while the query is
            // enumerating it.
            var resources = config.Resources.Where(r => this.Resources.Where(c => (c.IsExcluded == false)).Any(xr => xr.Name == r.Name) == false).ToArray();

            foreach (var resource in resources)
            {
                config.Resources.Remove(resource);
            }
        }

        private IEnumerable<XResourceRef> _resources;

        private XConnections _connections;
    }
}
