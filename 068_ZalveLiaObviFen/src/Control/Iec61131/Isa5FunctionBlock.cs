/*
 * Represents an IEC 61131 function block and keeps it in step with its rows in the
 * ProjectStructure data set: a POUs row and a Function_blocks row are added, linked or deleted as
 * the block's parent moves between library, target, resource and parent function block. Child
 * collections are built lazily on first use: nested function blocks from the child Function_blocks
 * rows, a data-type view that mirrors them, and a field view that mirrors Variables. Variables
 * start as the block's parameter rows sorted by direction, followed by one read-only "__"-prefixed
 * system variable per nested block type. A CRC over the block's name and variable types is stored
 * in the Function_blocks row; list and property changes reset it to an all-ones value, and reading
 * CRC or saving the document recomputes it. Adding or removing event inputs and outputs also
 * creates or removes companion "Local_" parameters and "Generate_" defined words.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.Aam.Util;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.TypeConverters;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.DeviceManagement;
using POUsRow = ZalveLia.ObviFen.ProjectStructure.POUsRow;
using Function_blocksRow = ZalveLia.ObviFen.ProjectStructure.Function_blocksRow;
using TargetPOUListRow = ZalveLia.ObviFen.ProjectStructure.TargetPOUListRow;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    /// <summary>
    /// Function block element; it also acts as a data type (its fields are its variables) and as a
    /// container of nested function blocks and their types.
    /// </summary>
    [TypeDescriptionProvider(typeof(TypeDescriptionProviderProxy))]
    [TypeConverter(typeof(ConcreteElementTypeConverter))]
    public class Isa5FunctionBlock : Isa5Pou, IIsa5FunctionBlock
    {
        /// <summary>
        /// Joined to an event input's name with an underscore by GetLocalEventInputName, so event
        /// "Start" gets the companion parameter "Local_Start".
        /// </summary>
        internal const String LocalEventInputPrefix = "Local";

        /// <summary>
        /// Backing Function_blocks row; null until SetFunctionBockRow and again after Detach or
        /// Dispose. GetFunctionBlockRow reads it under SyncRoot, but several members below read the
        /// field directly.
        /// </summary>
        private Function_blocksRow _functionBlockRow;
        /// <summary>
        /// Field view of Variables, built by InitializeFields the first time GetVariablesCore runs
        /// and then kept in step through _fieldsSync.
        /// </summary>
        private IAcfCollection<IAcfField> _fields;
        private Isa5CollectionSync _fieldsSync;
        /// <summary>
        /// Nested function blocks, built on first use from the child rows of _functionBlockRow.
        /// </summary>
        private IAcfCollection<IAcfPou> _subFunctionBlocks;
        /// <summary>
        /// Data-type view of Pous; each entry yields one system variable in
        /// GetInitialSystemVariables.
        /// </summary>
        private IAcfCollection<IAcfDataType> _subFunctionBlockTypes;
        private Isa5CollectionSync _subFunctionBlockTypesSync;
        /// <summary>
        /// Set while MakeCRCSource runs, so a re-entrant call (for example through a variable whose
        /// data type leads back to this block) returns just the name instead of recursing.
        /// </summary>
        private bool _stillMakingCrc;

        /// <summary>
        /// The block listens to its own list, property and saving events to keep the stored CRC
        /// current; Dispose removes the same three handlers.
        /// </summary>
        public Isa5FunctionBlock()
        {
            ListChanged += OnFunctionBlockListChanged;
            PropertyChanged += OnFunctionBlockPropertyChanged;
            DocumentSaving += OnFunctionBlockSaving;
        }

        /// <summary>
        /// Both rows are set under one lock so readers never see a new POU row paired with an old
        /// function block row; Detach passes two nulls.
        /// </summary>
        internal void SetFunctionBockRow(POUsRow pouRow, Function_blocksRow functionBlockRow)
        {
            lock (SyncRoot)
            {
                SetPouRow(pouRow);
                _functionBlockRow = functionBlockRow;
            }
        }

        /// <summary>
        /// Used throughout the attach, detach and CRC code; the result may be null.
        /// </summary>
        internal Function_blocksRow GetFunctionBlockRow()
        {
            lock (SyncRoot)
            {
                return _functionBlockRow;
            }
        }

        /// <summary>
        /// Forces the nested block collection to exist and returns it, the same path the Pous
        /// getter takes.
        /// </summary>
        public IAcfCollection<IAcfPou> InitializeSubFunctionBlocksIfNecessary()
        {
            lock (SyncRoot)
            {
                return GetSubFunctionBlocks();
            }
        }

        /// <summary>
        /// A nested block renamed to "Ramp" makes its parent rename the system variable typed by it
        /// to "__Ramp", keeping the names built in GetInitialSystemVariables correct.
        /// </summary>
        protected override void SetNameCore(String newName)
        {
            base.SetNameCore(newName);

            if (Parent is Isa5FunctionBlock)
            {
                ((Isa5FunctionBlock)Parent).UpdateSystemVariableNames(this);
            }
        }

        /// <summary>
        /// Built on first call; later calls return the cached collection.
        /// </summary>
        private IAcfCollection<IAcfDataType> GetSubFunctionBlockTypes()
        {
            return _subFunctionBlockTypes ?? InitializeSubFunctionBlockTypes();
        }

        /// <summary>
        /// Reading Pous here may itself build the nested block collection. The sync object added
        /// afterwards copies later additions and removals in Pous into this data-type view.
        /// </summary>
        private IAcfCollection<IAcfDataType> InitializeSubFunctionBlockTypes()
        {
            _subFunctionBlockTypes = new Isa5DataTypeCollection(Pous.Cast<IAcfDataType>());

            PostInitializeChild(_subFunctionBlockTypes);

            _subFunctionBlockTypesSync = new Isa5CollectionSync();
            _subFunctionBlockTypesSync.Source = ((INotifyCollectionChanged)Pous);
            _subFunctionBlockTypesSync.Target = (IAcfCollection)_subFunctionBlockTypes;

            return _subFunctionBlockTypes;
        }

        /// <summary>
        /// Child parts and the Variables handler are released only when disposing; the
        /// IsVariablesInitialized check avoids building Variables just to unhook it. References are
        /// cleared in both cases before the base runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ListChanged -= OnFunctionBlockListChanged;
                PropertyChanged -= OnFunctionBlockPropertyChanged;
                DocumentSaving -= OnFunctionBlockSaving;
                DisposePart(_subFunctionBlocks);
                DisposePart(_subFunctionBlockTypes);
                DisposePart(_fields);
                if (IsVariablesInitialized())
                {
                    ((INotifyCollectionChanged)Variables).CollectionChanged -= VariableCollectionChanged;
                }
            }

            _subFunctionBlocks = null;
            _subFunctionBlockTypes = null;
            _fields = null;
            _fieldsSync = null;
            _subFunctionBlockTypesSync = null;
            _functionBlockRow = null;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Setting the current parent again does nothing. Clearing the parent runs the remover
        /// chosen by the old parent's type. A new parent must be of the same concrete type as a
        /// non-null old parent and must map to a setter, else ArgumentException is thrown. Base
        /// runs last so that Parent still names the old owner while its rows are being removed.
        /// </summary>
        protected override void SetParentCore(IAcfElement newParent)
        {
            if (newParent == Parent)
            {
                return;
            }

            if (newParent == null)
            {
                Action<IAcfElement> remover = GetOwnerRemovers(Parent);
                remover(Parent);
            }
            else
            {
                if (Parent != null && Parent.GetType() != newParent.GetType())
                {
                    throw new ArgumentException("Cannot change owner type", "newParent");
                }

                Action<IAcfElement> setter = GetOwnerSetters(newParent);
                if (setter == null)
                {
                    throw new ArgumentException("Invalid hierarchy", "newParent");
                }

                setter(newParent);
            }

            base.SetParentCore(newParent);
        }

        /// <summary>
        /// Returns the action that writes this block's rows into the owner's database; a library
        /// owner adds no rows, and an unknown owner type returns null.
        /// </summary>
        private Action<IAcfElement> GetOwnerSetters(IAcfElement owner)
        {
            if (owner is Isa5Library)
            {
                return element => { };
            }
            else if (owner is Isa5Target)
            {
                return element => AttachToTarget((Isa5Target)element);
            }
            else if (owner is Isa5Resource)
            {
                return element => AttachToResource((Isa5Resource)element);
            }
            else if (owner is Isa5FunctionBlock)
            {
                return element => AttachToFunctionBlock((Isa5FunctionBlock)element);
            }

            return null;
        }

        /// <summary>
        /// Returns the action that takes this block's rows out of the old owner's database; each
        /// path ends in Detach.
        /// </summary>
        private Action<IAcfElement> GetOwnerRemovers(IAcfElement owner)
        {
            if (owner is Isa5Library)
            {
                return element => DetachFromLibrary();
            }
            else if (owner is Isa5Target)
            {
                return element => DetachFromTarget((Isa5Target)element);
            }
            else if (owner is Isa5Resource)
            {
                return element => DetachFromResource();
            }
            else if (owner is Isa5FunctionBlock)
            {
                return element => DetachFromFunctionBlock();
            }

            return null;
        }

        /// <summary>
        /// A POU row that is no longer Detached is already in a table, so the method returns
        /// without adding anything. The POU row is added first, then the function block row linked
        /// to it, then a TargetPOUList row that ties the POU to the target. RefResource 0 leaves it
        /// with no resource.
        /// </summary>
        private void AttachToTarget(Isa5Target target)
        {
            ProjectStructure projectStructure = target.GetDatabase();

            POUsRow pouRow = GetPouRow();
            if (pouRow.RowState != DataRowState.Detached)
                return;

            pouRow.RefResource = 0;

            projectStructure.POUs.AddPOUsRow(pouRow);

            Function_blocksRow functionBlockRow = GetFunctionBlockRow();
            functionBlockRow.POUsRow = pouRow;
            projectStructure.Function_blocks.AddFunction_blocksRow(functionBlockRow);

            TargetPOUListRow targetPOUListRow = projectStructure.TargetPOUList.NewTargetPOUListRow();
            targetPOUListRow.TargetRow = target.GetRow();
            targetPOUListRow.POUsRow = pouRow;
            projectStructure.TargetPOUList.AddTargetPOUListRow(targetPOUListRow);
        }

        /// <summary>
        /// Same guard as AttachToTarget; the POU row is tied to the resource row instead of a
        /// target list entry.
        /// </summary>
        private void AttachToResource(Isa5Resource resource)
        {
            ProjectStructure projectStructure = resource.GetDatabase();

            POUsRow pouRow = GetPouRow();
            if (pouRow.RowState != DataRowState.Detached)
                return;
             
            pouRow.ResourcesRow = resource.GetRow();
            projectStructure.POUs.AddPOUsRow(pouRow);

            Function_blocksRow functionBlockRow = GetFunctionBlockRow();
            functionBlockRow.POUsRow = pouRow;
            projectStructure.Function_blocks.AddFunction_blocksRow(functionBlockRow);
        }

        /// <summary>
        /// The guard here is on the function block row. The row's father becomes the parent block's
        /// row, and the POU row takes the parent's resource so both blocks sit under the same
        /// resource. With no POU row only the father link is set and no row is added.
        /// </summary>
        private void AttachToFunctionBlock(Isa5FunctionBlock functionBlock)
        {
            ProjectStructure projectStructure = functionBlock.GetDatabase();

            Function_blocksRow functionBlockRow = GetFunctionBlockRow();
            if (functionBlockRow.RowState != DataRowState.Detached)
                return;

            functionBlockRow.Function_blocksRowParent = functionBlock.GetFunctionBlockRow();

            POUsRow pouRow = GetPouRow();
            if (pouRow != null)
            {
                pouRow.ResourcesRow = functionBlock.GetPouRow().ResourcesRow;
                projectStructure.POUs.AddPOUsRow(pouRow);
                functionBlockRow.POUsRow = pouRow;
                projectStructure.Function_blocks.AddFunction_blocksRow(functionBlockRow);
            }
        }

        /// <summary>
        /// DataRow.Delete removes a row that was added since the last AcceptChanges and otherwise
        /// marks it Deleted. The function block row is deleted before its POU row, and both
        /// references are then cleared.
        /// </summary>
        private void Detach()
        {
            if (GetFunctionBlockRow() != null)
                GetFunctionBlockRow().Delete();
            if (GetPouRow() != null)
                GetPouRow().Delete();

            SetFunctionBockRow(null, null);
        }

        /// <summary>
        /// The resource reference is cleared before the POU row is deleted.
        /// </summary>
        private void DetachFromResource()
        {
            POUsRow pouRow = GetPouRow();

            if (pouRow != null)
                pouRow.SetRefResourceNull();

            Detach();
        }

        private void DetachFromLibrary()
        {
            Detach();
        }

        /// <summary>
        /// Every TargetPOUList row of this target whose RefPOU matches this POU is deleted before
        /// the block's own rows.
        /// </summary>
        private void DetachFromTarget(Isa5Target target)
        {
            POUsRow pouRow = GetPouRow();

            if (pouRow != null)
            {
                TargetPOUListRow[] targetPOUListRows = target.GetRow().GetTargetPOUListRows();

                IEnumerable<TargetPOUListRow> rows = from TargetPOUListRow row in targetPOUListRows
                                                     where row.RefPOU == pouRow.RefPOUs
                                                     select row;

                foreach (TargetPOUListRow row in rows)
                    row.Delete();
            }

            Detach();
        }

        /// <summary>
        /// The father link is cleared before both rows are deleted.
        /// </summary>
        private void DetachFromFunctionBlock()
        {
            GetFunctionBlockRow().SetRefFatherNull();
            Detach();
        }

        /// <summary>
        /// Reading these collections builds the nested blocks and fields if they do not exist yet.
        /// </summary>
        protected override IEnumerable<IAcfCollection> GetCollectionsCore()
        {
            return base.GetCollectionsCore().
                Concat(GetInnerCollections());
        }

        private IEnumerable<IAcfCollection> GetInnerCollections()
        {
            yield return GetSubFunctionBlocks();
            yield return GetFields();
        }

        /// <summary>
        /// Each child row of the function block row is reached through its POU row's wrapper; with
        /// no function block row the sequence is empty.
        /// </summary>
        private IEnumerable<IAcfPou> GetInitialSubFunctionBlocks()
        {
            if (_functionBlockRow != null)
            {
                Function_blocksRow[] functionBlockRows = _functionBlockRow.GetFunction_blocksRows();

                foreach (Function_blocksRow functionBlockRow in functionBlockRows)
                {
                    POUsRow pouRow = functionBlockRow.POUsRow;
                    yield return pouRow.GetWrapper();
                }
            }
        }

        private IAcfCollection<IAcfPou> CreateInitialSubFunctionBlocks()
        {
            return new Isa5SubFunctionBlockCollection(GetInitialSubFunctionBlocks());
        }

        /// <summary>
        /// The field is assigned before PostInitializeChild runs, so a lookup during that call
        /// finds the same collection.
        /// </summary>
        private IAcfCollection<IAcfPou> InitializeSubFunctionBlocks()
        {
            _subFunctionBlocks = CreateInitialSubFunctionBlocks();

            PostInitializeChild(_subFunctionBlocks);

            return _subFunctionBlocks;
        }

        private IAcfCollection<IAcfPou> GetSubFunctionBlocks()
        {
            return _subFunctionBlocks ?? InitializeSubFunctionBlocks();
        }

        /// <summary>
        /// Parameters come first, system variables after them.
        /// </summary>
        protected override IEnumerable<IAcfVariable> GetInitialVariables()
        {
            return GetInitialParameters().
                Concat(GetInitialSystemVariables());
        }

        /// <summary>
        /// Matches parameter rows that are not Deleted and whose non-null RefPOUs equals this
        /// block's RefPOUs; a block with null RefPOUs matches nothing. List.Sort is not stable, so
        /// parameters with the same direction may not keep their table order. GetProxy runs when
        /// the result is enumerated.
        /// </summary>
        private IEnumerable<IAcfVariable> GetInitialParameters()
        {
            if (_functionBlockRow == null)
                return Enumerable.Empty<IAcfVariable>();

            ProjectStructure projectStructure = this.GetDatabase();

            Function_blocksRow fbRow = GetFunctionBlockRow();

            IEnumerable<Isa5Parameter> parameters =
                from row in projectStructure.Functions_and_FB_Parameters.Where(row => row.RowState != DataRowState.Deleted && !fbRow.IsRefPOUsNull() && !row.IsRefPOUsNull() && row.RefPOUs == fbRow.RefPOUs)
                select row.GetWrapper();

            List<Isa5Parameter> parameterList = parameters.ToList();

            parameterList.Sort(Isa5ParameterDirectionOrdering.CompareByDirection);

            IEnumerable<IAcfVariable> parameterProxys =
                from parameter in parameterList
                select parameter.GetProxy();
            return parameterProxys;
        }

        /// <summary>
        /// One new volatile variable per nested block type, read-only and static, named "__" plus
        /// the type name (nested block "Ramp" gives "__Ramp"). New objects are made on each
        /// enumeration, so callers compare them with Isa5VariableEqualityComparer.
        /// </summary>
        private IEnumerable<IAcfVariable> GetInitialSystemVariables()
        {
            if (_functionBlockRow == null)
                yield break;

            IEnumerable<IAcfDataType> dataTypes = GetSubFunctionBlockTypes();
            foreach (IAcfDataType dataType in dataTypes)
            {
                var isa5SystemVariable = new Isa5VolatileVariable();
                isa5SystemVariable.Name = String.Format("__{0}", dataType.Name);
                isa5SystemVariable.Kind = AcfVariableKind.SystemVariable;
                isa5SystemVariable.DataType = dataType;
                isa5SystemVariable.AccessRights = AcfReadWriteAccess.Read;
                isa5SystemVariable.Modifier = AcfVariableModifier.Static;
                isa5SystemVariable.SetCategory(Isa5VariableCategories.SystemVariable);
                IAcfVariable systemVariable = isa5SystemVariable.GetProxy();
                yield return systemVariable;
            }
        }

        /// <summary>
        /// Only the first system variable typed by the renamed part is renamed; if there is none,
        /// nothing changes.
        /// </summary>
        private void UpdateSystemVariableNames(IAcfNamedPart dataType)
        {
            IAcfVariable sv = Variables.
                              FirstOrDefault(variable => variable.Kind == AcfVariableKind.SystemVariable && variable.DataType == dataType);
            if (sv == null)
                return;
            sv.Name = String.Format("__{0}", dataType.Name);
        }

        /// <summary>
        /// Does nothing until Variables exist. Both lists are filled before Variables changes
        /// because svs is a deferred query over that same collection. Expected system variables
        /// that are missing are added, and present ones no longer expected are removed.
        /// </summary>
        public void UpdateSystemVariables()
        {
            if (!IsVariablesInitialized())
                return;

            lock (Variables.SyncRoot)
            {
                IEnumerable<IAcfVariable> svs = GetVariablesCore().
                                                Where(var => var.Kind == AcfVariableKind.SystemVariable);

                List<IAcfVariable> toAdd = GetInitialSystemVariables().Except(svs, new Isa5VariableEqualityComparer()).ToList();
                List<IAcfVariable> toRemove = svs.Except(GetInitialSystemVariables(), new Isa5VariableEqualityComparer()).ToList();

                foreach (var sv in toAdd)
                    Variables.Add(sv);

                foreach (var sv in toRemove)
                    Variables.Remove(sv);
            }
        }

        public override Boolean SupportsInterrupts
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 0 when there is no row or the father column is null.
        /// </summary>
        public Int32 RefFather
        {
            get
            {
                Function_blocksRow fbRow = GetFunctionBlockRow();
                if (fbRow != null && !fbRow.IsRefFatherNull())
                    return fbRow.RefFather;

                return 0;
            }
        }

        /// <summary>
        /// A nested block keeps its order in the function block row; other blocks use the base
        /// order.
        /// </summary>
        public override Int32 Order
        {
            get
            {
                if (Parent is Isa5FunctionBlock)
                    return _functionBlockRow.Order;

                return base.Order;
            }

            set
            {
                // An unchanged value returns early, except that setting 1 always goes on.
                if (Order == value && Order != 1)
                    return;


                // For a nested block, a denied EditPou feature leaves the order unchanged without
                // an error. The POU row's order is zeroed, so only the function block row holds
                // it.
                if (Parent is Isa5FunctionBlock)
                {
                    AcfElementAndPropertyFeatureArgs args = new AcfElementAndPropertyFeatureArgs(this, "Order");
                    if (!DemandFeature("SetOrder", AcfControlFeatures.EditPou, args))
                        return;

                    NotifyPropertyChanging("Order");
                    _functionBlockRow.Order = value;
                    GetPouRow().Order = 0;
                    NotifyPropertyChanged("Order");
                }
                else
                {
                    base.Order = value;
                }
            }
        }

        /// <summary>
        /// Only for a block with a status other than None and of kind FunctionBlock: each event
        /// input's "Local_" companion parameter found in the new collection has its Bound and New
        /// flags cleared. Only then does the handler that maintains event companions get attached.
        /// </summary>
        protected override IAcfCollection<IAcfVariable> CreateInitialVariables()
        {
            IAcfCollection<IAcfVariable> variables = base.CreateInitialVariables();

            if (Status != AcfElementStatus.None && Kind == AcfPouKind.FunctionBlock)
            {
                foreach (IAcfVariable variable in variables)
                {
                    if (variable.Kind != AcfVariableKind.EventInput3)
                        continue;

                    String localFbName = GetLocalEventInputName(variable.Name);
                    // cannot declare local event variable and parameter with same name
                    Isa5VariableProxy localFBProxy = variables.FirstOrDefault(p => p.Name.Equals(localFbName, StringComparison.CurrentCultureIgnoreCase)) as Isa5VariableProxy;
                    if (localFBProxy != null)
                    {
                        Isa5Parameter parameter = localFBProxy.GetVariable() as Isa5Parameter;
                        if (parameter != null)
                        {
                            parameter.SetStatus(parameter.Status & ~(AcfElementStatus.Bound | AcfElementStatus.New));
                        }
                    }
                }
                ((INotifyCollectionChanged)variables).CollectionChanged += VariableCollectionChanged;
            }

            return variables;
        }

        /// <summary>
        /// Keeps the "Local_" parameters and "Generate_" defined words in step with event inputs
        /// and outputs as Variables changes.
        /// </summary>
        private void VariableCollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (Object newItem in e.NewItems)
                    {
                        IAcfVariable variable = newItem as IAcfVariable;

                        if (variable != null)
                        {
                            switch (variable.Kind)
                            {
                                case AcfVariableKind.EventInput3:
									try
                                    {
                                        // A NotSupportedException while adding the companion is
                                        // ignored, so the event input itself stays. The companion
                                        // is added as a Parameter, so adding it does not run this
                                        // event branch again.
                                        AddLocalEventInputFB(GetLocalEventInputName(variable.Name), true);
                                        break;
                                    }
                                    catch (NotSupportedException)
                                    {
                                        break;
                                    }
                                case AcfVariableKind.EventOutput3:
                                    AddEventOutputDefinedWord(variable.Name);
                                    break;
                            }
                        }
                    }
                    // Jumping to Replace only leaves the switch; C# does not allow falling
                    // through, so Add never runs the Remove branch.
                    goto case NotifyCollectionChangedAction.Replace;
                case NotifyCollectionChangedAction.Remove:
                    foreach (Object oldItem in e.OldItems)
                    {
                        IAcfVariable variable = oldItem as IAcfVariable;

                        if (variable != null)
                        {
                            switch (variable.Kind)
                            {
                                case AcfVariableKind.EventInput3:
                                    RemoveLocalEventInputFB(GetLocalEventInputName(variable.Name));
                                    break;

                                case AcfVariableKind.EventOutput3:
                                    RemoveEventOutputDefinedWord(variable.Name);
                                    break;
                            }
                        }
                    }
                    goto case NotifyCollectionChangedAction.Replace;
                case NotifyCollectionChangedAction.Reset:
                    // Reset carries no old items, so the event outputs still listed in Variables
                    // are scanned and their defined words removed.
                    IAcfVariable[] eventOutputs = (from variable in Variables
                                                   where variable.Kind == AcfVariableKind.EventOutput3
                                                   select variable).
                                                  ToArray();

                    foreach (IAcfVariable eventOutput in eventOutputs)
                        RemoveEventOutputDefinedWord(eventOutput.Name);
                    goto case NotifyCollectionChangedAction.Replace;
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                    break;
            }
        }

        /// <summary>
        /// Cleans up internal dependencies added to elements under <see cref="Isa5FunctionBlock"/>.
        /// </summary>
        public override void InternalDependenciesClear()
        {
            // Defined words shared with other blocks stay, because RemoveEventOutputDefinedWord
            // checks for other users first.
            base.InternalDependenciesClear();

            foreach (IAcfVariable eventOutput in Variables.Where(variable => variable.Kind == AcfVariableKind.EventOutput3))
                RemoveEventOutputDefinedWord(eventOutput.Name);
        }

        /// <summary>
        /// False when there is no row or the column is null. The setter writes the row without a
        /// feature check.
        /// </summary>
        public Boolean ShouldInitializeInstance
        {
            get
            {
                return _functionBlockRow != null && !_functionBlockRow.IsInitInstanceNull() && _functionBlockRow.InitInstance;
            }
            set
            {
                if (ShouldInitializeInstance == value)
                    return;

                _functionBlockRow.InitInstance = value;
            }
        }

        /// <summary>
        /// Returns 32 when the row or column is absent. The setter is ignored without an error if
        /// EditResourceProgram is denied.
        /// </summary>
        public Int32 SFCFactor
        {
            get
            {
                if (_functionBlockRow != null && !_functionBlockRow.IsSFCFactorNull())
                    return _functionBlockRow.SFCFactor;

                return 32;
            }
            set
            {
                if (SFCFactor == value)
                    return;

                if (!DemandFeature("SetSFCFactor", Acf61131Features.EditResourceProgram, AcfFeatureArgs.Empty))
                    return;

                _functionBlockRow.SFCFactor = value;
            }
        }

        /// <summary>
        /// Returns 128 when the row or column is absent; the setter is guarded by the
        /// EditResourceProgram feature, like SFCFactor.
        /// </summary>
        public Int32 SymbolsMonitoringExtraBytes
        {
            get
            {
                if (_functionBlockRow != null && !_functionBlockRow.IsSymbMonExtraBytesNull())
                    return _functionBlockRow.SymbMonExtraBytes;

                return 128;
            }
            set
            {
                if (SymbolsMonitoringExtraBytes == value)
                    return;

                if (!DemandFeature("SetConversionDirection", Acf61131Features.EditResourceProgram, AcfFeatureArgs.Empty))
                    return;

                _functionBlockRow.SymbMonExtraBytes = value;
            }
        }

        /// <summary>
        /// Nested blocks, built under the lock on first read.
        /// </summary>
        public IAcfCollection<IAcfPou> Pous
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetSubFunctionBlocks();
                }
            }
        }

        /// <summary>
        /// Only function blocks can be nested; programs and functions cannot.
        /// </summary>
        public IAcfProgram CreateProgram()
        {
            throw new NotSupportedException();
        }

        public IAcfFunction CreateFunction()
        {
            throw new NotSupportedException();
        }

        public IAcfFunctionBlock CreateFunctionBlock()
        {
            return (IAcfFunctionBlock)CreatePart(typeof(IAcfFunctionBlock));
        }

        /// <summary>
        /// Guid.Empty when there is no row; the setter writes the row directly.
        /// </summary>
        public Guid Guid
        {
            get
            {
                if (GetFunctionBlockRow() == null)
                    return Guid.Empty;

                return GetFunctionBlockRow().s_GUID;
            }
            set
            {
                GetFunctionBlockRow().s_GUID = value;
            }
        }

        /// <summary>
        /// The block is its own POU when used as a data type.
        /// </summary>
        public IAcfPou Pou
        {
            get
            {
                return this;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// With baseName "A_B_12" the greedy group gives base "A_B" and number 12; "A_B_12" is
        /// returned if free, else the loop tries "A_B_1", "A_B_2" and so on. A baseName without a
        /// numeric suffix is kept whole as the base. Without baseName the candidate starts as the
        /// block name plus "_1".
        /// </summary>
        public String GenerateInstanceName(IAcfSymbolicElementTable symbolTable, String baseName)
        {
            String name;
            Int32 index = 1;
            String nameBase = Name;

            if (!String.IsNullOrEmpty(baseName))
            {
                name = baseName;

                // The match is not anchored at the start, so "My-Ramp_3" gives the base "Ramp".
                // ExplicitCapture keeps only the named groups.
                Regex nameRegex = new Regex(@"(?<BaseName>[A-Z_0-9]+)_(?<AutoNumber>\d+$)", RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.Singleline);
                Match match = nameRegex.Match(baseName);

                if (match.Success)
                {
                    nameBase = match.Groups["BaseName"].Value;
                }
                else
                {
                    nameBase = baseName;
                }
            }
            else
            {
                name = nameBase + "_" + index;
            }

            while (symbolTable.Find<IAcfVariable>(name) != null)
            {
                name = nameBase + "_" + index;
                ++index;
            }

            return name;
        }

        /// <summary>
        /// As a data type the block is always complex, of standard type AnyPouInstance, zero length
        /// and read-only.
        /// </summary>
        public Boolean IsComplexType
        {
            get
            {
                return true;
            }
        }

        public AcfStandardDataType StandardDataType
        {
            get
            {
                return AcfStandardDataType.AnyPouInstance;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public Int32 MemoryLength
        {
            get
            {
                return 0;
            }
        }

        public AcfReadWriteAccess AccessRights
        {
            get
            {
                return AcfReadWriteAccess.Read;
            }
        }

        public IAcfValue InitialValue
        {
            get
            {
                // Built fresh on each read from the current fields and their variables' initial
                // values.
                return GetParametersInitialValue();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Reading Fields may build Variables, since the fields are created there.
        /// </summary>
        public IAcfCollection<IAcfField> Fields
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetFields();
                }
            }
        }

        /// <summary>
        /// Relies on GetVariablesCore creating _fields as a side effect.
        /// </summary>
        private IAcfCollection<IAcfField> GetFields()
        {
            if (_fields == null)
                GetVariablesCore();
            return _fields;
        }

        /// <summary>
        /// Each proxy is mapped to its variable's field adapter; the query's cast throws
        /// InvalidCastException for an item that is not an Isa5VariableProxy.
        /// </summary>
        private void InitializeFields(IAcfCollection<IAcfVariable> source)
        {
            IEnumerable<IAcfField> fields = from Isa5VariableProxy proxy in source
                                            select ((Isa5Variable)proxy.GetVariable()).GetFieldAdapter();

            _fields = new Isa5FunctionBlockFieldCollection(fields);

            PostInitializeChild(_fields);

            InitializeFieldsSync(source, _fields);
        }

        /// <summary>
        /// The sync subclass maps each proxy added later to a field adapter, as done here for the
        /// initial items.
        /// </summary>
        private void InitializeFieldsSync(IAcfCollection source, IAcfCollection target)
        {
            _fieldsSync = new Isa5FunctionBlockFieldSync
                          {
                              Source = (INotifyCollectionChanged)source,
                              Target = target
                          };
        }

        /// <summary>
        /// Fields come only from variables.
        /// </summary>
        public IAcfField CreateField()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The result is cached in _HelpLink. System blocks convert the Help column of the row
        /// (empty if null). Other blocks ask the IAcfHelpLinkProvider service with the type and
        /// upper-case name. If that service is missing, the link stays empty and is computed again
        /// on the next read.
        /// </summary>
        public override String HelpLink
        {
            get
            {
                if (String.IsNullOrEmpty(_HelpLink))
                {
                    if (Category == AcfPouCategory.System)
                    {
                        var acfHelpLink = Isa5HelpLinkConverter.GetAcfHelpLink(_functionBlockRow.IsHelpNull() ? String.Empty : _functionBlockRow.Help);
                        _HelpLink = acfHelpLink.HelpLink;
                        _HelpLinkFormat = acfHelpLink.HelpLinkFormat;
                    }
                    else
                    {
                        IAcfHelpLinkProvider provider = (IAcfHelpLinkProvider)GetService(typeof(IAcfHelpLinkProvider));
                        if (provider != null)
                        {
                            _HelpLink = provider.GetHelpLink(GetType(), Name.ToUpper()).HelpLink;
                            _HelpLinkFormat = AcfHelpLinkFormat.Topic;
                        }
                    }
                }
                return _HelpLink;
            }
        }

        /// <summary>
        /// Returns Topic whatever format the HelpLink getter stored.
        /// </summary>
        public override AcfHelpLinkFormat HelpLinkFormat
        {
            get
            {
                return AcfHelpLinkFormat.Topic;
            }
        }

        /// <summary>
        /// The all-ones value stands for "not computed"; reading it computes, stores and returns a
        /// new CRC. Without a row the result is 0.
        /// </summary>
        public Int32 CRC
        {
            get
            {
                Int32 crc = GetCRC();

                if (crc == Isa5CRC32.ToInt(uint.MaxValue))
                    return InitializeCRC();

                return crc;
            }
        }

        /// <summary>
        /// Builds "(Name=(v1=s1)+(v2=s2))" from variables whose data type is an IIsa5DataType,
        /// where each s is that type's own CRC source; other variables are skipped. The finally
        /// clause resets the guard even if a data type throws.
        /// </summary>
        public String MakeCRCSource()
        {
            if (_stillMakingCrc)
            {
                return GetNameCore();
            }

            try
            {
                _stillMakingCrc = true;
                String paramsSource = String.Empty;
                lock (Variables.SyncRoot)
                {
                    foreach (IAcfVariable variable in Variables)
                    {
                        IIsa5DataType dataType = variable.DataType as IIsa5DataType;

                        if (dataType != null)
                        {
                            if (paramsSource != String.Empty)
                                paramsSource += "+";

                            paramsSource += String.Format(CultureInfo.InvariantCulture, "({0}={1})", variable.Name, dataType.MakeCRCSource());
                        }
                    }
                }

                return String.Format("({0}={1})", Name, paramsSource);
            }
            finally
            {
                _stillMakingCrc = false;
            }
        }

        /// <summary>
        /// After SetCRC the stored column is no longer the marker, so reading CRC returns the new
        /// value.
        /// </summary>
        private Int32 InitializeCRC()
        {
            SetCRC();

            return CRC;
        }

        /// <summary>
        /// One outer pair of parentheses is stripped before hashing, so "(Ramp=(In=X))" is stored
        /// and hashed as "Ramp=(In=X)". Source and CRC are written to the row together.
        /// </summary>
        private void SetCRC()
        {
            String source = MakeCRCSource();

            if (source.Length >= 2 && source[0] == '(' && source[source.Length - 1] == ')')
                source = source.Substring(1, source.Length - 2);

            Int32 crc = Isa5CRC32.ToInt(Isa5CRC32.MakeCRC(source));

            SetCRCSource(source);
            SetCRC(crc);
        }

        /// <summary>
        /// Blocks without a parent keep their CRC. Otherwise the source is cleared and the all-ones
        /// marker is stored.
        /// </summary>
        private void InvalidateCRC()
        {
            if (Parent == null)
                return;


            SetCRCSource(String.Empty);
            SetCRC(Isa5CRC32.ToInt(uint.MaxValue));
        }

        /// <summary>
        /// A null CRC column reads as the all-ones marker, so it is computed on first use.
        /// </summary>
        private Int32 GetCRC()
        {
            if (GetFunctionBlockRow() == null)
                return 0;
            if (GetFunctionBlockRow().IsCRCNull())
                return Isa5CRC32.ToInt(uint.MaxValue);
            return GetFunctionBlockRow().CRC;
        }

        private void SetCRC(Int32 crc)
        {
            GetFunctionBlockRow().CRC = crc;
        }

        private void SetCRCSource(String source)
        {
            GetFunctionBlockRow().StrCRC = source;
        }

        /// <summary>
        /// The block cannot create data types of its own; its DataTypes are its nested blocks.
        /// </summary>
        public IAcfArrayType CreateArrayType()
        {
            throw new NotSupportedException();
        }

        public IAcfElementaryType CreateElementaryType()
        {
            throw new NotSupportedException();
        }

        public IAcfEnumType CreateEnumType()
        {
            throw new NotSupportedException();
        }

        public IAcfPouInstanceType CreatePouInstanceType()
        {
            throw new NotSupportedException();
        }

        public IAcfStringType CreateStringType()
        {
            throw new NotSupportedException();
        }

        public IAcfStructureType CreateStructureType()
        {
            throw new NotSupportedException();
        }

        public IAcfCollection<IAcfDataType> DataTypes
        {
            get
            {
                return GetSubFunctionBlockTypes();
            }
        }

        /// <summary>
        /// Any list change on a parented block resets the CRC. Adding or removing a field also
        /// raises DataType, since the block's shape as a data type changed. Reading Fields here may
        /// build the fields.
        /// </summary>
        private void OnFunctionBlockListChanged(Object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            if (Parent == null)
                return;

            InvalidateCRC();

            if (ReferenceEquals(sender, Fields))
            {
                if (e.ListChangedType == System.ComponentModel.ListChangedType.ItemDeleted || e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded)
                    NotifyPropertyChanged("DataType");

                return;
            }
        }

        /// <summary>
        /// InvalidateCRC itself skips unparented blocks. A parameter's DataType change is raised
        /// again as the block's own DataType change.
        /// </summary>
        private void OnFunctionBlockPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            InvalidateCRC();

            if (sender is Isa5Parameter && e.PropertyName.Equals("DataType", StringComparison.InvariantCultureIgnoreCase))
                NotifyPropertyChanged("DataType");
        }

        /// <summary>
        /// Ensures the saved row holds a computed CRC rather than the marker.
        /// </summary>
        private void OnFunctionBlockSaving(Object sender, AcfDocumentSavingEventArgs e)
        {
            if (GetCRC() == Isa5CRC32.ToInt(uint.MaxValue))
                SetCRC();
        }

        /// <summary>
        /// Nested blocks are cleaned after the block itself; each must implement IIsa5Cleanable or
        /// the cast throws.
        /// </summary>
        public override void Clean(Isa5CleanOptions cleanOptions, ICollection<Isa5CleanResult> cleanResults = null)
        {
            base.Clean(cleanOptions, cleanResults);
            foreach (IAcfPou pou in GetSubFunctionBlocks())
            {
                ((IIsa5Cleanable)pou).Clean(cleanOptions, cleanResults);
            }
        }

        /// <summary>
        /// The companion takes the AnyPouInstance standard type, or null when no finder service
        /// exists. Only proxies are searched, case-insensitively. A new companion is added to
        /// Variables before its type is set, then its Bound and New flags are cleared. An existing
        /// one becomes a Parameter; eventExist false clears only Bound and keeps New.
        /// </summary>
        public void AddLocalEventInputFB(String localFBName, Boolean eventExist)
        {

            IAcfDataType dataType = null;
            // find FB data type
            IIsa5StandardDataTypeFinder finder = (IIsa5StandardDataTypeFinder)GetService(typeof(IIsa5StandardDataTypeFinder));
            if (finder != null)
                dataType = finder.FindStandardDataType(AcfStandardDataType.AnyPouInstance);

            // cannot declare local event variable and parameter with same name
            Isa5VariableProxy localFbProxy = Variables.OfType<Isa5VariableProxy>().FirstOrDefault(p => p.Name.Equals(localFBName, StringComparison.CurrentCultureIgnoreCase));
            if (localFbProxy == null)
            {
                Isa5VariableProxy localFBProxy = CreateVariable() as Isa5VariableProxy;
                if (localFBProxy != null)
                {
                    localFBProxy.Name = localFBName;
                    localFBProxy.Kind = AcfVariableKind.Parameter;
                    Variables.Add(localFBProxy);
                    localFBProxy.DataType = dataType;
                    (localFBProxy.GetVariable() as Isa5Parameter).SetStatus(localFBProxy.Status & ~(AcfElementStatus.Bound | AcfElementStatus.New));
                }
            }
            else
            {
                localFbProxy.Kind = AcfVariableKind.Parameter;
                localFbProxy.DataType = dataType;
                if (eventExist)
                {
                    (localFbProxy.GetVariable() as Isa5Parameter).SetStatus(localFbProxy.Status & ~(AcfElementStatus.Bound | AcfElementStatus.New));
                }
                else
                {
                    (localFbProxy.GetVariable() as Isa5Parameter).SetStatus(localFbProxy.Status & ~AcfElementStatus.Bound);
                }
            }
        }

        /// <summary>
        /// Output "Done" gets the defined word "Generate_Done" with equivalent "Done := Done + 1"
        /// in the first defined-word provider found. The name check is case-sensitive, and an
        /// existing word is left alone, so blocks with the same output share one word.
        /// </summary>
        public void AddEventOutputDefinedWord(String eventOutputName)
        {
            IAcfDefinedWordCollectionProvider definedWordsPath = GetThreadElements<IAcfDefinedWordCollectionProvider>().FirstOrDefault();

            if (definedWordsPath != null)
            {
                String newDefinedWordName = GetEventOutputDefinedWordName(eventOutputName);

                IAcfDefinedWord existingDefinedWord = definedWordsPath.DefinedWords.FirstOrDefault(dw => dw.Name.Equals(newDefinedWordName));

                if (existingDefinedWord == null)
                {
                    IAcfDefinedWord definedWord = definedWordsPath.CreateDefinedWord();
                    definedWord.Equivalent = String.Format("{0} := {0} + 1", eventOutputName);
                    definedWord.Name = newDefinedWordName;
                    definedWord.Comment = ZalveLia.ObviFen.Globalization.Control.AutoGeneratedDefinedWordComment;

                    definedWordsPath.DefinedWords.Add(definedWord);
                }
            }
        }

        /// <summary>
        /// Works only when the root is a library. Every other function block in the library's
        /// resources is searched for an event output with exactly this name, and the defined word
        /// is removed only when none is found.
        /// </summary>
        public void RemoveEventOutputDefinedWord(String oldEventOutputName)
        {
            Isa5Library library = Root as Isa5Library;
            if (library == null)
                return;

            IEnumerable<IAcfPou> pous = from pou in Selectors.SelectAllResourcesPousInLibrary(library)
                                        where !ReferenceEquals(pou, this) && pou.Kind == AcfPouKind.FunctionBlock
                                        select pou;

            IEnumerable<IAcfVariable> allGenerates = from fb in pous.OfType<Isa5FunctionBlock>()
                                                     from IAcfVariable variable in fb.Variables
                                                     where variable.Kind == AcfVariableKind.EventOutput3 && variable.Name.Equals(oldEventOutputName)
                                                     select variable;

            if (allGenerates.Count() == 0)
            {
                IAcfDefinedWordCollectionProvider definedWordsPath = GetThreadElements<IAcfDefinedWordCollectionProvider>().FirstOrDefault();

                if (definedWordsPath != null)
                {
                    String definedWordName = GetEventOutputDefinedWordName(oldEventOutputName);

                    IAcfDefinedWord existingDefinedWord = definedWordsPath.DefinedWords.FirstOrDefault(dw => dw.Name.Equals(definedWordName));

                    definedWordsPath.DefinedWords.Remove(existingDefinedWord);
                }
            }
        }

        /// <summary>
        /// The companion's Bound and New flags are set before it leaves Variables, undoing what
        /// AddLocalEventInputFB cleared.
        /// </summary>
        public void RemoveLocalEventInputFB(String localFBName)
        {
            Isa5VariableProxy localFBProxy = Variables.FirstOrDefault(p => p.Name.Equals(localFBName, StringComparison.CurrentCultureIgnoreCase)) as Isa5VariableProxy;

            if (localFBProxy != null)
            {
                AcfElementStatus status = localFBProxy.Status;
                Isa5Parameter parameter = localFBProxy.GetVariable() as Isa5Parameter;
                if (parameter != null)
                {
                    parameter.SetStatus(status | AcfElementStatus.New | AcfElementStatus.Bound);
                }
                Variables.Remove(localFBProxy);
            }
        }

        /// <summary>
        /// The parameter's original status is restored after the rename. A proxy that does not wrap
        /// a parameter is renamed directly.
        /// </summary>
        internal void RenameLocalEventInputFB(String localFBName, String newFbName)
        {
            Isa5VariableProxy localFBProxy = Variables.FirstOrDefault(p => p.Name.Equals(localFBName, StringComparison.CurrentCultureIgnoreCase)) as Isa5VariableProxy;

            if (localFBProxy != null)
            {
                AcfElementStatus status = localFBProxy.Status;
                Isa5Parameter parameter = localFBProxy.GetVariable() as Isa5Parameter;
                if (parameter != null)
                {
                    parameter.SetStatus(status | AcfElementStatus.Bound); // need to rename in db
                    parameter.Name = newFbName;
                    parameter.SetStatus(status);
                    return;
                }
                else
                {
                    localFBProxy.Name = newFbName;
                }
            }
        }

        /// <summary>
        /// "Start" gives "Local_Start".
        /// </summary>
        internal static String GetLocalEventInputName(String eventName)
        {
            return String.Format("{0}_{1}", LocalEventInputPrefix, eventName);
        }

        /// <summary>
        /// "Done" gives "Generate_Done".
        /// </summary>
        internal static String GetEventOutputDefinedWordName(String eventName)
        {
            return String.Format("Generate_{0}", eventName);
        }

        /// <summary>
        /// Fields are built here the first time, so GetFields and Fields rely on this call.
        /// </summary>
        protected override IAcfCollection<IAcfVariable> GetVariablesCore()
        {
            IAcfCollection<IAcfVariable> accessor = base.GetVariablesCore();

            if (_fields == null)
                InitializeFields(accessor);

            return accessor;
        }

        /// <summary>
        /// Each elementary field value whose adapter wraps a variable with an initial value takes
        /// that value's text. Text that Isa5ElementaryValue.IsNullOrEmpty treats as empty becomes
        /// an empty string.
        /// </summary>
        protected IAcfValue GetParametersInitialValue()
        {
            Isa5ComplexBodyValue value = new Isa5ComplexBodyValue(string.Empty, Fields, false, null, Isa5Language.None);
            foreach (KeyValuePair<IAcfField, IAcfValue> pair in value.FieldsAndValues)
            {
                IAcfElementaryValue acfValue = pair.Value as IAcfElementaryValue;
                Isa5FunctionBlockFieldAdapter isa5FbField = pair.Key as Isa5FunctionBlockFieldAdapter;
                if (acfValue != null && isa5FbField != null && isa5FbField.AdapteeVariable != null && isa5FbField.AdapteeVariable.InitialValue != null)
                {
                    String initValue = isa5FbField.AdapteeVariable.InitialValue.ToString();
                    acfValue.StringValue = Isa5ElementaryValue.IsNullOrEmpty(initValue) ? string.Empty : initValue;
                }
            }

            return value;
        }

        /// <summary>
        /// Maps each incoming Isa5VariableProxy to its variable's field adapter before the base
        /// transform. Items whose variable is not an Isa5Variable pass through unchanged, and a
        /// non-proxy item makes the cast throw.
        /// </summary>
        private class Isa5FunctionBlockFieldSync : Isa5CollectionSync
        {
            protected override Object Transform(Object source)
            {
                Isa5VariableProxy proxy = (Isa5VariableProxy)source;
                Isa5Variable variable = proxy.GetVariable() as Isa5Variable;

                if (variable != null)
                    return base.Transform(variable.GetFieldAdapter());

                return source;
            }
        }
    }
}
