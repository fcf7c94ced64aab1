/*
 * Converts a program organization unit (Isa5Pou) to and from a "Pou" XML element and its nested
 * elements. XPouBase exposes the element's attributes as properties that read and write the XML
 * directly, and it creates wrappers for the program, function, function block, variables, child
 * POU and body parts on first use. Export copies model values into attributes and then hands off
 * to those wrappers, each gated by an option filter. Import reverses this, records the source file
 * in the options, and finally prunes model children absent from the XML. XPou fills the annex
 * hooks, and XPouChilds matches, creates and removes nested POUs by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    /// <summary>
    /// Manage POU element.
    /// </summary>
    public class XPou: XPouBase
    {
        #region Protected methods

        /// <summary>
        /// Writes the annexed data into the export directory under the POU's name. Export calls
        /// this only when the annex filter includes the POU and the options ask for annexes.
        /// </summary>
        protected override void ExportDependentFiles(Isa5Pou pou, ExportOptions options)
        {
            ExportAnnexedData(pou, options.FileDirectory, pou.Name, options);
        }

        /// <summary>
        /// Reads annexed data using the import file name and the POU's name. Import calls this on
        /// the declare-only path without a filter check, and otherwise only when the annex filter
        /// includes the POU.
        /// </summary>
        protected override void ImportDependentFiles(Isa5Pou pou, ImportOptions options)
        {
            ImportAnnexedData(pou, options.FileName, pou.Name);
        }

        #endregion
    }

    /// <summary>
    /// Manage POU element.
    /// </summary>
    public class XPouBase : XmlBase
    {
        #region Fields

        /// <summary>
        /// Backing fields for child element wrappers, filled by InitElement the first time each
        /// property is read.
        /// </summary>
        private XProgram _program;
        private XFunction _function;
        private XFunctionBlock _functionBlock;
        private XPouVariables _localVars;
        private XPouChilds _childs;
        private XPouBody _pouBody;

        #endregion

        #region Properties

        /// <summary>
        /// Gets Xml's element name.
        /// </summary>
        public override string ElementName => "Pou";

        public string FileVersion
        {
            // Export writes the fixed text "200.00.002" here, and XmlVersion parses it.
            get => ReadAttribute(() => FileVersion);
            set => WriteAttribute(() => FileVersion, value);
        }

        /// <summary>
        /// The broad catch is what the CA1031 suppression covers: a missing, empty or malformed
        /// FileVersion gives FILE_VERSION_200_0 instead of an exception. For example, "200.00.002"
        /// parses to major 200, minor 0, build 2.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031")]
        public Version XmlVersion
        {
            get
            {
                Version version;
                try
                {
                    version = new Version(FileVersion);
                }
                catch (Exception)
                {
                    version = FileVersions.FILE_VERSION_200_0;
                }
                return version;
            }
        }

        /// <summary>
        /// Gets or sets Pou's name.
        /// </summary>
        public string Name
        {
            get => ReadAttribute(() => Name);
            set => WriteAttribute(() => Name, value);

        }

        /// <summary>
        /// For ObviFen generated code relations.
        /// </summary>
        public Guid ElementGuid
        {
            // An absent attribute reads as Guid.Empty, and Import treats that value as "no guid"
            // and keeps the model's own.
            get => ReadAttribute(() => ElementGuid, Guid.Empty);
            set => WriteAttribute(() => ElementGuid, value);
        }
    
        /// <summary>
        /// Gets or sets Pou's Program language.
        /// </summary>
        public Isa5Language Language
        {
            get => ReadAttribute(() => Language);
            set => WriteAttribute(() => Language, value);
        }

        /// <summary>
        /// Gets or sets Pou custom FBD.
        /// </summary>
        public int CustomFbd
        {
            get => ReadAttribute(() => CustomFbd);
            set => WriteAttribute(() => CustomFbd, value);
        }

        /// <summary>
        /// Gets or sets Pou's comment.
        /// </summary>
        public string Comment
        {
            // The Comment attribute carries the POU's Documentation, while SingleTextLine below
            // carries the POU's Comment, so the names are crossed between XML and model.
            get => ReadAttribute(() => Comment, string.Empty);
            set => WriteAttribute(() => Comment, value);
        }
		
        /// <summary>
        /// Gets or sets Pou's single text line Comment.
        /// </summary>
        public string SingleTextLine
        {
            get => ReadAttribute(() => SingleTextLine, string.Empty);
            set => WriteAttribute(() => SingleTextLine, value);
        }

        /// <summary>
        /// Gets or sets function localization type.
        /// </summary>
        public Isa5FunctionLocalization Localization
        {
            get => ReadAttribute(() => Localization);
            set => WriteAttribute(() => Localization, value);
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        public string Password
        {
            // Export writes this only when the row's password is not null. Import compares it with
            // the current password to decide whether to lock the POU.
            get => ReadAttribute(() => Password);
            set => WriteAttribute(() => Password, value);
        }

        /// <summary>
        /// Gets or sets the encrypted.
        /// </summary>
        public bool Encrypted
        {
            get => ReadAttribute(() => Encrypted);
            set => WriteAttribute(() => Encrypted, value);
        }

        /// <summary>
        /// Gets or sets flag to generate debug info
        /// </summary>
        public bool GenDebugInfo
        {
            get => ReadAttribute(() => GenDebugInfo);
            set => WriteAttribute(() => GenDebugInfo, value);
        }

        /// <summary>
        /// Gets or sets the flag UseResPassword.
        /// </summary>
        public bool UseResPassword
        {
            get => ReadAttribute(() => UseResPassword);
            set => WriteAttribute(() => UseResPassword, value);
        }

        /// <summary>
        /// Gets or sets the GenerateSymbMon
        /// </summary>
        public bool GenerateSymbMon
        {
            get => ReadAttribute(() => GenerateSymbMon);
            set => WriteAttribute(() => GenerateSymbMon, value);
        }
        
        /// <summary>
        /// Gets or sets the flag IsIec61499.
        /// </summary>
        public bool Is1499
        {
            get => ReadAttribute(() => Is1499);
            set => WriteAttribute(() => Is1499, value);
        }

        /// <summary>
        /// Group name of pous.
        /// </summary>
        public string GroupName
        {
            // Reads as empty when absent, and Import then clears the row's group name instead of
            // storing an empty string.
            get => ReadAttribute(() => GroupName, string.Empty);
            set => WriteAttribute(() => GroupName, value);
        }

        /// <summary>
        /// Gets XProgram.
        /// </summary>
        public virtual XProgram Program => InitElement(ref _program);

        /// <summary>
        /// Gets XFunction.
        /// </summary>
        public virtual XFunction Function => InitElement(ref _function);

        /// <summary>
        /// Gets XFunctionBlock.
        /// </summary>
        public virtual XFunctionBlock FunctionBlock => InitElement(ref _functionBlock);

        /// <summary>
        /// Gets Childs.
        /// </summary>
        public virtual XPouChilds Childs => InitElement(ref _childs);

        /// <summary>
        /// Gets local variable.
        /// </summary>
        public virtual XPouVariables LocalVars => InitElement(ref _localVars);

        /// <summary>
        /// Gets whether it is a function.
        /// </summary>
        public bool IsFunction => Element.Element("Function") != null;

        /// <summary>
        /// Gets whether it is a function block.
        /// </summary>
        public bool IsFunctionBlock => Element.Element("FunctionBlock") != null;

        /// <summary>
        /// Gets the target language.
        /// </summary>
        public XPouBody PouBody => InitElement(ref _pouBody);

        #endregion

        #region Public methods

        /// <summary>
        /// Exports POU element to XML.
        /// </summary>
        public virtual void Export(Isa5Pou pou, ExportOptions options)
        {
            // Password handling is suspended for the whole export. The finally block turns it back
            // on even if a child export throws.
            pou.IsPasswordSuspended = true;
            try
            {

            // The same version text is written on every export, whatever version was read.
            FileVersion = "200.00.002";
            Name = pou.Name;
            ElementGuid = pou.ElementGuid;
            Comment = pou.Documentation;
            SingleTextLine = pou.Comment;
            Language = pou.Language;
            CustomFbd = (int) pou.CustomFBD;

            // A null localization in the row is exported as FunctionLocalizationNone. On import,
            // that enum's integer value is written back into RefLocalization.
            if (!pou.GetPouRow().IsRefLocalizationNull())
            {
                Localization = (Isa5FunctionLocalization) pou.GetPouRow().RefLocalization;
            }
            else
            {
                Localization = Isa5FunctionLocalization.FunctionLocalizationNone;
            }
            
            GroupName = pou.GroupName;

            // With a null password the attribute is not written at all.
            if (!pou.GetPouRow().IsPasswordNull())
            {
                Password = pou.GetPouRow().Password;
            }
            GenDebugInfo = pou.IsGenerateDebugInfo;
            UseResPassword = pou.UseResPassword;
            GenerateSymbMon = pou.IsGeneratingMonitoringSymbols;
            Is1499 = pou.IsIec61499;
            // Child POUs are exported only when the POU provides a child collection, that
            // collection has at least one entry, and the child POU filter includes this POU.
            if (pou is IAcfPouCollectionProvider pouCollectionProvider && pouCollectionProvider.Pous.Count > 0 && options.IsIncluding(pou, AcfCorePortArguments.FILTER_CHILD_POU))
            {
                Childs.Export(pou, options);
            }
            // Each cast yields null unless the POU is of that type, so only the matching wrapper
            // or wrappers export their type-specific part.
            Isa5Program program = pou as Isa5Program;
            Isa5Function function = pou as Isa5Function;
            Isa5FunctionBlock functionBlock = pou as Isa5FunctionBlock;
            if (program != null)
            {
                Program.Export(program, options);
            }

            if (function != null)
            {
                Function.Export(function, options);
            }

            if (functionBlock != null)
            {
                FunctionBlock.Export(functionBlock, options);
            }
            // Variables, body and annex each have their own filter, so a caller can export a
            // definition without body or variables.
            if (options.IsIncluding(pou, AcfCorePortArguments.FILTER_VARIABLE))
            {
                LocalVars.Export(pou, options);
            }
            if (options.IsIncluding(pou, AcfCorePortArguments.FILTER_POU_BODY))
            {
                PouBody.Export(pou, options);
            }

            if (options.IsIncluding(pou, AcfCorePortArguments.FILTER_ANNEX) && options.IsIncludingAnnex)
            {
                ExportDependentFiles(pou, options);
            }
            }
            finally
            {
                pou.IsPasswordSuspended = false;
            }
        }

        /// <summary>
        /// The base class does nothing here; XPou overrides it to write annexed data.
        /// </summary>
        protected virtual void ExportDependentFiles(Isa5Pou pou, ExportOptions options)
        {            
        }

        /// <summary>
        /// Imports POU element from XML.
        /// </summary>
        public virtual void Import(Isa5Library library, Isa5Pou pou, ImportOptions options)
        {
            try
            {
                // Suspends password handling while the model is written, and the finally block
                // restores it on every exit, including the early return below.
                pou.IsPasswordSuspended = true;
                // Declare-only imports load just the body and dependent files. They skip the
                // definition, variables, children, file bookkeeping and Clean.
                if (options.DeclareOnly)
                {
                    PouBody.Import(pou, options);
                    ImportDependentFiles(pou, options);
                }
                else
                {
                    if (options.IsIncluding(pou, AcfCorePortArguments.FILTER_DEFINITION))
                    {
                        // The XML guid replaces the model's only when identity is not being
                        // preserved and the XML actually carries a non-empty guid.
                        if (!options.PreserveIdentity && ElementGuid != Guid.Empty)
                        {
                            pou.ElementGuid = ElementGuid;
                        }
                        // The name is overwritten only when the inner options are
                        // AcfCorePortArguments with PreserveName off. Any other inner options type
                        // leaves the model's name unchanged.
                        if (options.InnerOptions is AcfCorePortArguments argumentOptions && !argumentOptions.PreserveName)
                        {
                            pou.Name = Name;
                        }
                        pou.Documentation = Comment;
                        pou.Comment = SingleTextLine;
                        pou.Language = Language;
                        pou.CustomFBD = CustomFbd;
                        // The enum is stored in the row as its integer value.
                        pou.GetPouRow().RefLocalization = (int) Localization;
                        
                        if (string.IsNullOrEmpty(GroupName))
                        {
                            pou.GetPouRow().SetGroupNameNull();
                        }
                        else
                        {
                            pou.GroupName = GroupName;
                        }

                        // This comparison must run before the row's password is overwritten on the
                        // next line. A POU whose incoming password differs from its current one is
                        // marked locked.
                        if (pou.Password != Password)
                        {
                            pou.IsLocked = true;
                        }
                        pou.GetPouRow().Password = Password;
                        
                        pou.IsGenerateDebugInfo = GenDebugInfo;
                        pou.UseResPassword = UseResPassword;
                        pou.IsGeneratingMonitoringSymbols = GenerateSymbMon;
                        pou.IsIec61499 = Is1499;
                        // As in Export, only the wrapper matching the POU's runtime type imports.
                        // The function import also needs the library.
                        var program = pou as Isa5Program;
                        var function = pou as Isa5Function;
                        var functionBlock = pou as Isa5FunctionBlock;
                        
                        if (program != null)
                        {
                            Program.Import(program, options);
                        }

                        if (function != null)
                        {
                            Function.Import(library, function, options);
                        }

                        if (functionBlock != null)
                        {
                            FunctionBlock.Import(functionBlock, options);
                        }
                    }
                    // The file path must form a valid URI, such as an absolute path. Its LocalPath
                    // serves as the key in DependentFiles.
                    Uri uri = new Uri(options.FilePath);
                    // A dispatching POU owned by a resource stops here once its file has already
                    // been imported. Variables, children, body and annex are then not loaded a
                    // second time, and Clean does not run.
                    if (pou.Parent is Isa5Resource && options.DependentFiles.Contains(uri.LocalPath) && pou.Kind == AcfPouKind.Dispatching)
                    {
                        return;
                    }
                    if (options.IsIncluding(pou, AcfCorePortArguments.FILTER_VARIABLE))
                    {
                        ImportLocalVars(pou, options);
                    }
                    if (options.IsIncluding(pou, AcfCorePortArguments.FILTER_CHILD_POU))
                    {
                        Childs.Import(pou, options);
                    }
                    if (options.IsIncluding(pou, AcfCorePortArguments.FILTER_POU_BODY))
                    {
                        PouBody.Import(pou, options);
                    }
                    if (options.IsIncluding(pou, AcfCorePortArguments.FILTER_ANNEX))
                    {
                        ImportDependentFiles(pou, options);
                    }
                    // The path is recorded only after a full import, so a later POU from the same
                    // file hits the early return above.
                    options.DependentFiles.Add(uri.LocalPath);
                    // Runs after the children are imported, so model children that the XML no
                    // longer lists are removed.
                    Childs.Clean(pou, options);
                }
            }
            finally
            {
                pou.IsPasswordSuspended = false;
            }
        }

        /// <summary>
        /// Virtual so a subclass can change how local variables are loaded. The base simply
        /// delegates to the LocalVars wrapper.
        /// </summary>
        protected virtual void ImportLocalVars(Isa5Pou pou, ImportOptions options)
        {
            LocalVars.Import(pou, options);
        }

        /// <summary>
        /// The base class does nothing here; XPou overrides it to read annexed data.
        /// </summary>
        protected virtual void ImportDependentFiles(Isa5Pou pou, ImportOptions options)
        {}

        #endregion
    }

    /// <summary>
    /// Contains Childs elements
    /// </summary>
    public class XPouChilds : XmlBase
    {
        #region Fields
        /// <summary>
        /// Wraps this element's XPouChild entries and is created on first access to Collection.
        /// </summary>
        private XmlCollection<XPouChild> _collection;

        #endregion

        #region Properties

        public override string ElementName
        {
            get { return "Childs"; }
        }

        public virtual IEnumerable<XPouChild> Collection
        {
            get
            {
                // Export casts this value back to XmlCollection<XPouChild>, so an override of
                // Collection must return that type.
                _collection ??= new XmlCollection<XPouChild>(Element);

                return _collection;
            }
        }

        #endregion

        #region Methods

        #region Export

        /// <summary>
        /// Adds one XPouChild entry per Isa5Pou child of the given POU. A POU without a child
        /// collection adds nothing.
        /// </summary>
        public void Export(Isa5Pou pou, ExportOptions options)
        {
            var pouCollectionProvider = pou as IAcfPouCollectionProvider;
            if (pouCollectionProvider == null)
            {
                return;
            }
            // In a partial project only children that appear among the used root elements are
            // exported. For example, with children A and B and only A used, just A is written. In
            // a full project every child is written.
            var rootPous = options.GetUsedElements<IAcfPou>().ToArray();
            var pous = pouCollectionProvider.Pous
                .Where(p => !options.IsPartialProject || rootPous.Contains(p))
                .ToList();
            // Children that are not Isa5Pou are skipped.
            foreach (Isa5Pou iter in pous.OfType<Isa5Pou>())
            {
                Export(iter, options, (XmlCollection<XPouChild>) Collection);
            }
        }

        /// <summary>
        /// Each child gets a fresh XPouChild that is filled by its own Export before it is added to
        /// the collection.
        /// </summary>
        private static void Export(Isa5Pou pou, ExportOptions options, XmlCollection<XPouChild> collection)
        {
            var xPouChild = new XPouChild();
            xPouChild.Export(pou, options);
            collection.Add(xPouChild);
        }

        #endregion

        #region Import

        /// <summary>
        /// Imports a Pou.
        /// </summary>
        /// <param name="parentPou">The parent that to get child Pous.</param>
        /// <param name="options"></param>
        public void Import(Isa5Pou parentPou, ImportOptions options)
        {
            // Reconciles the model's child POUs with the XML entries. Existing children are
            // updated by name and missing ones are created.
            if (parentPou == null)
            {
                return;
            }

            // For an encrypted parent, every open editor document showing a POU with the parent's
            // full name is closed first, with a save prompt.
            if (parentPou.IsEncrypted)
            {
                if (parentPou.GetService(typeof(EnvDTE.DTE)) is EnvDTE.DTE dte)
                {
                    EnvDTE.Documents docs = dte.Documents;

                    // Keeps only documents whose project item object is an AcfTreeNode selecting
                    // an Isa5Pou. The query is lazy and is evaluated by the foreach below.
                    var docCollection = docs.Cast<EnvDTE.Document>().Select(doc => new
                    {
                        doc,
                        projectItem = doc.ProjectItem
                    }).Select(a => new
                    {
                        a.doc,
                        a.projectItem,
                        obj = a.projectItem.Object
                    }).Where(a => a.obj is Acf.Core.Authoring.AcfTreeNode).Select(a => new
                    {
                        a.doc,
                        a.projectItem,
                        a.obj,
                        pou = ((Acf.Core.Authoring.AcfTreeNode) a.obj).Selection.Pou as Isa5Pou
                    }).Where(a => !(a.pou is null));

                    var documentsToClose = docCollection
                        .Where(a => a.pou.FullName == parentPou.FullName)
                        .Select(a => a.doc);
                    foreach (EnvDTE.Document documentToClose in documentsToClose)
                    {
                        documentToClose.Close(EnvDTE.vsSaveChanges.vsSaveChangesPrompt);
                    }
                }
            }
            var provider = parentPou as IAcfPouCollectionProvider;
            if (provider == null)
            {
                return;
            }

            // Entries marked as excluded are neither matched nor created.
            foreach (XPouChild xChild in Collection.Where(c => !c.IsExcluded))
            {
                string sChildName = xChild.Name;
                // Matching here uses an exact, case-sensitive name comparison, whereas Clean
                // compares names ignoring case.
                var pouToAdd = provider.Pous.OfType<Isa5Pou>().FirstOrDefault(p => p.Name == xChild.Name);
                if (pouToAdd != null)
                {
                    xChild.Import(pouToAdd, options);
                }
                else
                {
                    // A new child takes the parent's kind: a program parent gets a program, a
                    // function parent gets a function, and any other parent gets a function block.
                    if (parentPou is Acf.Control.Iec61131.IAcfProgram)
                    {
                        pouToAdd = (Isa5Pou)provider.CreateProgram();
                    }
                    else if (parentPou is Acf.Control.Iec61131.IAcfFunction)
                    {
                        pouToAdd = (Isa5Pou)provider.CreateFunction();
                    }
                    else
                    {
                        pouToAdd = (Isa5Pou)provider.CreateFunctionBlock();
                    }
                    try
                    {
                        // The new child inherits language, custom FBD and the IEC 61499 flag from
                        // the parent, takes its order from the XML, and is added to the list
                        // before its own import runs.
                        pouToAdd.Name = xChild.Name;
                        pouToAdd.Parent = parentPou;
                        pouToAdd.Language = parentPou.Language;
                        pouToAdd.CustomFBD = parentPou.CustomFBD;
                        pouToAdd.IsIec61499 = parentPou.IsIec61499;
                        pouToAdd.Order = xChild.Order;

                        provider.Pous.BindingList.Add(pouToAdd);
                        xChild.Import(pouToAdd, options);
                    }
                    catch (ArgumentException e)
                    {
                        // On an ArgumentException the loop reports and moves on. If a POU with the
                        // child's name is in the list, it is removed. Otherwise the new POU is
                        // detached from the parent, and an empty name turns the message into the
                        // duplicated-name text.
                        var pouToRemove = provider.Pous.OfType<Isa5Pou>().FirstOrDefault(p => p.Name == sChildName);
                        string sMessage = e.Message;
                        if (pouToRemove != null)
                        {
                            provider.Pous.BindingList.Remove(pouToRemove);
                        }
                        else
                        {
                            pouToAdd.Parent = null;
                            if (string.IsNullOrEmpty(pouToAdd.Name))
                            {
                                sMessage = Validation.DuplicatedPouName;
                            }
                        }
                        // The error text combines the child's name and the reason, and is
                        // collected in the options' messages rather than rethrown.
                        options.Messages.Add(string.Format(ImportExport.XMLImportError, sChildName, sMessage));
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Removes Pous in a container.
        /// </summary>
        /// <param name="pouToClean">the parent pou.</param>
        /// <param name="options">the import options.</param>
        public void Clean(Isa5Pou pouToClean, ImportOptions options)
        {
            // Removes model children whose names, compared ignoring case, match no non-excluded
            // XML entry. A parent without a child collection is left alone.
            var provider = pouToClean as IAcfPouCollectionProvider;
            if (provider == null)
            {
                return;
            }
            // Walks backwards so that RemoveAt does not shift indices not yet visited. With three
            // children, removing index 2 leaves indices 0 and 1 where they were.
            for (int i = provider.Pous.Count - 1; i >= 0; i--)
            {
                // The filtered entry sequence is evaluated again for every child. An excluded
                // entry therefore does not keep its model child alive.
                if (!Collection.Where(c => !c.IsExcluded).Any(xPou => xPou.Name.Equals(provider.Pous[i].Name, StringComparison.OrdinalIgnoreCase)))
                {
                    provider.Pous.RemoveAt(i);
                }
            }
        }
        #endregion
    }
}
