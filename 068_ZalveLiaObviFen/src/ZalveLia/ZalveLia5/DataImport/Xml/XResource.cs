/*
 * Maps a resource object to and from a "Resource" XML element. Scalar fields become attributes
 * through ReadAttribute and WriteAttribute, and each group of child data is a wrapper element
 * cached in a backing field that is passed by reference to InitElement. Export copies the
 * resource's values into attributes and then calls each wrapper's Export, gated by option filters;
 * partial projects skip network, variables, I/O devices, bindings and annex files. Import reverses
 * this while the resource's password is suspended and hands child elements to ImportSubElements,
 * which ends by cleaning POUs and, unless appending, global variables.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Control.Iec61499;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XResource : XmlBase
    {
        /// <summary>
        /// Child element wrappers, assigned only through InitElement in the matching properties
        /// below.
        /// </summary>
        XResourceProperties _properties;
        XGlobalVars _globalVars;
        XPous _pous;
        XIODeviceInstances _ioDevices;
        XExportedBindingGroups _exportedBindingGroups;
        XImportedBindingGroups _importedBindingGroups;
        XTags _tags;
        XNetworkResourceParameterValues _networkParameters;

        public override string ElementName { get { return "Resource"; } }

        public string FileVersion
        {
            get { return ReadAttribute(() => FileVersion); }
            set { WriteAttribute(() => FileVersion, value); }
        }

        /// <summary>
        /// Parses FileVersion; any exception, such as a missing attribute or text like "abc", falls
        /// back to FILE_VERSION_200_0, which is why the general-catch warning is suppressed.
        /// "200.00.002" parses to major 200, minor 0, build 2.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        public Version XmlVersion
        {
            get
            {
                try
                {
                    return new Version(FileVersion);
                }
                catch (Exception)
                {
                    return FileVersions.FILE_VERSION_200_0;
                }
            }
        }

        public virtual string Name
        {
            get { return ReadAttribute(() => Name); }
            set { WriteAttribute(() => Name, value); }
        }

        public int ResourceNb
        {
            get { return ReadAttribute(() => ResourceNb); }
            set { WriteAttribute(() => ResourceNb, value); }
        }

        public Guid ElementGuid
        {
            // Guid.Empty is the value when the attribute is absent, and Import treats Guid.Empty
            // as having no identity to apply.
            get { return ReadAttribute(() => ElementGuid, Guid.Empty); }
            set { WriteAttribute(() => ElementGuid, value); }
        }

        public string Address
        {
            get { return ReadAttribute(() => Address); }
            set { WriteAttribute(() => Address, value); }
        }

        public string Comment
        {
            get { return ReadAttribute(() => Comment); }
            set { WriteAttribute(() => Comment, value); }
        }

        public string SingleTextLine
        {
            get { return ReadAttribute(() => SingleTextLine); }
            set { WriteAttribute(() => SingleTextLine, value); }
        }

        public bool GenDebugInfo
        {
            get { return ReadAttribute(() => GenDebugInfo); }
            set { WriteAttribute(() => GenDebugInfo, value); }
        }

        public string Password
        {
            get { return ReadAttribute(() => Password); }
            set { WriteAttribute(() => Password, value); }
        }

        public bool ReadOnly
        {
            get { return ReadAttribute(() => ReadOnly); }
            set { WriteAttribute(() => ReadOnly, value); }
        }

        public bool UsePrjPassword
        {
            get { return ReadAttribute(() => UsePrjPassword); }
            set { WriteAttribute(() => UsePrjPassword, value); }
        }

        [TypeConverter(typeof(Isa5CodeTypeConverter))]
        public Isa5CodeType Code
        {
            get { return ReadAttribute(() => Code); }
            set { WriteAttribute(() => Code, value); }
        }

        public virtual XResourceProperties Properties { get { return InitElement(ref _properties); } }

        public XNetworkResourceParameterValues NetworkParameters { get { return InitElement(ref _networkParameters); } }

        public virtual XGlobalVars GlobalVars { get { return InitElement(ref _globalVars); } }

        public virtual XPous Pous { get { return InitElement(ref _pous); } }

        public virtual XIODeviceInstances IODevices { get { return InitElement(ref _ioDevices); } }

        public virtual XExportedBindingGroups ExportedBindingGroups { get { return InitElement(ref _exportedBindingGroups); } }

        public virtual XImportedBindingGroups ImportedBindingGroups { get { return InitElement(ref _importedBindingGroups); } }

        public virtual XTags Tags { get { return InitElement(ref _tags); } }

        public void Export(Isa5Resource resource, ExportOptions options)
        {
            // Export always stamps this fixed version whatever the source, so reading the file
            // back yields 200.0.2 from XmlVersion.
            FileVersion = "200.00.002";
            Name = resource.Name;
            ResourceNb = resource.ResourceNb;
            ElementGuid = resource.ElementGuid;
            Address = resource.Address;
            // The names cross over: the XML Comment attribute holds resource.Documentation and
            // SingleTextLine holds resource.Comment. Import applies the same crossing in reverse,
            // so both sides must change together.
            Comment = resource.Documentation;
            SingleTextLine = resource.Comment;
            GenDebugInfo = resource.GenerateDebugInfo;
            Password = resource.Password;
            ReadOnly = resource.ReadOnly;
            UsePrjPassword = resource.UseProjectPassword;
            // Only the first code type is written, and an empty list writes NoCode; Import
            // rebuilds at most this one entry.
            Code = resource.CodeTypes.Count == 0 ? Isa5CodeType.NoCode : resource.CodeTypes[0].CodeType;

            // Properties and POUs are exported regardless of filters or partial-project mode.
            Properties.Export(resource, options);
            Pous.Export(resource, options);

            // Network parameters and global variables are skipped for partial projects even when
            // their filters include them.
            if (!options.IsPartialProject)
            {
                if (options.IsIncluding(resource, AcfCorePortArguments.FILTER_NETWORK))
                {
                    NetworkParameters.Export(resource, options);
                }
                if (options.IsIncluding(resource, AcfCorePortArguments.FILTER_VARIABLE))
                {
                    GlobalVars.Export(resource, options);
                }
            }

            if (!options.IsPartialProject)
            {
                if (options.IsIncluding(resource, AcfCorePortArguments.FILTER_IO_DEVICES))
                {
                    IODevices.Export(resource, options);
                }
                if (options.IsIncluding(resource, AcfCorePortArguments.FILTER_BINDING))
                {
                    ExportedBindingGroups.Export(resource, options);
                    ImportedBindingGroups.Export(resource, options);
                }
            }

            // Annex files need the annex filter, IsIncludingAnnex and a full project all at once.
            if (options.IsIncluding(resource, AcfCorePortArguments.FILTER_ANNEX) && options.IsIncludingAnnex)
            {
                if (!options.IsPartialProject) ExportDependentFiles(resource, options);
            }
        }

        /// <summary>
        /// Annex data goes into options.FileDirectory, keyed by the resource name.
        /// </summary>
        private void ExportDependentFiles(Isa5Resource resource, ExportOptions options)
        {
            ExportAnnexedData(resource, options.FileDirectory, resource.Name, options);
        }


        public virtual void Import(Isa5Resource resource, ImportOptions options)
        {
            try
            {
                // Suspended before any attribute is applied and cleared in the finally block, so
                // the resource leaves that state even when an import step throws.
                resource.IsPasswordSuspended = true;

                if (options.IsIncluding(resource, AcfCorePortArguments.FILTER_DEFINITION))
                {
                    // The name is overwritten only when the inner options are AcfCorePortArguments
                    // with PreserveName false; any other inner options type keeps the current
                    // name.
                    if (options.InnerOptions is AcfCorePortArguments && !(options.InnerOptions as AcfCorePortArguments).PreserveName)
                    {
                        resource.Name = Name;
                    }
                    resource.ResourceNb = ResourceNb;
                    // The GUID is copied only when identity is not preserved and the file carries
                    // a non-empty GUID, so a missing attribute never wipes the existing one.
                    if (!options.PreserveIdentity && ElementGuid != Guid.Empty)
                    {
                        resource.ElementGuid = ElementGuid;
                    }
                    resource.Address = Address;
                    resource.Documentation = Comment;
                    resource.Comment = SingleTextLine;
                    resource.GenerateDebugInfo = GenDebugInfo;
                    resource.Password = Password;
                    // IsLocked is set to true unconditionally whenever the definition is imported.
                    resource.IsLocked = true;
                    resource.ReadOnly = ReadOnly;
                    resource.UseProjectPassword = UsePrjPassword;

                    // Keeps CodeTypes consistent with the single Code attribute. NoCode empties
                    // the list; any other value creates one part if the list is empty and then
                    // sets the first entry. For example, an empty list with a non-NoCode value
                    // gets one new entry holding that value, while entries after the first are
                    // left untouched.
                    if (Code == Isa5CodeType.NoCode)
                    {
                        if (resource.CodeTypes.Count != 0)
                        {
                            resource.CodeTypes.Clear();
                        }
                    }
                    else
                    {
                        if (resource.CodeTypes.Count == 0)
                        {
                            var codeType = (IIsa5CodeType)resource.CreatePart(typeof(Isa5ResourceCodeType));
                            codeType.CodeType = Code;
                            resource.CodeTypes.Add(codeType);
                        }
                        resource.CodeTypes[0].CodeType = Code;
                    }
                    
                }

                // Runs after the definition block, so sub-elements see the name, number and
                // password already applied above.
                ImportSubElements(resource, options);

                if (options.IsIncluding(resource, AcfCorePortArguments.FILTER_ANNEX))
                {
                    // Uses resource.Name after the possible rename on the definition step, so the
                    // annex lookup follows the imported name rather than the old one.
                    ImportAnnexedData(resource, options.FileName, resource.Name);
                }
            }
            finally
            {
                resource.IsPasswordSuspended = false;
            }
        }

        /// <summary>
        /// Applies each child element under its own filter, with no partial-project checks unlike
        /// Export. POUs are imported only when Recursive, but Pous.Clean below runs in every case.
        /// </summary>
        public virtual void ImportSubElements(Isa5Resource resource, ImportOptions options)
        {
            if (options.IsIncluding(resource, AcfCorePortArguments.FILTER_DEFINITION))
            {
                Properties.Import(resource, options);
            }
            if (options.IsIncluding(resource, AcfCorePortArguments.FILTER_NETWORK))
            {
                NetworkParameters.Import(resource, options);
            }
            if (options.Recursive)
            {
                Pous.Import(resource, options);
            }
            if (options.IsIncluding(resource, AcfCorePortArguments.FILTER_VARIABLE))
            {
                GlobalVars.Import(resource, options);
            }
            if (options.IsIncluding(resource, AcfCorePortArguments.FILTER_IO_DEVICES))
            {
                IODevices.Import(resource, options);
            }
            if (options.IsIncluding(resource, AcfCorePortArguments.FILTER_BINDING))
            {
                ExportedBindingGroups.Import(resource, options);
                ImportedBindingGroups.Import(resource, options);
            }

            Pous.Clean(resource, options);
            // In append mode existing global variables are kept, so the post-import cleanup of
            // variables is skipped.
            if (!options.IsAppend)
            {
                GlobalVars.CleanAfterImport(resource, options);
            }
        }
    }
}
