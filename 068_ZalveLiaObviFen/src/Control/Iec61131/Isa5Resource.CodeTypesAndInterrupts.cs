/*
 * Lazily builds and maintains the resource's child collections (target parameter values and code
 * types) from the wrapped database rows, manages interrupt proxies, pushes data type changes out
 * to variables and POUs, and reacts to debug mode, property and list change events. Each
 * collection is built on first use from the rows, stored in its field and passed to
 * PostInitializeChild, so later reads reuse the same instance.
 * ValidateResourceTargetParameterValues works in two modes: it either only reports conflicts with
 * a new target, or it changes the value list to match that target. Variable and POU updates are
 * skipped when those collections were never initialized. List change notifications from several
 * child lists all arrive at one handler, which marks the row modified and dispatches by sender.
 */
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;

using System;
using System.Data;
using System.Linq;
using ZalveLia.ObviFen.FeatureMatrix;
using ZalveLia.ObviFen.FeatureMatrix.Features;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;
using ZalveLia.ObviFen.ComponentModel;
using System.ComponentModel;
using System.Security.Permissions;
using System.Collections.Generic;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.Acf.DebugEngine;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using log4net;
using static ZalveLia.Acf.AcfOutputUtility;
using ZalveLia.Acf.Fieldbus.Monitor;
namespace ZalveLia.ObviFen.Control.Iec61131
{
    public partial class Isa5Resource :
        AcfResource, IIsa5Resource
    {
        #region Target Communication-Related Methods and Properties

        private IEnumerable<IIsa5ResourceTargetParameterValue> GetInitialResourceTargetParameterValues()
        {
            // With no backing row there is nothing to query, so an empty sequence is returned.
            if(object.ReferenceEquals(null, _row))
            {
                return Enumerable.Empty<IIsa5ResourceTargetParameterValue>();
            }

            var root = ((IIsa5DatabaseWrapper)this).GetDatabase();

            // Values are found by comparing RefResource in the whole parameter table, not through
            // a child-row relation, and deleted rows are skipped; the query is deferred, so the
            // table is read only when the sequence is enumerated.
            var initialResourceTargetParameterValues = from row in root.Instance_of_ResPara
                                                       where row.RowState != DataRowState.Deleted && row.RefResource == this.GetRow().RefResource
                                                       select row.GetWrapper();

            return initialResourceTargetParameterValues;
        }

        private IAcfCollection<IIsa5ResourceTargetParameterValue> InitializeResourceTargetParameterValues()
        {
            // Storing the collection in the field before returning lets GetCodeTypes-style callers
            // reuse it instead of rebuilding; the two feature arguments are handed to the
            // collection together with the initial items.
            _resourceTargetParameterValues = new Isa5Collection<IIsa5ResourceTargetParameterValue>(Isa5DeviceManagementFeatures.AddResourceTargetParameterValue,
                                                                                                        Isa5DeviceManagementFeatures.RemoveResourceTargetParameterValue,
                                                                                                        GetInitialResourceTargetParameterValues());

            PostInitializeChild(_resourceTargetParameterValues);

            return _resourceTargetParameterValues;
        }

        /// <summary>
        /// With a non-null conflicts list this only collects warnings and changes nothing; with
        /// null it removes stale values, prints each removal, and adds values for missing
        /// parameters.
        /// </summary>
        internal void ValidateResourceTargetParameterValues(IIsa5Target newTarget, List<string> conflicts)
        {
            if(object.ReferenceEquals(null, newTarget))
            {
                throw new ArgumentNullException("newTarget");
            }

            IAcfCollection<IIsa5ResourceTargetParameter> validResourceTargetParameters = newTarget.ResourceTargetParameters;

            string conflictMessage = null;

            // we cannot iterate over the resource target parameter values list FORWARDS and remove elements at the same time!!!
            for(int i = ResourceTargetParameterValues.Count - 1; i >= 0; --i)
            {
                // Each item is cast to IIsa5OemParameterValue; its OemParameter may be null, which
                // is printed as an empty name below.
                IIsa5OemParameter valueOemParam = ((IIsa5OemParameterValue)ResourceTargetParameterValues[i]).OemParameter;

                // A value is kept only if its parameter is the very same instance as one of the
                // new target's parameters, so an equal but distinct object still counts as stale.
                if(!(from validResourceTargetParameter in validResourceTargetParameters
                     where object.ReferenceEquals(validResourceTargetParameter, valueOemParam)
                     select validResourceTargetParameter).Any())
                {
                    // Dry-run mode: the warning wording says the parameter will be removed, and
                    // the list is left untouched.
                    if(conflicts != null)
                    {
                        conflictMessage = string.Format(ZalveLia.ObviFen.Globalization.Control.WarningTargetOemParameterWillBeRemoved,
                                                        valueOemParam != null ? valueOemParam.Name : string.Empty);
                        conflicts.Add(conflictMessage);
                    }
                    else
                    {
                        conflictMessage = string.Format(ZalveLia.ObviFen.Globalization.Control.WarningTargetOemParameterRemoved, 
                                                        valueOemParam != null ? valueOemParam.Name : string.Empty);

                        // Removing at index i is safe here because the loop runs backwards, so
                        // indices still to visit are below i and do not shift.
                        ResourceTargetParameterValues.RemoveAt(i);

                        OutputService.PrintToOutputWindow(conflictMessage, true);
                    }
                }
            }

            // The add pass runs only in apply mode. Example: target parameters A and B, existing
            // values for A and C; C was removed above, and here B gets a new value set to B's
            // Default.
            if(conflicts == null)
            {
                IIsa5OemParameterValue oemParameterValue;
                foreach(IIsa5ResourceTargetParameter parameter in validResourceTargetParameters)
                {
                    // Both sides are interface-typed, so == compares references, matching the
                    // check in the removal pass.
                    if (!(from param in ResourceTargetParameterValues
                          where ((IIsa5OemParameterValue)param).OemParameter == parameter
                          select param).Any())
                    {
                        // AddNew on the binding list creates and appends the item, which is then
                        // filled in with its parameter and default value.
                        oemParameterValue = (IIsa5OemParameterValue)ResourceTargetParameterValues.BindingList.AddNew();

                        oemParameterValue.OemParameter = (IIsa5OemParameter)parameter;
                        oemParameterValue.Value = ((IIsa5OemParameter)parameter).Default;
                    }
                }
            }
        }

        public IAcfCollection<IIsa5CodeType> CodeTypes
        {
            get
            {
                // Locking around the lazy build keeps two first readers from each creating a
                // collection.
                lock (this.SyncRoot)
                {
                    return GetCodeTypes();
                }
            }
        }

        private IAcfCollection<IIsa5CodeType> GetCodeTypes()
        {
            // Builds the collection on the first call only; afterwards the field is returned.
            return _codeTypes ?? InitializeCodeTypes();
        }

        private IAcfCollection<IIsa5CodeType> InitializeCodeTypes()
        {
            _codeTypes = new Isa5Collection<IIsa5CodeType>(GetInitialCodeTypes());
            PostInitializeChild(_codeTypes);
            return _codeTypes;
        }

        private IEnumerable<IIsa5CodeType> GetInitialCodeTypes()
        {
            if (_row == null)
            {
                return Enumerable.Empty<IIsa5CodeType>();
            }
            // Code types come from the row's child relation, unlike target parameter values, which
            // are matched by RefResource; deleted rows are skipped.
            var initialCodeTypes = from row in _row.GetCode_for_resourceRows()
                                   where row.RowState != DataRowState.Deleted
                                   select row.GetWrapper();
            return initialCodeTypes;
        }

        #endregion

        #region IAcfDocumentTransactionParticipant Members

        public event EventHandler<AcfDocumentSavingEventArgs> DocumentSaving
        {
            // Handlers are kept in the _onSaving delegate field; removing a handler that was never
            // added leaves the field unchanged.
            add { _onSaving += value; }
            remove { _onSaving -= value; }
        }

        public event EventHandler<AcfDocumentSavedEventArgs> DocumentSaved
        {
            // Same pattern as DocumentSaving, backed by _onSaved.
            add { _onSaved += value; }
            remove { _onSaved -= value; }
        }

        #endregion

        #region Resource Interrupts

        public void AddInterrupt(IIsa5ResourceInterrupt newInterrupt)
        {
            if (object.ReferenceEquals(null, newInterrupt))
            {
                throw new ArgumentNullException("newInterrupt");
            }

            // Only the concrete Isa5ResourceInterrupt is accepted, because its proxy is needed
            // below.
            Isa5ResourceInterrupt resInt = newInterrupt as Isa5ResourceInterrupt;

            if (object.ReferenceEquals(null, resInt))
            {
                throw new ArgumentException("Expecting Isa5ResourceInterrupt type");
            }

            // The list stores the interrupt's proxy, not the interrupt object itself.
            Interrupts.Add(resInt.GetProxy());
        }

        public IAcfCollection<IIsa5ResourceInterrupt> GetInterrupts()
        {
            // A new collection is returned on each call, so adding or removing items in it does
            // not change Interrupts.
            IAcfCollection<IIsa5ResourceInterrupt> interruptResources =
                new AcfCollection<IIsa5ResourceInterrupt>();

            // Only proxy entries whose variable is an interrupt pass; any other entries in
            // Interrupts are skipped.
            var interrupts = from interruptProxy
                                in this.Interrupts.OfType<Isa5VariableProxy>()
                             where interruptProxy.GetVariable() is IIsa5ResourceInterrupt
                             select interruptProxy.GetVariable();

            
            IIsa5ResourceInterrupt resInterrupt;

            foreach (IAcfVariable interruptVariable in interrupts)
            {
                resInterrupt = interruptVariable as IIsa5ResourceInterrupt;

                if (resInterrupt != null)
                {
                    interruptResources.Add(resInterrupt);
                }
            }

            return interruptResources;
        }

        public void RemoveInterrupt(IIsa5ResourceInterrupt interrupt)
        {
            // A null argument is ignored rather than rejected, unlike AddInterrupt; the interrupt
            // is not removed from Interrupts here, only its Program is cleared before
            // UpdateInterrupts runs.
            if (interrupt != null)
            {
                interrupt.Program = null;

                UpdateInterrupts();
            }            
        }

        #endregion

        #region Pou Data Type Update to all Pous 

        
        /// <summary>
        /// Update InitialValues within Data Type definitions so that references to Enumerations get updated when enum is updated elsewhere.
        /// </summary>
        /// <param name="predicate"></param>
        public void UpdateDataTypeReferences(Predicate<IAcfDataType> predicate)
        {
            // The check avoids building the variable collection just to update it.
            if (IsVariablesInitialized())
            {
                // The predicate selects variables whose data type changed; those backed by an
                // Isa5Variable refresh their initial value against the type.
                var variablesList = from @var in this.Variables where predicate(@var.DataType) select @var;
                var simpleList = from proxy in variablesList.OfType<Isa5VariableProxy>()
                                 where proxy.GetVariable() is Isa5Variable
                                 select (Isa5Variable)proxy.GetVariable();
                foreach (var svar in simpleList)
                {
                    svar.SetDataTypeToInitialValue();
                }
                // Arrays are matched by element type, so a variable declared as an array of an
                // updated enumeration is refreshed too.
                var arrayList = from @var in this.Variables where @var.DataType is Isa5AnonymousArrayType select @var;
                var larrayList = from @var in arrayList where predicate((@var.DataType as Isa5AnonymousArrayType).ElementDataType) select @var;
                var asimpleList = from proxy in larrayList.OfType<Isa5VariableProxy>()
                                  select (Isa5Variable)proxy.GetVariable();
                foreach (var svar in asimpleList)
                {
                    svar.SetDataTypeToInitialValue();
                }
            }
            if (IsPousInitialized())
            {
                // The action is created once and reused for every owner library; it appends each
                // resource's POUs to the shared list.
                Action<IAcfPouCollectionProvider> updateDataTypeReferences = null;
                List<IAcfPou> libraryOwnersResourcePous = new List<IAcfPou>();
                Isa5Library isa5Library = Library as Isa5Library;

                IAcfCollection<IAcfLibrary> libOwners =
                                isa5Library != null && isa5Library.LibraryOwners != null ? isa5Library.LibraryOwners : null;

                if (null != libOwners)
                {
                    // Every owner is cast to Isa5Library, and every resource in all of its
                    // configurations contributes its POUs.
                    foreach (Isa5Library libOwner in libOwners.Cast<Isa5Library>())
                    {
                        // DataTypes should be updated in all libraries, not just
                        // in ones referring to a resource.
                        List<IAcfPouCollectionProvider> poucps = libOwner.Configurations
                                                           .SelectMany(conf => conf.Resources)
                                                           .Select(res => res as IAcfPouCollectionProvider).ToList();

                        if (updateDataTypeReferences == null)
                        {
                            updateDataTypeReferences =
                            new Action<IAcfPouCollectionProvider>(prcp =>
                                            { libraryOwnersResourcePous.AddRange(prcp.Pous); });
                        }

                        poucps.ForEach(updateDataTypeReferences);
                    }
                }

                // POUs collected from the owner libraries are updated together with this
                // resource's own; items that are not Isa5Pou are filtered out.
                foreach (Isa5Pou pou in libraryOwnersResourcePous.Concat(GetPous()).OfType<Isa5Pou>())
                {
                    pou.UpdateDataTypeReferences(predicate);
                }
            }
        }
        #region Event handlers
        
        void Instance_OnDebugModeChanged(AcfDBGMODE obj)
        {
            // Only Design mode acts: the resource goes offline and drops its debug session; every
            // other mode leaves state as it is.
            switch(obj)
            {
                case AcfDBGMODE.DBGMODE_Design:

                    Status = AcfOnlineStatus.Offline;
                    DebugSession = null;

                    break;
                case AcfDBGMODE.DBGMODE_Run:
                case AcfDBGMODE.TRACING:
                case AcfDBGMODE.ERROR:
                case AcfDBGMODE.MORE_DEBUGGING:

                    break;

                default: break;
            }
            
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Notifications for "moniker" are ignored outright.
            if(String.Equals(e.PropertyName, "moniker"))
                return;
            // Captures the current Name on the first Name notification only; once set,
            // _originalResourceName is not overwritten here.
            if(String.Compare(e.PropertyName, "Name") == 0 && _originalResourceName == null)
            {
                _originalResourceName = this.Name;
            }
        }
        
        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            // Any change in a child list marks the row as modified so the data set sees the
            // resource as changed; DataRow.SetModified is valid only on Unchanged rows, hence the
            // state check.
            if (_row != null && _row.RowState == System.Data.DataRowState.Unchanged)
            {
                _row.SetModified();
            }

            // One handler serves several lists, so the sender's identity decides which specific
            // handler runs.
            if (sender == this._pous)
            {
                this.OnPousListChanged(sender, e);
            }
            
            if(sender == this._interrupts)
            {
                this.OnTargetRelatedVariableListChanged(sender, e);
            }

            // Variables is read into a local so the comparison and the call use the same instance.
            var variablesList = this.Variables;
            if (sender == variablesList)
            {
               this.OnVariablesListChanged(variablesList, e);
             }
            
       }

        #endregion Event handlers
        #endregion Pou Data Type Update to all Pous
    }
}
