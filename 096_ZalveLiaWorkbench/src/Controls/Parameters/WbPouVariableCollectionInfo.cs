/*
 * Mirrors a POU's observable variable collection into five observable lists split by kind: input
 * variables, output variables, internal variables, input events and output events. The constructor
 * subscribes to the source's change notifications and replays a Reset to fill the lists. Later
 * adds and removes go through AddVariable and RemoveVariable, which keep each source variable
 * wrapped in at most one list. ApplyNewOrder writes the lists' order back into the source while a
 * flag mutes the resulting notifications. CreateNewVariable builds a uniquely named variable,
 * reorders the source and selects the new wrapper; selection lives on the wrappers and is
 * announced by one event per change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Wpf;

namespace ZalveLia.Workbench.Controls.Parameters
{
    public sealed class WbPouVariableCollectionInfo : ObservableObject, IDisposable
    {
        private IAcfCollection<IAcfVariable> _collection;
        /// <summary>
        /// The lists start out created; each getter rebuilds its list through ResetCollection if
        /// the field has been set to null, as Dispose does.
        /// </summary>
        private ObservableCollection<WbPouVariableInfo> _inputEvents = new ObservableCollection<WbPouVariableInfo>();
        private ObservableCollection<WbPouVariableInfo> _outputEvents = new ObservableCollection<WbPouVariableInfo>();
        private ObservableCollection<WbPouVariableInfo> _inputVariables = new ObservableCollection<WbPouVariableInfo>();
        private ObservableCollection<WbPouVariableInfo> _internalVariables = new ObservableCollection<WbPouVariableInfo>();
        private readonly WbPouInfo _pouInfo;
        private ObservableCollection<WbPouVariableInfo> _outputVariables = new ObservableCollection<WbPouVariableInfo>();
        /// <summary>
        /// True only while ApplyNewOrder runs, so the Move notifications it causes don't reach the
        /// list-building handler.
        /// </summary>
        private bool _isMoving;

        public WbPouVariableCollectionInfo(IAcfCollection<IAcfVariable> collection, WbPouInfo pouInfo)
        {
            _collection = collection;
            _pouInfo = pouInfo;

            Collection.CollectionChanged += Collection_CollectionChanged;
            // Replaying a Reset fills the empty lists from whatever the source already holds,
            // using the same path as later resets.
            Collection_CollectionChanged(Collection, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void Collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // While ApplyNewOrder moves items, the lists already hold the wanted order, so every
            // notification is ignored.
            if (_isMoving)
            {
                return;
            }

            // A Reset clears all five lists and rebuilds them, leaving out variables whose status
            // carries the Deactivated flag.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                InputVariables.Clear();
                InternalVariables.Clear();
                OutputVariables.Clear();
                InputEvents.Clear();
                OutputEvents.Clear();

                foreach (IAcfVariable acfVariable in Collection)
                {
                    if (((IAcfElement) acfVariable).Status.HasFlag(AcfElementStatus.Deactivated))
                    {
                        continue;
                    }

                    AddVariable(acfVariable);
                }

                return;
            }
            // Unlike Reset, the Add path does no Deactivated check. Actions other than Reset, Add
            // and Remove, such as Move or Replace, fall through and change nothing.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // OfType drops any item that is not an IAcfVariable, nulls included.
                foreach (IAcfVariable newVariable in e.NewItems.OfType<IAcfVariable>())
                {
                    AddVariable(newVariable);
                }

                return;
            }

            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (IAcfVariable variable in e.OldItems.OfType<IAcfVariable>())
                {
                    RemoveVariable(variable);
                }

                return;
            }
        }

        public WbPouInfo PouInfo
        {
            get { return _pouInfo; }
        }

        internal void AddVariable(IAcfVariable acfVariable)
        {
            // Local constants never get a wrapper and so never show in any list.
            if (acfVariable.Kind == AcfVariableKind.LocalConstant)
            {
                return;
            }

            // Compares the list now holding the variable with the list its current Kind calls for.
            // For example, a variable listed under InputVariables whose Kind is now OutputVariable
            // gives two different lists, and it is moved.
            ObservableCollection<WbPouVariableInfo> collection = GetCollection(acfVariable);
            ObservableCollection<WbPouVariableInfo> newCollection = GetCollectionFromKind(acfVariable.Kind);

            if (collection == null)
            {
                var variableInfo = new WbPouVariableInfo(this, acfVariable);
                AddToCollection(newCollection, variableInfo);

            }
            else
            {
                // When both lists are the same, nothing happens, so adding the same variable twice
                // does not duplicate it.
                if (collection != newCollection)
                {
                    // The existing wrapper is moved instead of being recreated, so its IsSelected
                    // state carries over to the new list.
                    WbPouVariableInfo variableToChange = collection.FirstOrDefault(v => v.Variable == acfVariable);
                    if (variableToChange != null)
                    {
                        collection.Remove(variableToChange);
                    }

                    AddToCollection(newCollection, variableToChange);
                }
            }
        }

        private ObservableCollection<WbPouVariableInfo> GetCollectionFromKind(AcfVariableKind kind)
        {
            if (kind == AcfVariableKind.InputVariable)
            {
                return InputVariables;
            }

            if (kind == AcfVariableKind.OutputVariable)
            {
                return OutputVariables;
            }

            if (kind == AcfVariableKind.InputEvent)
            {
                return InputEvents;
            }

            if (kind == AcfVariableKind.OutputEvent)
            {
                return OutputEvents;
            }

            // Every kind other than the four named ones lands here, apart from local constants,
            // which AddVariable filters out first.
            return InternalVariables;
        }

        private void AddToCollection(ObservableCollection<WbPouVariableInfo> collection, WbPouVariableInfo variable)
        {
            collection.Add(variable);
        }

        internal void RemoveVariable(IAcfVariable acfVariable)
        {
            // The wrapper is looked up before it is taken out of the lists, so it can still be
            // disposed afterwards.
            WbPouVariableInfo variableInfo = GetVariableInfo(acfVariable);

            // All five lists are checked rather than only the one the Kind points to, because the
            // Kind may have changed since the wrapper was placed.
            TryRemoveCollection(InputVariables, acfVariable);
            TryRemoveCollection(OutputVariables, acfVariable);
            TryRemoveCollection(InternalVariables, acfVariable);
            TryRemoveCollection(InputEvents, acfVariable);
            TryRemoveCollection(OutputEvents, acfVariable);

            if (variableInfo != null)
            {
                variableInfo.Dispose();
            }
        }

        private void TryRefreshCollections()
        {
            // Falls back to the POU's own Variables when _collection is null, which is the case
            // after Dispose.
            IAcfCollection<IAcfVariable> col = _collection ?? (PouInfo != null && PouInfo.Pou != null ? PouInfo.Pou.Variables : null);

            if (col != null)
            {
                // ToList takes a snapshot, and each variable goes through AddVariable, so
                // variables already listed are kept or moved rather than duplicated.
                col.ToList().ForEach(AddVariable);
            }
        }

        private void ResetCollection(ref ObservableCollection<WbPouVariableInfo> collectionToReset)
        {
            // Acts only on a null list: it creates a new list in place through the ref and then
            // refills from the source.
            if (collectionToReset == null)
            {
                collectionToReset = new ObservableCollection<WbPouVariableInfo>();
                TryRefreshCollections();
            }
        }

        private void TryRemoveCollection(ObservableCollection<WbPouVariableInfo> collection, IAcfVariable variable)
        {
            // Wrappers are matched by reference on the wrapped variable; only the first match is
            // removed.
            WbPouVariableInfo variableToRemove = collection.FirstOrDefault(v => v.Variable == variable);
            if (variableToRemove != null)
            {
                collection.Remove(variableToRemove);
            }
        }

        internal WbPouVariableInfo GetVariableInfo(IAcfVariable proxy)
        {
            // Searches the lists in a fixed order and returns the first wrapper that wraps this
            // exact variable, or null if none does.
            WbPouVariableInfo value = InputVariables.FirstOrDefault(v => v.Variable == proxy);

            if (value != null)
            {
                return value;
            }
            value = InternalVariables.FirstOrDefault(v => v.Variable == proxy);

            if (value != null)
            {
                return value;
            }
            value = OutputVariables.FirstOrDefault(v => v.Variable == proxy);

            if (value != null)
            {
                return value;
            }

            value = InputEvents.FirstOrDefault(v => v.Variable == proxy);

            if (value != null)
            {
                return value;
            }
            value = OutputEvents.FirstOrDefault(v => v.Variable == proxy);

            if (value != null)
            {
                return value;
            }

            return null;
        }

        private ObservableCollection<WbPouVariableInfo> GetCollection(IAcfVariable proxy)
        {
            // Returns the list that holds a wrapper for the variable, or null; AddVariable reads
            // null as meaning the variable is new.
            WbPouVariableInfo value = InputVariables.FirstOrDefault(v => v.Variable == proxy);

            if (value != null)
            {
                return InputVariables;
            }
            value = InternalVariables.FirstOrDefault(v => v.Variable == proxy);

            if (value != null)
            {
                return InternalVariables;
            }
            value = OutputVariables.FirstOrDefault(v => v.Variable == proxy);

            if (value != null)
            {
                return OutputVariables;
            }
            value = InputEvents.FirstOrDefault(v => v.Variable == proxy);

            if (value != null)
            {
                return InputEvents;
            }
            value = OutputEvents.FirstOrDefault(v => v.Variable == proxy);

            if (value != null)
            {
                return OutputEvents;
            }

            return null;
        }

        public IAcfCollection<IAcfVariable> Collection
        {
            get { return _collection; }
        }

        public ObservableCollection<WbPouVariableInfo> InputVariables
        {
            get
            {
                // A null list is rebuilt on first read, so code reading the lists after Dispose
                // gets fresh lists filled from the POU.
                if (_inputVariables == null)
                {
                    ResetCollection(ref _inputVariables);
                }
                return _inputVariables;
            }
            private set { _inputVariables = value; }
        }

        public ObservableCollection<WbPouVariableInfo> InternalVariables
        {
            get
            {
                if (_internalVariables == null)
                {
                    ResetCollection(ref _internalVariables);
                }
                return _internalVariables;
            }
            private set { _internalVariables = value; }
        }

        public ObservableCollection<WbPouVariableInfo> OutputVariables
        {
            get
            {
                if (_outputVariables == null)
                {
                    ResetCollection(ref _outputVariables);
                }
                return _outputVariables;
            }
            private set { _outputVariables = value; }
        }

        public ObservableCollection<WbPouVariableInfo> InputEvents
        {
            get
            {
                if (_inputEvents == null)
                {
                    ResetCollection(ref _inputEvents);
                }
                return _inputEvents;
            }
            private set { _inputEvents = value; }
        }

        public ObservableCollection<WbPouVariableInfo> OutputEvents
        {
            get
            {
                if (_outputEvents == null)
                {
                    ResetCollection(ref _outputEvents);
                }
                return _outputEvents;
            }
            private set { _outputEvents = value; }
        }

        /// <summary>
        /// Yields lazily in this order: input events, output events, input variables, internal
        /// variables, output variables. Each enumeration reflects the lists' current contents.
        /// </summary>
        public IEnumerable<WbPouVariableInfo> AllVariables
        {
            get
            {
                foreach (WbPouVariableInfo variableInfo in InputEvents)
                {
                    yield return variableInfo;
                }
                foreach (WbPouVariableInfo variableInfo in OutputEvents)
                {
                    yield return variableInfo;
                }
                foreach (WbPouVariableInfo variableInfo in InputVariables)
                {
                    yield return variableInfo;
                }
                foreach (WbPouVariableInfo variableInfo in InternalVariables)
                {
                    yield return variableInfo;
                }
                foreach (WbPouVariableInfo variableInfo in OutputVariables)
                {
                    yield return variableInfo;
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            try
            {
                // Wrappers are removed and disposed only when the source is an AcfDisposableObject
                // that is not yet disposed; otherwise this step is skipped.
                var disposableCollection = Collection as AcfDisposableObject;
                if (disposableCollection != null && !disposableCollection.IsDisposed)
                {
                    foreach (IAcfVariable variable in Collection)
                    {
                        RemoveVariable(variable);
                    }
                }
            }
            catch (NullReferenceException)
            {
            }
            // The handler is detached before the source reference is dropped, so later changes to
            // that source no longer reach these lists.
            Collection.CollectionChanged -= Collection_CollectionChanged;
            _collection = null;
            // The private setters store null, and a later getter read rebuilds the list through
            // ResetCollection.
            InputVariables = null;
            InternalVariables = null;
            OutputVariables = null;
            InputEvents = null;
            OutputEvents = null;
        }

        #endregion

        /// <summary>
        /// Moves source items so they follow the lists in this order: input variables, output
        /// variables, internal variables, input events, output events. For example, source [A
        /// internal, B input, C output] becomes [B, A, C] after Move(1,0), then [B, C, A] after
        /// Move(2,1), and A is already at index 2.
        /// </summary>
        public void ApplyNewOrder()
        {
            try
            {
                // The finally block clears the flag even if a Move throws, so later notifications
                // are handled again.
                _isMoving = true;
                int index = 0;
                foreach (WbPouVariableInfo variable in InputVariables)
                {
                    // IndexOf is called fresh for each wrapper, because earlier moves shift
                    // positions. Source items held by no list, such as local constants, end up
                    // after all listed ones.
                    int indexInCollection = Collection.IndexOf(variable.Variable);
                    if (indexInCollection != index)
                    {
                        Collection.Move(indexInCollection, index);
                    }
                    index++;
                }
                foreach (WbPouVariableInfo variable in OutputVariables)
                {
                    int indexInCollection = Collection.IndexOf(variable.Variable);
                    if (indexInCollection != index)
                    {
                        Collection.Move(indexInCollection, index);
                    }
                    index++;
                }

                foreach (WbPouVariableInfo variable in InternalVariables)
                {
                    int indexInCollection = Collection.IndexOf(variable.Variable);
                    if (indexInCollection != index)
                    {
                        Collection.Move(indexInCollection, index);
                    }
                    index++;
                }

                foreach (WbPouVariableInfo variable in InputEvents)
                {
                    int indexInCollection = Collection.IndexOf(variable.Variable);
                    if (indexInCollection != index)
                    {
                        Collection.Move(indexInCollection, index);
                    }
                    index++;
                }

                foreach (WbPouVariableInfo variable in OutputEvents)
                {
                    int indexInCollection = Collection.IndexOf(variable.Variable);
                    if (indexInCollection != index)
                    {
                        Collection.Move(indexInCollection, index);
                    }
                    index++;
                }
            }
            finally
            {
                _isMoving = false;
            }
        }

        internal void CreateNewVariable(AcfVariableKind kind)
        {
            // The aggregator of the source is cast to the provider that creates variables and owns
            // the Variables list that gets the new one.
            var daemon = (IAcfVariableCollectionProvider) (object) (Collection).Aggregator;
            IAcfVariable newVariable = daemon.CreateVariable();
            // Only event kinds get the standard Event data type, and only if FindDataType finds
            // one; otherwise the variable keeps its default data type.
            if (kind == AcfVariableKind.InputEvent || kind == AcfVariableKind.OutputEvent)
            {
                IAcfDataType dataType = FindDataType(AcfStandardDataType.Event);
                if (dataType != null)
                {
                    newVariable.DataType = dataType;
                }
            }
            // The name is the kind's text plus a counter. For example, if "InputVariable1" exists,
            // compared case-insensitively in the current culture, the loop tries "InputVariable2"
            // and goes on until a name is free.
            string name = kind.ToString();
            int index = 1;
            newVariable.Name = name + index;
            while (daemon.Variables.FirstOrDefault(v => v.Name.Equals(newVariable.Name, StringComparison.CurrentCultureIgnoreCase)) != null)
            {
                index++;
                newVariable.Name = name + index;
            }
            daemon.Variables.Add(newVariable);
            // Kind is set after the Add, and then ApplyNewOrder syncs the source order with the
            // lists.
            newVariable.Kind = kind;
            ApplyNewOrder();
            // The new wrapper is found by FullName and becomes the only selected variable.
            SelectVariables(AllVariables.Where(vInfo => vInfo.Variable.FullName == newVariable.FullName));
        }

        public IAcfDataType FindDataType(AcfStandardDataType type)
        {
            // Builds a new symbol table on each call and returns the first data type whose
            // StandardDataType matches, or null if none does.
            IAcfSymbolicElementTable table = PouInfo.Pou.CreateSymbolicElementTable();
            IEnumerable<IAcfDataType> dataTypes = table.FindAll<IAcfDataType>();
            return dataTypes.FirstOrDefault(d => d.StandardDataType == type);
        }

        #region SelectedVariableCollection

        public event Action<WbPouVariableCollectionInfo> SelectedVariableChanged;

        public IEnumerable<WbPouVariableInfo> SelectedVariables
        {
            // Filtered lazily, so each enumeration reflects the current IsSelected flags.
            get { return AllVariables.Where(v => v.IsSelected); }
        }

        public void SelectVariables(IEnumerable<WbPouVariableInfo> variables)
        {
            // Every wrapper is cleared first, so only the given variables stay selected, and the
            // event is raised once after both passes.
            foreach (WbPouVariableInfo v in AllVariables)
            {
                v.IsSelected = false;
            }
            foreach (var v in variables)
            {
                v.IsSelected = true;
            }
            TriggerSelectionChanged();
        }

        public void TriggerSelectionChanged()
        {
            // With no subscribers, nothing is raised.
            if (SelectedVariableChanged != null)
            {
                SelectedVariableChanged(this);
            }
        }

        #endregion

    }
}
