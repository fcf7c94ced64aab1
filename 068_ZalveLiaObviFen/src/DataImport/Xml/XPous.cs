/*
 * Maps a resource's program organization units (POUs) to and from a "Pous" XML element that holds
 * separate lists of function, function block and program references. Export picks which POUs of
 * the resource to write, following variable data types to related POUs when the project is partial
 * or child POUs are filtered out. Import runs twice over the lists: first with DeclareOnly set so
 * every function and function block exists, then again to fill in bodies, with programs last.
 * ImportPou keeps an existing POU of the right kind and otherwise replaces it through CreatePou.
 * Clean then drops resource POUs the XML no longer names.
 */
namespace ZalveLia.ObviFen.DataImport.Xml
{
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.Core;
    using ZalveLia.ObviFen.Control;
    using ZalveLia.ObviFen.Control.Iec61131;
    using ZalveLia.ObviFen.DataImport.Xml.Model;
    using ZalveLia.ObviFen.DataImport.IXml;
    using ZalveLia.ObviFen.Globalization;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;

    public class XPous : XmlBase
    {
        private XmlCollection<XFunctionRef> _functions;
        private XmlCollection<XFunctionBlockRef> _functionBlocks;
        private XmlCollection<XProgramRef> _programs;

        public override string ElementName
        {
            get
            {
                return "Pous";
            }
        }

        /// <summary>
        /// Built on first access and bound to this.Element, so all three collections read from and
        /// add to the same XML element.
        /// </summary>
        public XmlCollection<XFunctionRef> Functions
        {
            get
            {
                if (this._functions == null)
                {
                    this._functions = new XmlCollection<XFunctionRef>(this.Element);
                }
                return this._functions;
            }
        }

        public XmlCollection<XFunctionBlockRef> FunctionBlocks
        {
            get
            {
                if (this._functionBlocks == null)
                {
                    this._functionBlocks = new XmlCollection<XFunctionBlockRef>(this.Element);
                }
                return this._functionBlocks;
            }
        }

        public XmlCollection<XProgramRef> Programs
        {
            get
            {
                if (this._programs == null)
                {
                    this._programs = new XmlCollection<XProgramRef>(this.Element);
                }
                return this._programs;
            }
        }

        /// <summary>
        /// Yields functions, then function blocks, then programs; since it iterates lazily, each
        /// enumeration reads the three collections again.
        /// </summary>
        public virtual IEnumerable<XPouRef> Pous
        {
            get
            {
                foreach (XFunctionRef xPou in Functions)
                {
                    yield return xPou;
                }
                foreach (XFunctionBlockRef xPou in FunctionBlocks)
                {
                    yield return xPou;
                }
                foreach (XProgramRef xPou in Programs)
                {
                    yield return xPou;
                }
            }
        }

        /// <summary>
        /// Collects a POU and, recursively, every POU used as the data type of one of its
        /// variables, but only POUs whose parent is this resource. The early return on a POU
        /// already in the set stops repeats and cycles. Example: program P with a variable of type
        /// A, and A with a variable of type B, gives {P, A, B}.
        /// </summary>
        private void AddUsedPous(Isa5Resource resource, HashSet<IAcfPou> usedPous, IAcfPou pou)
        {
            if (usedPous.Contains(pou))
            {
                return;
            }
            usedPous.Add(pou);
            foreach (IAcfVariable var in pou.Variables)
            {
                var declpou = var.DataType as Isa5Pou;
                if (declpou != null)
                {
                    if (declpou.Parent == resource)
                    {
                        AddUsedPous(resource, usedPous, declpou);
                    }
                }
            }
        }

        public void Export(Isa5Resource resource, ExportOptions options)
        {
            // Only used when the export is a partial project; otherwise usedPous is filled only
            // from the resource variables below.
            var usedpous = options.GetUsedElements<IAcfPou>().ToArray();
            HashSet<IAcfPou> usedPous = new HashSet<IAcfPou>();
            // True when the options do not include child POUs for this resource.
            var excludeChildpou = !options.IsIncluding(resource, AcfCorePortArguments.FILTER_CHILD_POU);
            /// Determine used POU
            if (options.IsPartialProject)
            {
                foreach (var pou in usedpous)
                {
                    AddUsedPous(resource, usedPous, pou);
                }
            }
            if (excludeChildpou)
            {
                // Seeds the set with POUs that resource-level variables use as their data type,
                // plus everything those POUs reach.
                foreach (IAcfVariable v in resource.Variables)
                {
                    var declpou = v.DataType as Isa5Pou;
                    if (declpou != null)
                    {
                        if (declpou.Parent == resource)
                        {
                            AddUsedPous(resource, usedPous, declpou);
                        }
                    }
                }
            }

            /// Export
            var pous = resource.Pous.Where(p => !options.IsPartialProject && !excludeChildpou || usedPous.Contains(p)).ToList();
            // The filter above keeps every POU only for a full project that includes child POUs;
            // && binds tighter than ||, so in any other case only POUs in usedPous pass. Each kind
            // is written in the resource's own order.
            foreach (var pou in pous.OfType<Isa5Function>())
            {
                var xFunctionPou = new XFunctionRef();
                xFunctionPou.Export(resource, pou, options);
                this.Functions.Add(xFunctionPou);
            }
            foreach (var pou in pous.OfType<Isa5FunctionBlock>())
            {
                var xFunctionBlockPou = new XFunctionBlockRef();
                xFunctionBlockPou.Export(resource, pou, options);
                this.FunctionBlocks.Add(xFunctionBlockPou);
            }
            foreach (var pou in pous.OfType<Isa5Program>())
            {
                XProgramRef xProgramPou = new XProgramRef();
                xProgramPou.Export(resource, pou, options);
                this.Programs.Add(xProgramPou);
            }
        }

