/*
 * Packages a project data set for import and export. Rows of the project, its configurations, user
 * data types and POUs are registered as targets of an AcfDataBox and handed out as element
 * wrappers. The constructor connects three hooks of the base class. RowBoxed goes to AnyRowBoxed,
 * which initializes the child collections of each boxed element and stores POU bodies and linked
 * documents as annexes. CanAddRow goes to CanAddAnyRow, which filters rows by type, and
 * RootElementAdded starts with a no-op handler. GetWrapper and GetWrappedRow map rows and wrappers
 * in both directions, and annexes are later looked up by row identifier.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Control;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.DataImport;
using ZalveLia.Acf.DataImport.FilePersistence;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.Acf.Core.DistributedComponents;

namespace ZalveLia.ObviFen.DataImport
{
    [Serializable]
    public class Isa5DataBox : AcfDataBox
    {
        /// <summary>
        /// The data set passed to the constructor, which is also given to the base class.
        /// GetAnnexedDataCore compares a row's data set with it by reference to decide whether the
        /// row's identifier must be remapped.
        /// </summary>
        private readonly ProjectStructure _projectStructure;
        /// <summary>
        /// Handler list behind RootElementAdded. It is not serialized, so it holds only handlers
        /// attached in this process. The constructor adds NoAction so the direct invoke in
        /// AnyRowBoxed has a target.
        /// </summary>
        [NonSerialized]
        private Action<IAcfElement, IAcfElement> _rootElementAdded;
        /// <summary>
        /// Maps identifiers of rows from a foreign data set to their identifiers in this box. It is
        /// not serialized and is created on first use by NewIds. This class only reads it, in
        /// GetAnnexedDataCore.
        /// </summary>
        [NonSerialized]
        private Dictionary<AcfDataTableRowIdentifier, AcfDataTableRowIdentifier> _newIds;

        /// <summary>
        /// The same ProjectStructure serves as the schema source through the static Schema and as
        /// the box's data through skeleton.
        /// </summary>
        internal Isa5DataBox(ProjectStructure skeleton)
            : base(ProjectStructure.Schema, skeleton)
        {
            this._projectStructure = skeleton;

            // Including the schema and using the binary remoting format make the data set carry
            // its own schema when the serializable box is serialized.
            this._projectStructure.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            this._projectStructure.RemotingFormat = System.Data.SerializationFormat.Binary;

            this.RowBoxed += this.AnyRowBoxed;
            // Subscribing NoAction keeps _rootElementAdded non-null, because AnyRowBoxed invokes
            // it without a null check.
            this.RootElementAdded += NoAction;
            this.CanAddRow += this.CanAddAnyRow;
        }

        /// <summary>
        /// Lazily creates the map, so a box that was never asked for it allocates nothing.
        /// </summary>
        internal Dictionary<AcfDataTableRowIdentifier, AcfDataTableRowIdentifier> NewIds
        {
            get
            {
                if (this._newIds == null)
                    this._newIds = new Dictionary<AcfDataTableRowIdentifier, AcfDataTableRowIdentifier>();

                return this._newIds;
            }
        }

        /// <summary>
        /// Forwards subscriptions to _rootElementAdded, which AnyRowBoxed raises with the boxed
        /// element and null.
        /// </summary>
        public event Action<IAcfElement, IAcfElement> RootElementAdded
        {
            add { this._rootElementAdded += value; }
            remove { this._rootElementAdded -= value; }
        }


        /// <summary>
        /// Dispatches on the concrete row type, and the first matching test decides. Rows of any
        /// unlisted type are allowed. Only POU rows and binding group rows can be refused by the
        /// code here. The other per-type checks return true and exist as overridable hooks.
        /// </summary>
        public virtual bool CanAddAnyRow(System.Data.DataRow row)
        {
            if (row is ProjectStructure.POUsRow)
                return this.CanAddPOUsRow((ProjectStructure.POUsRow)row);
            if (row is ProjectStructure.ExportedBindingGroupsRow)
                return this.CanAddExportedBindingGroupRow((ProjectStructure.ExportedBindingGroupsRow)row);
            if (row is ProjectStructure.ImportedBindingGroupsRow)
                return this.CanAddImportedBindingGroupRow((ProjectStructure.ImportedBindingGroupsRow)row);
            if (row is ProjectStructure.ExportedBindingVarsRow)
                return this.CanAddExportedBindingVarsRow((ProjectStructure.ExportedBindingVarsRow)row);
            if (row is ProjectStructure.ImportedBindingVarsRow)
                return this.CanAddImportedBindingVarsRow((ProjectStructure.ImportedBindingVarsRow)row);
            if (row is ProjectStructure.Instance_of_Exported_VarNetParaRow)
                return this.CanAddInstanceOfExportedVarNetParaRow((ProjectStructure.Instance_of_Exported_VarNetParaRow)row);
            if (row is ProjectStructure.Instance_of_ResNetParaRow)
                return this.CanAddInstanceOfResNetParaRow((ProjectStructure.Instance_of_ResNetParaRow)row);
            return true;
        }

        /// <summary>
        /// Forwards to CanAddAnyRow, so an override of either method changes the same filter.
        /// </summary>
        protected virtual bool CanAddRowCore(System.Data.DataRow row)
        {
            return this.CanAddAnyRow(row);
        }

        /// <summary>
        /// Refuses the group as soon as one of its exported binding variable rows has Is1499 set. A
        /// group with no variable rows is allowed.
        /// </summary>
        protected virtual bool CanAddExportedBindingGroupRow(ProjectStructure.ExportedBindingGroupsRow row)
        {
            foreach (var exportRow in row.GetExportedBindingVarsRows())
            {
                if (exportRow.Is1499)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same rule as for exported groups, written with Any: one imported variable row with
        /// Is1499 set refuses the whole group.
        /// </summary>
        protected virtual bool CanAddImportedBindingGroupRow(ProjectStructure.ImportedBindingGroupsRow row)
        {
            if (row.GetImportedBindingVarsRows().Any(r => r.Is1499))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Overridable hooks that accept every row of their type.
        /// </summary>
        protected virtual bool CanAddExportedBindingVarsRow(ProjectStructure.ExportedBindingVarsRow row)
        {
            return true;
        }
        protected virtual bool CanAddImportedBindingVarsRow(ProjectStructure.ImportedBindingVarsRow row)
        {
            return true;
        }
        protected virtual bool CanAddInstanceOfExportedVarNetParaRow(ProjectStructure.Instance_of_Exported_VarNetParaRow row)
        {
            return true;
        }

        protected virtual bool CanAddInstanceOfResNetParaRow(ProjectStructure.Instance_of_ResNetParaRow row)
        {
            return true;
        }

        /// <summary>
        /// Two refusal rules are checked in order. A row with a non-null RefOriginalPOU above zero
        /// and a name starting with two underscores is refused silently. For example,
        /// RefOriginalPOU 5 with the name "__x" gives false and prints nothing. AddTargetProjectRow
        /// skips POUs by the same test. Otherwise, a row with Is1499 set and RefPOUtype 1 is
        /// refused, and its name is printed to the output pane.
        /// </summary>
        protected virtual bool CanAddPOUsRow(ProjectStructure.POUsRow row)
        {
            bool allowed = true;

            if (!row.IsRefOriginalPOUNull() && row.RefOriginalPOU > 0 && row.Name.StartsWith("__"))
                allowed = false;
            else if (row.Is1499 && row.RefPOUtype == 1)
            {
                allowed = false;
                AcfOutputUtility.OutputService.PrintToOutputWindow(string.Format(ImportExport.MessageInvalidSourceElement, row.Name), ImportExport.OutputWindowPaneName);
            }

            return allowed;
        }

        /// <summary>
        /// Add a new root element
        /// </summary>		
        public IAcfElement AddRootElement(IAcfElement element)
        {
            // Locking on the box serializes this method with AddNewEmbeddedDocumentAnnex on the
            // same instance.
            lock (this)
            {
                var row = GetWrappedRow(element);

                // Elements that GetWrappedRow cannot map, including proxies whose Remote is not an
                // element, end here with ArgumentException.
                if (row == null)
                    throw new ArgumentException("The expected argument is not a row wrapper", "element");

                DataRow targetRow;

                // Project rows take the full path or the reduced path, depending on a feature
                // permission.
                if (row is ProjectStructure.ProjectRow)
                {
                    bool targetMatch = true;
                    // If the element offers no services or no feature matrix, targetMatch stays
                    // true and the full AddTargetProjectRow path is used.
                    var serviceProvider = element as IAcfServiceProviderElement;
                    if (serviceProvider != null)
                    {
                        IAcfFeatureMatrix fm = serviceProvider.GetService(typeof(SAcfFeatureMatrix)) as IAcfFeatureMatrix;
                        if (fm != null)
                        {
                            IAcfGlobalFeatureMatrix globalMatrix = fm.GetGlobalFeatureMatrix();

                            // Builds a read-only permission for the "Import Target Mismatch"
                            // feature under the package guid. If it is not granted, only the
                            // reduced content is added.
                            IAcfId id = globalMatrix.New(Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "Import Target Mismatch");

                            IAcfFeaturePermission permissionContentData = globalMatrix.New(id, AcfFeaturePermissionAccess.ReadOnly);

                            if (!permissionContentData.IsAllowed())
                            {
                                targetMatch = false;
                            }
                        }
                    }

                    if(targetMatch)
                        targetRow = AddTargetProjectRow((ProjectStructure.ProjectRow)row);
                    else
                        targetRow = AddTargetProjectRowReduce((ProjectStructure.ProjectRow)row);
                }
                else if (Isa5Settings.Current.ExportDataTypesWithExportDevice
                  && row is ProjectStructure.ConfigurationsRow)            
                    targetRow = AddTargetDeviceWithUserDataTypes((ProjectStructure.ConfigurationsRow)row);
                else
                    targetRow = this.AddTarget(row);

                // The row returned is the one found in this box's data set. GetWrapper gives null
                // for row types it does not map.
                return GetWrapper(targetRow);
            }
        }

        /// <summary>
        /// Adds an additional embedded document annex.
        /// </summary>
        public AcfDataAnnex AddNewEmbeddedDocumentAnnex(DataRow definitionRow, Type bodyType, object body, string documentExtension)
        {
            // Shares the instance lock with AddRootElement.
            lock (this)
            {
                var annex = new Isa5EmbeddedDocumentAnnex();
                // The annex is keyed by the identifier of the definition row. GetAnnexedDataCore
                // matches annexes on this Definition value.
                annex.Definition = AcfDataLocalization.MakeIdentifier(definitionRow);
                annex.BodyType = bodyType;
                annex.Body = body;
                annex.DocumentExtension = documentExtension;
                this.AddAnnex(annex);
                return annex;
            }
        }

        /// <summary>
        /// Parameter and symbol rows return the proxy of their wrapper, and the other listed row
        /// types return the wrapper itself. Any other row type, for example a ProgramsRow, gives
        /// null.
        /// </summary>
        public static IAcfElement GetWrapper(DataRow row)
        {
            if (row is ProjectStructure.Functions_and_FB_ParametersRow functions_and_FB_ParametersRow)
                return functions_and_FB_ParametersRow.GetWrapper().GetProxy();
            if (row is ProjectStructure.SymbolsRow symbolsRow)
                return symbolsRow.GetWrapper().GetProxy();
            if (row is ProjectStructure.POUsRow pOUsRow)
                return pOUsRow.GetWrapper();
            if (row is ProjectStructure.ResourcesRow resourcesRow)
                return resourcesRow.GetWrapper();
            if (row is ProjectStructure.ConfigurationsRow configurationsRow)
                return configurationsRow.GetWrapper();
            if (row is ProjectStructure.ProjectRow projectRow)
                return projectRow.GetWrapper();
            if (row is ProjectStructure.Definition_typeRow definition_typeRow)
                return definition_typeRow.GetWrapper();
            if (row is ProjectStructure.TargetRow targetRow)
                return targetRow.GetWrapper();
            if (row is ProjectStructure.DefinesRow definesRow)
                return definesRow.GetWrapper();
            if (row is ProjectStructure.Instance_of_user_defined_system_variablesRow instance_of_user_defined_system_variablesRow)
                return instance_of_user_defined_system_variablesRow.GetWrapper();
            if (row is ProjectStructure.Instance_of_InterruptRow instance_of_InterruptRow)
                return instance_of_InterruptRow.GetWrapper();
            return null;
        }

        public static DataRow GetWrappedRow(IAcfElement element)
        {
            // A proxy is unwrapped through Remote first. If Remote is not an IAcfElement, element
            // becomes null and the method returns null.
            if (element is IIsa5Proxy proxy)
                element = proxy.Remote as IAcfElement;

            if (element == null)
                return null;

            // Library elements map to their project row and POUs to their POU row. Any unlisted
            // element type gives null.
            switch (element)
            {
                case Isa5Parameter _:
                    return ((Isa5Parameter)element).GetRow();
                case Isa5Symbol _:
                    return ((Isa5Symbol)element).GetRow();
                case Isa5Pou _:
                    return ((Isa5Pou)element).GetPouRow();
                case Isa5Resource _:
                    return ((Isa5Resource)element).GetRow();
                case Isa5Target _:
                    return ((Isa5Target)element).GetRow();
                case Isa5DefinitionType _:
                    return ((Isa5DefinitionType)element).GetRow();
                case Isa5Configuration _:
                    return ((Isa5Configuration)element).GetRow();
                case Isa5Library _:
                    return ((Isa5Library)element).GetProjectRow();
                case Isa5DefinedWord _:
                    return ((Isa5DefinedWord)element).GetRow();
                case Isa5ResourceUserSystemVariable _:
                    return (element as Isa5ResourceUserSystemVariable).GetRow();
                case Isa5ResourceInterrupt _:
                    return (element as Isa5ResourceInterrupt).GetRow();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Runs as an iterator, so each wrapper is prepared only when the caller reaches it. Null
        /// target rows are skipped. A row type GetWrapper cannot map throws NotSupportedException
        /// through GetRootElementWrapper.
        /// </summary>
        protected override IEnumerable<IAcfElement> GetRootElementsCore()
        {
            foreach (var row in base.GetTargetRows())
            {
                if (row == null)
                    continue;
                var wrapper = GetRootElementWrapper(row);

                // Outer collections are initialized up the aggregator chain before the wrapper's
                // thread elements are gathered.
                InitializeWrapperOuterCollections(wrapper);
                var passwordSuspendableElements = wrapper.GetThreadElements<IIsa5SuspendablePasswordProvider>();

                if (passwordSuspendableElements != null)
                {
                    foreach (var element in passwordSuspendableElements)
                    {
                        // Every password-suspendable element found under the wrapper is marked as
                        // suspended before the wrapper is handed out.
                        element.IsPasswordSuspended = true;
                    }
                }

                yield return wrapper;
            }
        }

        protected override void AddAnnexedDataCore(IAcfElement element, object data)
        {
            DataRow row = this.ValidateElementWrapper(element);
            // Stored with BodyType object, which is the type GetAnnexedDataCore passes through
            // unchanged.
            this.AddNewAnnex(row, typeof(object), data);
        }

        /// <summary>
        /// Because this is an iterator, the ArgumentException from ValidateElementWrapper is raised
        /// on the first MoveNext, not at the call.
        /// </summary>
        protected override IEnumerable<object> GetAnnexedDataCore(IAcfElement element)
        {
            DataRow row = this.ValidateElementWrapper(element);
            AcfDataTableRowIdentifier identifier = AcfDataLocalization.MakeIdentifier(row);

            // A row from another data set has its identifier replaced by the NewIds entry when one
            // exists. Otherwise the original identifier is used for matching.
            if (!ReferenceEquals(row.Table.DataSet, this._projectStructure))
            {
                AcfDataTableRowIdentifier newId;
                if (this.NewIds.TryGetValue(identifier, out newId))
                    identifier = newId;
            }

            foreach (var annex in this.GetAnnexes())
            {
                if (!annex.Definition.Equals(identifier))
                    continue;

                // Handling stored MLGE diagram information
                var embededAnnex = annex as Isa5EmbeddedDocumentAnnex;

                // An embedded annex is converted only when it has a byte array body, the element
                // is a POU, and the extension is ".acfmlge" in any letter case.
                if (embededAnnex != null && embededAnnex.Body is byte[] && element is IAcfPou
                    && ".acfmlge".Equals(embededAnnex.DocumentExtension, StringComparison.OrdinalIgnoreCase))
                {
                    var pou = (IAcfPou)element;

                    var annexedAuxillaryUserMlgeGuid
                        = new Guid("BF5B1617-9A63-419F-92D5-BBB889F64D19");

                    // The annexed data is created under a fixed guid and filled with a FileContent
                    // serialized by BinaryFormatter. For a POU named Main, the file name becomes
                    // "Main.acfmlge".
                    IAcfAnnexedData annexedData = this.CreateAnnexedData(annexedAuxillaryUserMlgeGuid);

                    FileContent annexedTypedData = new FileContent();

                    annexedTypedData.Content = (byte[])embededAnnex.Body;
                    annexedTypedData.FileExtension = embededAnnex.DocumentExtension;
                    annexedTypedData.FileName = pou.Name + ".acfmlge";

                    var binaryFormatter = new BinaryFormatter();

                    annexedData.SetData(binaryFormatter, annexedTypedData);

                    yield return annexedData;
                }
                else
                {
                    // Other annexes are yielded only when BodyType is object. POU body annexes
                    // (typed Isa5PouBody) and embedded documents with other extensions (typed
                    // IAcfDocumentData) are not returned here.
                    if (annex.BodyType == typeof(object))
                        yield return annex.Body;
                }
            }
        }

        /// <summary>
        /// Shared guard for the annex methods: it turns an unmappable element into
        /// ArgumentException instead of a null row.
        /// </summary>
        private DataRow ValidateElementWrapper(IAcfElement element)
        {
            DataRow row = GetWrappedRow(element);
            if (row == null)
                throw new ArgumentException("The specified element is not an element wrapper.", "element");

            return row;
        }

        /// <summary>
        /// Turns GetWrapper's null into NotSupportedException, so root enumeration never yields
        /// null.
        /// </summary>
        private static IAcfElement GetRootElementWrapper(DataRow row)
        {
            IAcfElement result = GetWrapper(row);
            if (result != null)
                return result;

            throw new NotSupportedException();
        }

        /// <summary>
        /// Walks upward recursively. Each collection item initializes its outer collection, then
        /// the collection's aggregator is processed the same way. The walk stops at an element that
        /// is not a collection item or at a null aggregator.
        /// </summary>
        private static void InitializeWrapperOuterCollections(IAcfPart element)
        {
            var wrapper = element as IIsa5CollectionItem;

            if (wrapper == null)
                return;

            IAcfCollection collection = wrapper.InitializeOuterCollectionIfNecessary();

            if (collection.Aggregator != null)
                InitializeWrapperOuterCollections(collection.Aggregator);
        }

        /// <summary>
        /// Placeholder handler that keeps the event field non-null.
        /// </summary>
        private static void NoAction(IAcfElement notUsed, IAcfElement notUsed2)
        {
        }

        /// <summary>
        /// Reduced import data container information because import target is not the same product version
        /// </summary>
        public DataRow AddTargetProjectRowReduce(ProjectStructure.ProjectRow projectRow)
        {
            // Unlike AddTargetProjectRow, this path does no merge. The project is registered as a
            // target and the boxed event is raised, then the selected rows are added one by one
            // through AddRow with a shared schema info.
            ProjectStructure dataSet = (ProjectStructure)projectRow.Table.DataSet;

            AcfDataTableRowIdentifier projectIdentifier = AcfDataLocalization.MakeIdentifier(projectRow);
            Targets.Add(projectIdentifier);
            InvokeRowBoxedEvent(projectRow);

            AcfDataTableSchemaInfo schema = new AcfDataTableSchemaInfo();

            // Every library row is added, as are every definition type row and every defines row
            // below.
            foreach (ProjectStructure.LibrariesRow libRow in dataSet.Libraries)
            {
                AddRow(schema, libRow, AcfDataForeignKeyConstraintAttribute.IsReferenceable);
            }

            // user data types are included even in the reduced export
            foreach (ProjectStructure.Definition_typeRow row in dataSet.Definition_type)
            {
                AddRow(schema, row, AcfDataForeignKeyConstraintAttribute.IsReferenceable);
            }

            // defined words are included even in the reduced export
            foreach (ProjectStructure.DefinesRow definesRow in dataSet.Defines)
            {
                AddRow(schema, definesRow, AcfDataForeignKeyConstraintAttribute.IsReferenceable);
            }

            // simulator is included even in the reduced export
            ProjectStructure.TargetRow targetRow =
                dataSet.Target.FirstOrDefault(t =>
                    string.Equals(t.Name, "SIMULATOR", StringComparison.OrdinalIgnoreCase));

            if (targetRow != null)
            {
                AddRow(schema, targetRow, AcfDataForeignKeyConstraintAttribute.IsReferenceable);
            }

            // Only configurations that hang under this project row are added, not every
            // configuration in the data set.
            ProjectStructure.ConfigurationsRow[] configurationRows = projectRow.GetConfigurationsRows();

            foreach (ProjectStructure.ConfigurationsRow configurationRow in configurationRows)
            {
                AddRow(schema, configurationRow, AcfDataForeignKeyConstraintAttribute.IsReferenceable);
            }
            // The identifier is resolved against this box's DataSet, so the returned row is the
            // copy held here.
            return projectIdentifier.FindDataRow(DataSet);
        }

        public DataRow AddTargetProjectRow(ProjectStructure.ProjectRow projectRow)
        {
            ProjectStructure dataSet = (ProjectStructure)projectRow.Table.DataSet;
            // Merges the whole source data set, overwriting current values because preserveChanges
            // is false. MissingSchemaAction.Error makes the merge throw if the source has tables
            // or columns the target schema lacks.
            this._projectStructure.Merge(dataSet, false, System.Data.MissingSchemaAction.Error);
            AcfDataTableRowIdentifier projectIdentifier = AcfDataLocalization.MakeIdentifier(projectRow);
            Targets.Add(projectIdentifier);
            InvokeRowBoxedEvent(projectRow);
            // The rows passed to AnyRowBoxed come from the source data set, in this order:
            // libraries, configurations, resources, POUs, programs, then function blocks.
            foreach (ProjectStructure.LibrariesRow library in dataSet.Libraries)
            {
                this.AnyRowBoxed(library);
            }
            foreach (ProjectStructure.ConfigurationsRow configuration in dataSet.Configurations)
            {
                this.AnyRowBoxed(configuration);
            }
            foreach (ProjectStructure.ResourcesRow resource in dataSet.Resources)
            {
                this.AnyRowBoxed(resource);
            }
            foreach (ProjectStructure.POUsRow pou in dataSet.POUs)
            {
                // Same skip rule as CanAddPOUsRow: a POU with a positive RefOriginalPOU and a name
                // starting with two underscores is not boxed.
                if (!pou.IsRefOriginalPOUNull() && pou.RefOriginalPOU > 0 && pou.Name.StartsWith("__"))
                    continue;
                this.AnyRowBoxed(pou);
            }
            foreach (ProjectStructure.ProgramsRow program in dataSet.Programs)
            {
                this.AnyRowBoxed(program);
            }
            foreach (ProjectStructure.Function_blocksRow functionBlock in dataSet.Function_blocks)
            {
                this.AnyRowBoxed(functionBlock);
            }
            return projectIdentifier.FindDataRow(this.DataSet);
        }


        private DataRow AddTargetDeviceWithUserDataTypes(ProjectStructure.ConfigurationsRow configRow)
        {
            ProjectStructure dataSet = (ProjectStructure)configRow.Table.DataSet;
            // The configuration is registered as a target first. The rows added below travel with
            // it.
            AcfDataTableRowIdentifier configIdentifier = AcfDataLocalization.MakeIdentifier(configRow);
            Targets.Add(configIdentifier);
            InvokeRowBoxedEvent(configRow);

            AcfDataTableSchemaInfo projectContent = new AcfDataTableSchemaInfo();

            // Only definition type rows that are not deleted and have a non-null RefTypeAccess
            // equal to 1 are taken. A row with RefTypeAccess 2 or null is left out.
            var userDataTypes = dataSet.Definition_type.Where(r => r.RowState != DataRowState.Deleted
                     && !r.IsRefTypeAccessNull()
                     && r.RefTypeAccess == 1);

            foreach (ProjectStructure.Definition_typeRow row in userDataTypes)
            {
                AddRow(projectContent, row, AcfDataForeignKeyConstraintAttribute.IsReferenceable);
            }

            // The same filter applies to defines rows, so only entries with RefTypeAccess 1 are
            // exported with the device.
            var publicSymbols = dataSet.Defines.Where(r => r.RowState != DataRowState.Deleted
                             && !r.IsRefTypeAccessNull()
                             && r.RefTypeAccess == 1);

            foreach (ProjectStructure.DefinesRow definesRow in publicSymbols)
            {
                AddRow(projectContent, definesRow, AcfDataForeignKeyConstraintAttribute.IsReferenceable);
            }

            // The configuration row itself is added last, after the types and defines it may
            // reference.
            AddRow(projectContent, configRow, AcfDataForeignKeyConstraintAttribute.IsReferenceable);
            return configIdentifier.FindDataRow(DataSet);
        }

        private void AddNewPouBodyAnnex(Isa5Pou pou)
        {
            // A POU whose document is not an Isa5PouBodyDocument gets no body annex.
            Isa5PouBodyDocument document = ((AcfElement)pou).Document as Isa5PouBodyDocument;

            if (document == null)
                return;

            // An initialized, dirty document supplies its in-memory content, so unsaved edits are
            // exported. Otherwise the content is produced from the POU's physical file path.
            if (document.IsPouBodyInitialized() && document.IsDirty)
                this.AddNewAnnex(pou.GetPouRow(), typeof(Isa5PouBody), document.CreateDocumentContent());
            else
                this.AddNewAnnex(pou.GetPouRow(), typeof(Isa5PouBody), document.GetDocumentContentInternal(pou, (FileInfo)pou.GetFileSystemPath(AcfFileSystemBindingKind.Physical)));
        }

        private void AddNewPouLinkedDocumentAnnexes(Isa5Pou pou)
        {
            IEnumerable<string> essentialExtensions = pou.GetEssentialLinkedDocumentExtensions();

            foreach (string documentExtension in essentialExtensions)
            {
                // The factory is looked up for each extension. Extensions with no
                // Isa5DocumentFactory or no existing document are skipped.
                Isa5DocumentFactory factory = ((AcfElement)pou).DocumentFactory as Isa5DocumentFactory;

                if (factory == null)
                    continue;

                IAcfDocumentInfo info = factory.GetDocumentInfoCore(documentExtension);

                if (!info.Exists)
                    continue;

                byte[] body;

                using (var stream = info.Open(FileAccess.Read))
                {
                    // Streams of 268435455 bytes or more are skipped, so the checked cast to int
                    // below cannot overflow.
                    if (stream.Length >= 268435455L)
                        continue;

                    body = new byte[stream.Length];
                    stream.Read(body, 0, checked((int)stream.Length));
                }

                // The raw bytes are stored with BodyType IAcfDocumentData under the extension.
                // GetAnnexedDataCore converts ".acfmlge" bodies of this kind.
                this.AddNewEmbeddedDocumentAnnex(pou.GetPouRow(), typeof(IAcfDocumentData), body, documentExtension);
            }
        }

        protected virtual void AnyRowBoxed(DataRow row)
        {
            // Detached and deleted rows are ignored. No wrapper is built for them and no event is
            // raised.
            if (row.RowState == DataRowState.Detached || row.RowState == DataRowState.Deleted)
                return;

            bool elementAdded = false;
            // Row types that GetWrapper does not map give null, so none of the branches below runs
            // for them.
            IAcfElement element = GetWrapper(row);

            if (element is Isa5Library)
            {
                this.LibraryBoxed((Isa5Library)element);
                elementAdded = true;
            }
            else if (element is Isa5Configuration)
            {
                this.ConfigurationBoxed((Isa5Configuration)element);
                elementAdded = true;
            }
            else if (element is Isa5Resource)
            {
                this.ResourceBoxed((Isa5Resource)element);
                elementAdded = true;
            }
            else if (element is Isa5Program)
            {
                this.ProgramBoxed((Isa5Program)element);
                // POUs of any kind raise RootElementAdded only when their category is
                // StructuredBodied.
                elementAdded = ((Isa5Program)element).Category == AcfPouCategory.StructuredBodied;
            }
            else if (element is Isa5FunctionBlock)
            {
                this.FunctionBlockBoxed((Isa5FunctionBlock)element);
                elementAdded = ((Isa5FunctionBlock)element).Category == AcfPouCategory.StructuredBodied;
            }
            else if (element is Isa5Pou)
            {
                this.PouBoxed((Isa5Pou)element);
                elementAdded = ((Isa5Pou)element).Category == AcfPouCategory.StructuredBodied;
            }
            else if (element is Isa5VariableProxy)
            {
                VariableBoxed((Isa5VariableProxy)element);
            }

            // Libraries, configurations and resources always raise the event. Variables never do.
            if (elementAdded)
                this._rootElementAdded(element, null);
        }

        protected virtual void LibraryBoxed(Isa5Library library)
        {
            // Makes sure the library's configurations are loaded when it is boxed.
            library.InitializeConfigurationsIfNecessary();
        }

        protected virtual void ConfigurationBoxed(Isa5Configuration configuration)
        {
            // Makes sure the configuration's resources are loaded when it is boxed.
            configuration.InitializeResourcesIfNecessary();
        }

        protected virtual void ResourceBoxed(Isa5Resource resource)
        {
            // Loads the resource's POUs, variables and data types when it is boxed.
            resource.InitializePousIfNecessary();
            resource.InitializeVariablesIfNecessary();
            resource.InitializeDataTypesIfNecessary();
        }

        /// <summary>
        /// Variables are initialized for every POU. The body annex and the essential linked
        /// document annexes are added only for structured-bodied POUs.
        /// </summary>
        protected virtual void PouBoxed(Isa5Pou pou)
        {
            pou.InitializeVariablesIfNecessary();

            if (pou.Category == AcfPouCategory.StructuredBodied)
            {
                this.AddNewPouBodyAnnex(pou);

                // add the essential linked documents
                this.AddNewPouLinkedDocumentAnnexes(pou);
            }
        }

        protected virtual void ProgramBoxed(Isa5Program program)
        {
            // Sub-programs are initialized before the common POU handling runs.
            program.InitializeSubProgramsIfNecessary();
            this.PouBoxed(program);
        }

        protected virtual void FunctionBlockBoxed(Isa5FunctionBlock functionBlock)
        {
            // Sub-function blocks are initialized before the common POU handling runs.
            functionBlock.InitializeSubFunctionBlocksIfNecessary();
            this.PouBoxed(functionBlock);
        }

        /// <summary>
        /// Overridable hook for boxed variable proxies. It does nothing here.
        /// </summary>
        protected virtual void VariableBoxed(Isa5VariableProxy variable) { }
    }
}
