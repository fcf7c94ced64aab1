/*
 * Wraps one resource's data rows, which are its main row, its properties row and its exchange
 * dispatcher network row, and builds its POU, variable, binding, I/O, parameter, code type and
 * interrupt collections from them. SetRow must run before most members, because change checks, the
 * original name, the password, the cycle time unit and POU loading all read those rows. The POU
 * collection is created lazily under SyncRoot; while it loads, interrupt flags are reconciled with
 * the device and with the interrupt rows in the database. Compilation freshness is judged by
 * comparing the compiler's output dates with the resource's modification date and with the POU
 * source files. Notification subscriptions are paired with unsubscriptions so that Dispose can
 * detach the resource from its parent and from the debugger listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Authoring.Vsc;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Acf.DebugEngine;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.DeviceManagement;
using static ZalveLia.ObviFen.ProjectStructure;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.ObviFen.Globalization;
using Oblelin.Parser;
using ZalveLia.DotNet.Util;
using System.ComponentModel;
using System.Data;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Legacy;
using System.IO;
using System.Reflection;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    public partial class Isa5Resource 
        : AcfResource, IIsa5Resource, IAcf61131Resource
    {
        #region Methods

        /// <summary>
        /// Parts are disposed only when disposing is true, but every cached field is cleared in
        /// both cases, so a disposed resource keeps no rows, collections or handlers.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                // Detaching from the resource's own events and from the parent's save and
                // debug-mode events comes before disposing the collections, so no handler runs
                // against a half-disposed resource.
                this.UnsubscribeFromNotifications();
                this.UnsubscribeFromParentNotifications(this.Parent);
                Isa5Element.DisposePart(this._pous);
                Isa5Element.DisposePart(this._dataTypes);

                Isa5Element.DisposePart(this._resourceIODevices);
                Isa5Element.DisposePart(this._resourceTargetParameterValues);
                Isa5Element.DisposePart(this._resourceNetworkParameterValues);
                Isa5Element.DisposePart(this._codeTypes);
                Isa5Element.DisposePart(this._interrupts);
                
                Isa5Element.DisposePart(this._bindingVariableErrors);
                Isa5Element.DisposePart(this._exportedBindingGroups);
                Isa5Element.DisposePart(this._importedBindingGroups);
                Isa5Element.DisposePart(this._factory);
            }

            this._pous = null;
            this._dataTypes = null;
            this._resourceIODevices = null;
            this._resourceTargetParameterValues = null;
            this._resourceNetworkParameterValues = null;
            this._codeTypes = null;
            this._interrupts = null;
            this._bindingVariableErrors = null;
            this._exportedBindingGroups = null;
            this._importedBindingGroups = null;
            this._factory = null;
            this._dataTypesSync = null;
            this._onSaved = null;
            this._onSaving = null;
            this._row = null;
            this._propertiesRow = null;
            this._resourceExchangeDispatcherNetwork = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Determines whether [is resource modified or added].
        /// </summary>
        /// <returns></returns>
        public bool IsResourceModifiedOrAdded()
        {
            // Reports true when the main row or the properties row is Added or Modified;
            // Unchanged, Deleted and Detached states fall through to the check on child elements.
            if (this._row.RowState == DataRowState.Added || this._row.RowState == DataRowState.Modified)
            {
                return true;
            }

            if (this._propertiesRow.RowState == DataRowState.Added || this._propertiesRow.RowState == DataRowState.Modified)
            {
                return true;
            }

            // Only reached when neither row shows a change; the answer then depends on whether any
            // child element is modified.
            return Isa5Element.IsElementsModified(this);
        }


        /// <summary>
        /// Compares two kinds of dates: the compiler output against the resource's LastModifDate,
        /// then each POU source file against the compiler output. For example, with output written
        /// at 10:00, a POU file saved at 10:05 makes the result false. With no POU rows, All
        /// returns true and only the first check counts.
        /// </summary>
        public bool IsCompilationUpToDate()
        {
            // GetLastCompilationDate also stores its result in the lastCompilationDate field, and
            // the lambda below reads that field.
            lastCompilationDate = GetLastCompilationDate();

            if (lastCompilationDate < this.LastModifDate)
            {
                return false;
            }
            // If one file is newer than last compilation date, so compiler output is outdated
            return this.GetUserDefinedPouFileInfos().All(fileInfo =>
                fileInfo.Exists && fileInfo.LastWriteTimeUtc < lastCompilationDate);
        }

        /// <summary>
        /// Gets the original name of the resource.
        /// </summary>
        public string OriginalName
        {
            // A resource whose row has no Original version, such as a newly added row, takes its
            // current Name on the first read and caches it, so a later rename does not change this
            // value. Otherwise the Name column's Original version is read, with DBNull giving an
            // empty string.
            get
            {
                if (this._row != null && !this._row.HasVersion(DataRowVersion.Original))
                {
                    if (this._originalResourceName == null)
                    {
                        this._originalResourceName = this.Name;
                    }

                    return _originalResourceName;
                }
                else if (this._row != null)
                {
                    // Reading DataRowVersion.Original returns the name as last accepted, not any
                    // pending edit, so compiler output files are located by the name they were
                    // built under.
                    Object name = this._row["Name", DataRowVersion.Original];

                    if (name is DBNull)
                    {
                        return String.Empty;
                    }

                    return name.ToString();
                }
                else
                {
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// Reads go straight to the stored value; writes first demand the EditResource feature and
        /// return silently when it is refused.
        /// </summary>
        internal string Password
        {
            get { return GetPasswordCore(); }
            set
            {
                if (!this.DemandFeature("SetPassword", Acf61131Features.EditResource, AcfFeatureArgs.Empty))
                    return;
                SetPasswordCore(value);
            }
        }

        /// <summary>
        /// Does nothing when the new value equals the current one under current-culture comparison;
        /// a null value clears the column instead of encrypting.
        /// </summary>
        private void SetPasswordCore(string value)
        {
            if (String.Equals(this.Password, value, StringComparison.CurrentCulture))
                return;
            // The characters are passed to Isa5PasswordEncryption, and its result is what gets
            // stored in the row.
            if (value != null)
                this._row.Password = Isa5PasswordEncryption.EncryptPassword(value.ToCharArray());
            else
                this._row.Password = null;
        }

        /// <summary>
        /// Returns an empty string when the element status includes Encrypted or the password
        /// column is null; otherwise it returns the column exactly as stored.
        /// </summary>
        private string GetPasswordCore()
        {
            if (base.GetStatusCore().HasFlag(AcfElementStatus.Encrypted))
            {
                return String.Empty;
            }
            return this._row.IsPasswordNull() ? String.Empty : this._row.Password;
        }

        /// <summary>
        /// Creates a new resource POU collection if not already created.
        /// </summary>
        /// <returns></returns>
        public IAcfCollection<IAcfPou> InitializePousIfNecessary()
        {
            // GetPous builds the collection only on the first call; holding SyncRoot stops two
            // threads from both seeing a null _pous and each building a collection.
            lock (SyncRoot)
            {
                return this.GetPous();
            }
        }

        public IAcfCollection<IAcfVariable> InitializeVariablesIfNecessary()
        {
            lock (SyncRoot)
            {
                return this.Variables;
            }
        }

        /// <summary>
        /// Goes from this resource's row to the row's owner and to that owner's wrapper, so the
        /// parent's resource collection is initialized, not this resource's own collections.
        /// </summary>
        public IAcfCollection InitializeOuterCollectionIfNecessary()
        {
            lock (SyncRoot)
            {
                var configuration = this.GetRow().GetOwner().GetWrapper();
                return configuration.InitializeResourcesIfNecessary();
            }
        }


        /// <summary>
        /// Returns false when the parent is not an IIsa5Configuration or its Info is not an
        /// IIsa5Target; only a target with the optimized TIC feature gives true.
        /// </summary>
        public bool IsCurrentTargetFeaturingOptimizedTicCode()
        {
            var configuration = this.Parent as IIsa5Configuration;
            if (configuration == null)
            {
                return false;
            }
            var deviceNode = configuration.Info as IIsa5Target;
            if (deviceNode == null)
            {
                return false;
            }
            return deviceNode.IsFeatureSupported(Isa5TargetFeatureDefinition.isa55_optimized_tic_function);
        }

        /// <summary>
        /// Same lookup as above, checking the micro cycle time feature;
        /// CreateInitialSystemVariables passes its result to the system variable parser.
        /// </summary>
        public bool IsCurrentTargetFeaturingMicroCycleTime()
        {
            var configuration = this.Parent as IIsa5Configuration;
            if (configuration == null)
            {
                return false;
            }
            var deviceNode = configuration.Info as IIsa5Target;
            if (deviceNode == null)
            {
                return false;
            }
            return deviceNode.IsFeatureSupported(Isa5TargetFeatureDefinition.isa55_micro_cycle_time);
        }
        #region AcfDataStore Methods

        /// <summary>
        /// Sets the row.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="propertiesRow">The properties row.</param>
        /// <param name="resourceIXDNetwork">The resource exchange dispatcher network.</param>
        internal void SetRow(ResourcesRow row, Resource_propertiesRow propertiesRow, ResIXDNetRow resourceIXDNetwork)
        {
            // All three row references change under SyncRoot, so readers that lock, such as
            // GetPropertiesRow, never see a mix of old and new rows.
            lock (SyncRoot)
            {
                this._row = row;
                this._propertiesRow = propertiesRow;
                if (propertiesRow != null)
                {
                    // The unit follows the properties row: a non-null CyUsTiming above zero, say
                    // 500, selects microseconds, while null or 0 selects milliseconds. When
                    // propertiesRow is null the previous unit is kept.
                    if (!this._propertiesRow.IsCyUsTimingNull() && this._propertiesRow.CyUsTiming > 0)
                    {
                        this.cycleTimeUnits = EnumCycleTimeUnits.µs;
                    }
                    else
                    {
                        this.cycleTimeUnits = EnumCycleTimeUnits.ms;
                    }
                }
                this._resourceExchangeDispatcherNetwork = resourceIXDNetwork;
            }
        }

        /// <summary>
        /// Gets the row.
        /// </summary>
        /// <returns></returns>
        internal ResourcesRow GetRow()
        {
            return this._row;
        }

        /// <summary>
        /// Gets the properties row.
        /// </summary>
        /// <returns></returns>
        internal Resource_propertiesRow GetPropertiesRow()
        {
            lock (SyncRoot)
            {
                return this._propertiesRow;
            }
        }

        /// <summary>
        /// Gets the resource IXD network row.
        /// </summary>
        /// <returns></returns>
        internal ResIXDNetRow GetResourceIXDNetworkRow()
        {
            lock (SyncRoot)
            {
                return this._resourceExchangeDispatcherNetwork;
            }
        }
        
        /// <summary>
        /// True only when the parent configuration's Info is a concrete Isa5Target that reports
        /// itself as a simulator; other Info types give false.
        /// </summary>
        protected bool IsSimulatorTarget()
        {
            var configuration = this.Parent as IIsa5Configuration;
            if (configuration == null)
            {
                return false;
            }
            var target = configuration.Info as Isa5Target;
            if (target == null)
            {
                return false;
            }
            return target.IsSimulator();
        }
        /// <summary>
        /// Gets the last compilation date of this instance.
        /// </summary>
        /// <returns></returns>
        public DateTime GetLastCompilationDate()
        {
            // Simulator targets take the date from the resource's symbols debug file, keyed by
            // OriginalName; if that file is missing the date is DateTime.MinValue.
            if (IsSimulatorTarget())
            {
                var resourceSymDbgFileInfo = CompilerOutputs.GetResourceSymbolsDebugFileInfo(GetFileSystemPath().FullName, OriginalName);
                return resourceSymDbgFileInfo.Exists
                           ? resourceSymDbgFileInfo.LastWriteTimeUtc
                           : DateTime.MinValue;
            }

            FileSystemInfo sourcePath = GetFileSystemPath();
            if (sourcePath != null)
            {
                // Other targets read the "DAT_NEW" entry from the link report. It holds a count of
                // minutes, which FromLastModifDate turns into a date; an empty or missing entry
                // gives DateTime.MinValue.
                var reportString = CompilerOutputs.GetResourceMdfLinkReportString(sourcePath.FullName, this.OriginalName, "DAT_NEW");
                if (String.IsNullOrEmpty(reportString))
                {
                    return DateTime.MinValue;
                }

                Int32 minuteNumber;
                // The TryParse result is not checked, so text that is not a number leaves
                // minuteNumber at 0 before conversion.
                Int32.TryParse(reportString, out minuteNumber);
                lastCompilationDate = ResourcesRow.FromLastModifDate(minuteNumber);
            }
            // When there is no file system path, the value returned is whatever
            // lastCompilationDate last held.
            return lastCompilationDate;
        }

        /// <summary>
        /// Subscribes to the notifications of the parentpart.
        /// </summary>
        private void SubscribeToParentNotifications(IAcfElement owner)
        {
            // Removing first makes the method safe to call again: repeated calls leave one
            // registration per handler instead of firing OnConfigurationSaving twice.
            this.UnsubscribeFromParentNotifications(owner);
            
            var ownerNotifyingForm = owner as IAcfNotifyDocumentChange;
            if (ownerNotifyingForm != null)
            {
                ownerNotifyingForm.DocumentSaving += new EventHandler<AcfDocumentSavingEventArgs>(this.OnConfigurationSaving);
                ownerNotifyingForm.DocumentSaved += new EventHandler<AcfDocumentSavedEventArgs>(this.OnConfigurationSaved);
            }

            // The static DebuggerListener is joined only when the owner belongs to a solution.
            // Because that listener holds a reference to this resource, the unsubscribe below
            // repeats the same condition.
            var solution = owner.FindSubpart<IAcfSolution>();
            if (solution != null)
            {
                DebuggerListener.Instance.OnDebugModeChanged += new Action<AcfDBGMODE>(this.Instance_OnDebugModeChanged);
            }
        }

        /// <summary>
        /// Unsubscribes from the notifications of the parent part.
        /// </summary>
        private void UnsubscribeFromParentNotifications(IAcfElement owner)
        {
            // Removing a new delegate works because delegate equality compares the target object
            // and the method. Removing a handler that was never added does nothing, so this is
            // safe to call before any subscription.
            var ownerNotifyingDoc = owner as IAcfNotifyDocumentChange;
            if (ownerNotifyingDoc != null)
            {
                ownerNotifyingDoc.DocumentSaving -= new EventHandler<AcfDocumentSavingEventArgs>(this.OnConfigurationSaving);
                ownerNotifyingDoc.DocumentSaved -= new EventHandler<AcfDocumentSavedEventArgs>(this.OnConfigurationSaved);
            }

            var solution = owner.FindSubpart<IAcfSolution>();
            if (solution != null)
            {
                DebuggerListener.Instance.OnDebugModeChanged -= new Action<AcfDBGMODE>(this.Instance_OnDebugModeChanged);
            }
        }

        /// <summary>
        /// Subscribes to the notifications.
        /// </summary>
        private void SubscribeToNotifications()
        {
            // Unsubscribing first keeps this idempotent, in the same way as
            // SubscribeToParentNotifications.
            this.UnsubscribeFromNotifications();
            this.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
            this.ListChanged += new ListChangedEventHandler(OnListChanged);
        }

        /// <summary>
        /// Unsubscribes from the notifications.
        /// </summary>
        private void UnsubscribeFromNotifications()
        {
            this.PropertyChanged -= new PropertyChangedEventHandler(OnPropertyChanged);
            this.ListChanged -= new ListChangedEventHandler(OnListChanged);
        }

        #endregion AcfDataStore Methods

        /// <summary>
        /// Without an IAcf61131Library among the thread elements, or when the embedded CSV fails to
        /// parse, the result is an empty collection rather than null.
        /// </summary>
        protected internal IAcfCollection<IAcfVariable> CreateInitialSystemVariables()
        {
            var isa61131Library = this.GetThreadElements<IAcf61131Library>().FirstOrDefault();
            if (isa61131Library == null)
                return new Isa5Collection<IAcfVariable>();

            var variables = isa61131Library.CreateSymbolicElementTable();
            // The parser receives the micro cycle time support flag, so the system variables it
            // yields can depend on the current target.
            var systemVariableParse = new SystemVariableParser(variables, IsCurrentTargetFeaturingMicroCycleTime());
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The CSV is embedded in this assembly under the fully qualified manifest name shown,
            // and must keep that name for the lookup to find it.
            Stream stream = assembly.GetManifestResourceStream("ZalveLia.ObviFen.Resources.SystemVariables.csv");
            using (TextReader reader = new StreamReader(stream))
            {
                systemVariableParse.Text = reader.ReadToEnd();
            }

            if (!systemVariableParse.Parse())
                return new Isa5Collection<IAcfVariable>();
            return systemVariableParse.SystemVariables;
        }

        /// <summary>
        /// Gives one FileInfo per POU row, built from the row's path name; the files are not
        /// checked to exist here, since IsCompilationUpToDate does that check.
        /// </summary>
        private IEnumerable<FileInfo> GetUserDefinedPouFileInfos()
        {
            return from pous in this.GetPousRows()
                   select new FileInfo(pous.GetPouPathName());
        }

        /// <summary>
        /// Gets all the initial POU rows belonging to this resource sorted by POU order.
        /// One conditional initialization may disable one or several POUs accordingly.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<IAcfPou> GetInitialPous()
        {
            // A resource with no row yet has no POUs, so an empty sequence is returned and the
            // interrupt pass is skipped.
            if (this._row == null)
            {
                return Enumerable.Empty<IAcfPou>();
            }
            // Keeps a row when its Order is non-zero, it is not a copy of an original POU whose
            // name starts with "__", and, for containers and function blocks, its wrapper has
            // RefFather 0; other POU types pass that last test. Survivors are sorted by Order.
            var pouRows = this._row.GetPOUsRows().Where(row => (row.Order != 0 && (row.IsRefOriginalPOUNull() || row.RefOriginalPOU <= 0 || !row.Name.StartsWith("__")) &&
                ((row.RefPOUtype == UXLAuxApplicationPous.eXLAuxContainer && (row.GetWrapper() as Isa5Program).RefFather == 0) ||
                (row.RefPOUtype == UXLAuxApplicationPous.eXLFunctionBlock && (row.GetWrapper() as Isa5FunctionBlock).RefFather == 0) ||
                ((row.RefPOUtype != UXLAuxApplicationPous.eXLAuxContainer && row.RefPOUtype != UXLAuxApplicationPous.eXLFunctionBlock))))
            ).OrderBy(row => row.Order).Select(row => row.GetWrapper());

            var configuration = this.Parent as Isa5Configuration;
            var resourceDatabase = ((IIsa5DatabaseWrapper)this).GetDatabase();
            // The interrupt pass needs both a concrete Isa5Configuration parent and a database;
            // without them the POUs are returned with their interrupt flags unchanged.
            if (configuration != null && resourceDatabase != null)
            {
                // Interrupt initialization for POU.
                bool deviceHasInterrupts = ZalveLia.ObviFen.Utilities.Interrupts.DeviceHasInterrupts(this);

                // pouRows is a deferred LINQ query, so this loop runs it once and
                // CreateInitialPous runs it again when building the collection, after these
                // interrupt edits.
                foreach (var pou in pouRows)
                {
                    var program = pou as Isa5Pou;
                    if (program != null && program.IsInterrupt)
                    {
                        // Empty that interrupt attribute if the device does not have any interrupt.
                        if (!deviceHasInterrupts) program.IsInterrupt = false;
                        else
                        {
                            var instance_of_Interrupts = from InstanceOfInterruptRow in resourceDatabase.Instance_of_Interrupt
                                                         where !(InstanceOfInterruptRow.RowState == DataRowState.Deleted)
                                                         select InstanceOfInterruptRow;
                            if (instance_of_Interrupts.Any())
                            {
                                // Finds this POU's instance row by comparing references between
                                // the instance's POUs row and the program's POU row.
                                var instance_of_Interrupt = instance_of_Interrupts.FirstOrDefault(iir => (iir.POUsRow == program.GetPouRow()));
                                if (instance_of_Interrupt != null)
                                {
                                    // Find interrupts corresponding to this configuration
                                    var interrupts = from InterruptRow in resourceDatabase.Interrupt
                                                       where !(InterruptRow.RowState == DataRowState.Deleted) &&
                                                               (InterruptRow == instance_of_Interrupt.InterruptRow) &&
                                                               InterruptRow.RefTarget == configuration.GetRow().RefTarget
                                                       select InterruptRow;
                                    // Delete the instance of interupt if no Interrupt found
                                    if (!interrupts.Any())
                                    {
                                        // The instance row is deleted only when no live Interrupt
                                        // row both matches it and belongs to the configuration's
                                        // target, so interrupts left over from another target are
                                        // dropped.
                                        instance_of_Interrupt.Delete();
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return pouRows;
        }

        /// <summary>
        /// Creates the initial POU collection.
        /// </summary>
        /// <returns></returns>
        private IAcfCollection<IAcfPou> CreateInitialPous()
        {
            return new Isa5PouCollection(this.GetInitialPous());
        }

        /// <summary>
        /// Creates a new resource POU collection.
        /// </summary>
        /// <returns></returns>
        private IAcfCollection<IAcfPou> InitializePous()
        {
            // _pous is assigned before PostInitializeChild, so a call to GetPous made during
            // post-initialization gets this collection instead of starting a second build.
            this._pous = this.CreateInitialPous();
            // Any() evaluates the data type collection before the POUs are post-initialized; its
            // result is discarded.
            this.DataTypes.Any();
            this.PostInitializeChild(this._pous);
            return this._pous;
        }

        /// <summary>
        /// Gets the POU collection.
        /// </summary>
        /// <returns></returns>
        private IAcfCollection<IAcfPou> GetPous()
        {
            // Lazy access: the first call builds and caches the collection, and later calls return
            // the cached one. Callers needing thread safety go through InitializePousIfNecessary,
            // which holds the lock.
            return this._pous ?? this.InitializePous();
        }

        /// <summary>
        /// Determines whether [is pous initialized].
        /// </summary>
        /// <returns></returns>
        private Boolean IsPousInitialized()
        {
            return this._pous != null;
        }

        /// <summary>
        /// Cleans the POU interrupts, if the power source does not have interrupts inputs.
        /// </summary>
        public void CleanPouInterrupts()
        {
            // Empty that interrupt attribute if the device does not have any interrupt.
            if (!ZalveLia.ObviFen.Utilities.Interrupts.DeviceHasInterrupts(this))
            {
                // Only Isa5Program instances are checked; other POU kinds keep their interrupt
                // flag even when the device has no interrupts.
                var programs = this.Pous.OfType<Isa5Program>();
                foreach (var program in programs)
                {
                    string InterruptMessage;
                    if (program.IsInterrupt)
                    {
                        program.IsInterrupt = false;
                        // Each cleared program is reported by its full name on both the status bar
                        // and the output window.
                        InterruptMessage = ZalveLia.ObviFen.Globalization.Control.RemovedInterruptForProgram + program.FullName;
                        AcfOutputUtility.OutputService.WriteToStatusBar(InterruptMessage);
                        AcfOutputUtility.OutputService.PrintToOutputWindow(InterruptMessage, true);
                    }
                }
            }
        }

        #endregion // Methods

        /// <summary>
        /// Answers requests for the resource monitoring manager directly and hands every other
        /// service type to the base class.
        /// </summary>
        protected override object GetServiceCustomCore(Type serviceType)
        {
            if (serviceType == typeof(IIsa5ResourceMonitoringManager))
            {
                return GetMonitoringManager();
            }
            return base.GetServiceCustomCore(serviceType);
        }

        protected override IAcfPartFactory CreateFactoryCore()
        {
            // Any previous factory is disposed before replacing it, and the new one is kept in
            // _factory so Dispose can release it.
            Isa5Element.DisposePart(this._factory);
            return this._factory = new Isa5LibraryFactory(this);
        }

        protected override IEnumerable<IAcfCollection> GetCollectionsCore()
        {
            // Data types are initialized before any collection is listed, so they exist by the
            // time the POU collection is created.
            this.InitializeDataTypesIfNecessary();
            // The base collections come first, followed by this resource's own collections in the
            // order GetLocalCollections yields them.
            return base.GetCollectionsCore().Concat(GetLocalCollections());
        }

        /// <summary>
        /// This is an iterator, so each getter runs only when the consumer reaches it, and a
        /// consumer that stops early never initializes the later collections.
        /// </summary>
        private IEnumerable<IAcfCollection> GetLocalCollections()
        {
            yield return this.GetPous();
            yield return this.GetImportedBindingGroups();
            yield return this.GetExportedBindingGroups();
            yield return this.GetBindingVariableErrors();
            yield return this.GetResourceIODevices();
            yield return this.GetResourceNetworkParameterValues();
            yield return this.GetResourceTargetParameterValues();
            yield return this.GetCodeTypes();
        }
    }
}