        /// <summary>
        /// Reads the resource file at options.FilePath again and sorts its POU entries by
        /// DependencyLevel, lowest first; OrderBy is stable, so ties keep file order, and only
        /// function block references are returned.
        /// </summary>
        public virtual IEnumerable<XFunctionBlockRef> GetFunctionBlockInOrder(ImportOptions options)
        {
            var resourcefile = new XResourceFile(options.FilePath, null);
            return resourcefile.Pous.OrderBy(i => i.DependencyLevel).Select(pf => pf.PouRef).OfType<XFunctionBlockRef>().ToList();
        }

        public virtual void Import(Isa5Resource resource, ImportOptions options)
        {
            var fbRefs = GetFunctionBlockInOrder(options);              // Import FBs in DependencyLevel order
            // The declare pass makes every function and function block exist before any body is
            // imported, so a body can refer to a POU declared later in the file.
            options.DeclareOnly = true;
            Import<XFunctionRef, IAcfFunction>(Functions.Where(c => !c.IsExcluded), resource, options);                // Declare all functions
            Import<XFunctionBlockRef, IAcfFunctionBlock>(FunctionBlocks.Where(c => !c.IsExcluded), resource, options);  // Declare all functionblocks

            options.DeclareOnly = false;
            Import<XFunctionRef, IAcfFunction>(Functions.Where(c => !c.IsExcluded), resource, options);                // Implementation of all functions
            // This pass uses the dependency-ordered list from the file rather than the
            // FunctionBlocks collection, so a block is implemented after the blocks it depends on.
            Import<XFunctionBlockRef, IAcfFunctionBlock>(fbRefs.Where(c => !c.IsExcluded), resource, options);          // Implementation of all functionblocks in DependencyLevel order
            // Programs are imported only once, after all functions and function blocks have
            // bodies.
            Import<XProgramRef, IAcfProgram>(Programs.Where(c => !c.IsExcluded), resource, options);
        }

        /// <summary>
        /// xCollection is a lazy Where, so it is enumerated again by ReorderPous and IsExcluded is
        /// checked twice.
        /// </summary>
        protected void Import<T, P>(IEnumerable<T> xCollection, Isa5Resource resource, ImportOptions options)
            where T : XPouRef
            where P : IAcfPou
        {
            foreach (var xfunction in xCollection)
            {
                ImportPou<P>(xfunction, resource, options);
            }

            if (options.DeclareOnly == false)            // Reorder POUs base on order of XML
            {
                ReorderPous<T>(xCollection, resource);
            }
        }

        protected virtual void ReorderPous<T>(IEnumerable<T> xCollection, IAcfPouCollectionProvider resource)
             where T : XPouRef
        {
            // Numbering starts at 1 and only advances when a POU with a matching name is found.
            // Example: references A, X (not in the resource), B give A = 1 and B = 2. Each kind is
            // reordered in its own call, so each starts at 1, and POUs not listed keep their old
            // Order.
            var order = 1;
            foreach (var xpou in xCollection)
            {
                var xpouName = xpou.GetPouName();
                var pou = resource.Pous.OfType<Isa5Pou>().FirstOrDefault(p => p.Name == xpouName);
                if (pou != null)
                {
                    pou.Order = order++;
                }
            }
        }

        protected void ImportPou<P>(XPouRef xPouRef, Isa5Resource resource, ImportOptions options)
            where P : IAcfPou
        {
            // Name match uses ==, so it is case-sensitive; a null result fails the `is P` test and
            // goes to the create branch.
            Isa5Pou pou = resource.Pous.OfType<Isa5Pou>().FirstOrDefault(p => p.Name == xPouRef.GetPouName());
            if (pou is P)
            {
                xPouRef.Import(resource, pou, options);
            }
            else
            {
                /// Remve existed pou if not existed or invalid type
                if (pou != null)
                {
                    // A POU of another kind with the same name is removed so the new one can take
                    // its name.
                    resource.Pous.Remove(pou);
                    // Commits the file-system tombstone of the first Isa5Library among the
                    // resource's thread elements, if there is one.
                    var parentLibraryManager = resource.GetThreadElements<Isa5Library>().FirstOrDefault();
                    if (parentLibraryManager != null && parentLibraryManager.FileSystemTombstone != null)
                    {
                        parentLibraryManager.FileSystemTombstone.Commit();
                    }
                }
         
              
                try
                {
                    // If creation throws ArgumentException, the partly built POU is detached, any
                    // POU with that name is taken out of the binding list, and an error message is
                    // added; other exceptions propagate.
                    pou = (Isa5Pou)resource.CreatePart(typeof(P));
                    CreatePou<P>(pou, xPouRef, resource, options);
                }
                catch (ArgumentException ex)
                {
                    if (pou != null)
                    {
                        pou.Parent = null;
                    }
                    var badPou = resource.Pous.OfType<Isa5Pou>().FirstOrDefault(p => p.Name == xPouRef.GetPouName());
                    if (badPou != null)
                    {
                        resource.Pous.BindingList.Remove(badPou);
                    }
                    options.Messages.Add(string.Format(ImportExport.XMLImportError, xPouRef.GetPouName(), ex.Message));
                }
            }
        }

        /// <summary>
        /// Creates the POU without import options: no source file is checked.
        /// </summary>
        public static IIsa5Pou CreatePou<P>(XPouRef xPouRef, Isa5Resource resource)
            where P : IAcfPou
        {
            // With null options there is no file check, no ElementGuid copy and no xPouRef.Import;
            // only the basic properties are set before the POU is added.
            return CreatePou<P>(xPouRef, resource, null);
        }

        public static IIsa5Pou CreatePou<P>(XPouRef xPouRef, Isa5Resource resource, ImportOptions options)
            where P : IAcfPou
        {
            Isa5Pou pou = (Isa5Pou)resource.CreatePart(typeof(P));
            return CreatePou<P>(pou, xPouRef, resource, options);
        }

        public static IIsa5Pou CreatePou<P>(Isa5Pou pou, XPouRef xPouRef, Isa5Resource resource, ImportOptions options)
           where P : IAcfPou
        {
            // Password handling is suspended while the POU is filled in and restored just before
            // the POU is returned.
            pou.IsPasswordSuspended = true;

            pou.Name = xPouRef.GetPouName();
            pou.Parent = resource;
            pou.Language = xPouRef.Language;
            pou.CustomFBD = xPouRef.CustomFbd;
            pou.IsIec61499 = xPouRef.Is1499;

            // A function is given a FunctionOutput variable only if it has none.
            if (pou is IAcfFunction && !pou.Variables.Any(v => v.Kind == AcfVariableKind.FunctionOutput))
            {
                IAcfVariable ret = pou.CreateVariable();
                ret.Kind = AcfVariableKind.FunctionOutput;
                pou.Variables.Add(ret);
            }

            /// Check if source file is existed
            if (options != null)
            {
                // A missing or zero-length source file is recorded in MissingFiles and Messages
                // and gives null before the POU is added to the resource.
                var filePath = xPouRef.GetFilePath(options.FileName, resource, pou);
                if (!File.Exists(filePath) || new FileInfo(filePath).Length == 0)
                {
                    options.MissingFiles.Add(filePath);
                    options.Messages.Add(String.Format("Missing File : {0}", filePath));
                    return null;
                }
            }

            var fsPath = resource.GetFileSystemPath(Acf.Core.Authoring.AcfFileSystemBindingKind.Standard);
            var pouName = xPouRef.GetPouName();
            // The base directory ends with exactly one separator, so the StartsWith check below
            // rejects a name such as "../x" that resolves outside it, and also a sibling folder
            // that shares the prefix.
            var baseDirectory = Path.GetFullPath(fsPath.FullName).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var filePath2 = Path.GetFullPath(Path.Combine(baseDirectory, pouName + ".stf"));
            // Deletes an existing .stf file named after the POU in the resource's standard
            // file-system folder.
            if (filePath2.StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase) && File.Exists(filePath2))
            {
                File.Delete(filePath2);
            }

            pou.Name = pouName;
            pou.Parent = resource;

            // The element GUID comes from the XML only when options are given and identity is not
            // preserved.
            if (options != null && !options.PreserveIdentity)
            {
                pou.ElementGuid = xPouRef.ElementGuid;
            }

            if (options != null)
            {
                xPouRef.Import(resource, pou, options);
            }

            // Added through BindingList; with null options the POU is added with no content
            // imported.
            resource.Pous.BindingList.Add(pou);

            pou.IsPasswordSuspended = false;
            return pou;
        }

        public void Clean(Isa5Resource resource, ImportOptions options)
        {
            // Removes every resource POU whose name matches no non-excluded reference of any kind;
            // ToArray takes the list before removal changes resource.Pous.
            var orphans = resource.Pous.Where(p => !Pous.Where(c => !c.IsExcluded).Any(xp => xp.Name == p.Name)).ToArray();
            foreach (var orphan in orphans)
            {
                resource.Pous.Remove(orphan);
            }

            var parentLibraryManager = resource.GetThreadElements<Isa5Library>().FirstOrDefault();
            if (parentLibraryManager != null && parentLibraryManager.FileSystemTombstone != null)
            {
                parentLibraryManager.FileSystemTombstone.Commit();
            }
        }
    }
}
