/*
 * Keeps run-mode-download markings on controller variables in step with how many consumers
 * reference them. VarRefMonitor subscribes to each registered consumer's change event and turns
 * every Add, Remove or Replace into per-name calls on one lazily built RmdVariableMarker. The
 * marker resolves a name to its root variable and skips variables its filter rejects. It keeps a
 * count per root name in a static list shared by every marker instance. It asks the marking
 * service to mark the variable while that count is above zero and to unmark it once the count
 * reaches zero; RmdVariableReferenceCount holds one such count.
 */
namespace SELDALOR.RunModeDownload.VariableMarker
{
    using System;
    using System.Collections.Generic;
    using ZalveLia.Acf.Control;
    using ZalveLia.JALRITO.RMD.Vsx;
    using SELDALOR.CCWShellUtilities;
    using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

    /// <summary>
    /// Carries one change notification; OriginalVarNames stays null unless it is passed, and the
    /// monitor reads it only for Replace, where it lists the names being swapped out.
    /// </summary>
    public class VarRefChangedEventArgs : EventArgs
    {
        private readonly VarRefChangedAction changeAction;
        private readonly IEnumerable<string> varName;
        private readonly IEnumerable<string> oriVarName;

        public VarRefChangedEventArgs(VarRefChangedAction changeAction, IList<string> varNames, IList<string> oriVarNames = null)
        {
            this.changeAction = changeAction;
            // The lists are stored by reference, not copied, so later changes the caller makes to
            // them show through the properties.
            this.varName = varNames;
            this.oriVarName = oriVarNames;
        }

        public VarRefChangedAction VarChangeAction
        {
            get { return this.changeAction; }
        }

        public IEnumerable<string> VariableNames
        {
            get { return this.varName; }
        }

        public IEnumerable<string> OriginalVarNames
        {
            get { return this.oriVarName; }
        }
    }

    public class RmdVariableMarker
    {
        protected IRmdVariableMarking RmdVariableMarking;
        /// <summary>
        /// Optional filter; when null every resolved variable is handled, otherwise the mark,
        /// unmark and update methods return early for variables it maps to false.
        /// </summary>
        private readonly Func<IAcfVariable, bool> predicate;

        /// <summary>
        /// Serializes count increments and decrements made through this instance.
        /// </summary>
        private readonly object synObj = new object();

        /// <summary>
        /// Leaves the marking service unset so RmdVariableMarkingSrv fetches it from AcfUtil on
        /// first use.
        /// </summary>
        public RmdVariableMarker(Func<IAcfVariable, bool> predicate) : this(predicate, null) 
        {

        }

        public RmdVariableMarker(Func<IAcfVariable, bool> predicate, IRmdVariableMarking rmdVariableMarkingSrv)
        {
            this.RmdVariableMarking = rmdVariableMarkingSrv;
            this.predicate = predicate;
        }

        /// <summary>
        /// Re-derives the marked state from the current count without changing it: no entry or a
        /// zero count unmarks, and any positive count marks. The count is looked up by the name's
        /// root, while the variable comes from Micro800Utility directly rather than through the
        /// overridable GetAcfVariable.
        /// </summary>
        public void UpdateVariableRmdRestrictState(string varName)
        {
            IAcfVariable acfVar = Micro800Utility.GetRootIAcfVariable(varName);
            if (acfVar == null) { return; }

            if (this.predicate != null &&
                this.predicate(acfVar) == false)
            {
                return;
            }

            RmdVariableReferenceCount varRefCnt =
                FindReferenceCountObj(VariableUtility.GetVariableRootName(varName));
            if (varRefCnt == null || varRefCnt.ReferenceCount == 0)
            {
                this.UnmarkVariable(acfVar);
            }
            else
            {
                this.MarkVariable(acfVar);
            }
        }

        /// <summary>
        /// Same as the string overload, but the count key is derived from the variable's own name;
        /// a null variable or one the filter rejects is a no-op.
        /// </summary>
        public void UpdateVariableRmdRestrictState(IAcfVariable acfVar)
        {
            if (acfVar == null) { return; }

            if (this.predicate != null &&
                this.predicate(acfVar) == false)
            {
                return;
            }

            RmdVariableReferenceCount varRefCnt =
                FindReferenceCountObj(VariableUtility.GetVariableRootName(VariableUtility.GetVariableName(acfVar)));
            if (varRefCnt == null || varRefCnt.ReferenceCount == 0)
            {
                this.UnmarkVariable(acfVar);
            }
            else
            {
                this.MarkVariable(acfVar);
            }
        }

        /// <summary>
        /// Adds one reference for the name's root and makes sure the variable is marked. A blank
        /// name, an unresolvable or filtered-out variable, or a missing marking service returns
        /// before the count changes.
        /// </summary>
        public void MarkVariableWithRefCount(string varName)
        {
            if (this.RmdVariableMarkingSrv == null) { return; }
            if (string.IsNullOrWhiteSpace(varName)) { return; }
            IAcfVariable acfVar = this.GetAcfVariable(varName);
            if (acfVar == null) { return; }
            if (this.predicate != null &&
                this.predicate(acfVar) == false)
            {
                return;
            }

            // For example, a first add creates an entry with count 1, and a second add for the
            // same root raises it to 2.
            this.IncrementReferenceCount(varName);

            this.MarkVariable(acfVar);
        }

        public void UnmarkVariableWithRefCount(string varName)
        {
            if (this.RmdVariableMarkingSrv == null) { return; }
            if (string.IsNullOrWhiteSpace(varName)) { return; }
            IAcfVariable acfVar = this.GetAcfVariable(varName);
            if (acfVar == null) { return; }
            if (this.predicate != null &&
                this.predicate(acfVar) == false)
            {
                return;
            }

            // Stays marked while other references remain; with count 2, one remove leaves 1 and
            // returns here. A name with no entry yields 0 and falls through to unmark.
            if (this.DecrementReferenceCount(varName) > 0) { return; }

            // UnmarkVariable also drops the count entry, so a later add for the same root starts
            // again at 1.
            this.UnmarkVariable(acfVar);
        }
        
        /// <summary>
        /// Clears the counts of every marker instance because the list is static; markings already
        /// made are left in place.
        /// </summary>
        public static void ResetReferenceCount()
        {
             VariableReferenceCounts.Clear();
        }

        /// <summary>
        /// Overridable lookup used by the ref-count methods, so a subclass can resolve names
        /// differently.
        /// </summary>
        protected virtual IAcfVariable GetAcfVariable(string varName)
        {
            return Micro800Utility.GetRootIAcfVariable(varName);
        }

        protected virtual string GetAcfVariableName(IAcfVariable acfVar)
        {
            return VariableUtility.GetVariableName(acfVar);
        }

        /// <summary>
        /// Returns the injected service, or fetches one from AcfUtil on first access and caches it;
        /// if the fetch yields null, it is tried again on the next access.
        /// </summary>
        protected virtual IRmdVariableMarking RmdVariableMarkingSrv
        {
            get
            {
                return this.RmdVariableMarking ??
                            (this.RmdVariableMarking = AcfUtil.GetRmdVariableMarkingService());
            }
        }

        private void MarkVariable(IAcfVariable acfVar)
        {
            // A variable that is already marked is not marked again when a further reference
            // arrives.
            if (this.RmdVariableMarkingSrv.IsMarkedVariable(acfVar) == true) { return; }

            this.RmdVariableMarkingSrv.MarkVariable(acfVar);
        }

        private void UnmarkVariable(IAcfVariable acfVar)
        {
            // A variable that is not marked returns here, and its count entry is left untouched.
            if (this.RmdVariableMarkingSrv.IsMarkedVariable(acfVar) == false) { return; }

            // Removes the entry for this variable's root name before unmarking, so a zero-count
            // entry does not linger after the mark is gone.
            ResetReferenceCount(this.GetAcfVariableName(acfVar));
            this.RmdVariableMarkingSrv.UnmarkVariable(acfVar);
        }

        private void IncrementReferenceCount(string varName)
        {
            lock (synObj)
            {
                var varRootName = VariableUtility.GetVariableRootName(varName); // varName may be structure name/structure instance name/array
                RmdVariableReferenceCount varRefCnt = FindReferenceCountObj(varRootName);
                if (varRefCnt == null)
                {
                    // A new entry starts at 1, so the first reference needs no separate increment.
                    VariableReferenceCounts.Add(new RmdVariableReferenceCount(varRootName));
                }
                else
                {
                    varRefCnt.IncrementReference();
                }
            }
        }
        
        /// <summary>
        /// Returns the count left after one decrement, or 0 when no entry exists for the root name.
        /// </summary>
        private int DecrementReferenceCount(string varName)
        {
            int refCnt = 0;
            lock (synObj)
            {
                RmdVariableReferenceCount varRefCnt = FindReferenceCountObj(VariableUtility.GetVariableRootName(varName));
                if (varRefCnt != null)
                {
                    refCnt = varRefCnt.DecrementReference();
                }
            }
            return refCnt;
        }

        /// <summary>
        /// Removes every entry whose name matches the root name ignoring case, whereas
        /// FindReferenceCountObj compares case-sensitively.
        /// </summary>
        private static void ResetReferenceCount(string varName) 
        {
            if (VariableReferenceCounts == null) { return; }
            if (VariableReferenceCounts.Count > 0)
            {
                var targetName = VariableUtility.GetVariableRootName(varName);
                VariableReferenceCounts.RemoveAll((refCnt) =>
                    {
                        return string.Compare(refCnt.VariableName, targetName, StringComparison.OrdinalIgnoreCase) == 0;
                    });
            }
        }
        
        /// <summary>
        /// Returns the first entry whose name equals the target exactly, or null when there is
        /// none.
        /// </summary>
        private static RmdVariableReferenceCount FindReferenceCountObj(string targetName)
        {
            return VariableReferenceCounts.Find((refCnt) =>
            {
                return string.Compare(refCnt.VariableName, targetName, StringComparison.Ordinal) == 0;
            });
        }

        /// <summary>
        /// Static, so all RmdVariableMarker instances share one set of counts;
        /// IncrementReferenceCount adds an entry only when no exact match exists.
        /// </summary>
        private static readonly List<RmdVariableReferenceCount> VariableReferenceCounts = new List<RmdVariableReferenceCount>();
    }

    /// <summary>
    /// Holds how many references one root variable name currently has.
    /// </summary>
    public class RmdVariableReferenceCount
    {
        private int referenceCount;

        private readonly object synObj = new object();

        public RmdVariableReferenceCount(string varName)
        {
            this.VariableName = varName;
            // Starts at 1 because an entry is created only when its first reference arrives.
            this.referenceCount = 1;
        }

        public string VariableName { get; private set; }

        public int ReferenceCount
        {
            get { return this.referenceCount; }
        }

        public int IncrementReference()
        {
            lock (this.synObj)
            {
                this.referenceCount++;
            }
            // The count is read after the lock is released, so a concurrent change can show in the
            // returned value.
            return this.ReferenceCount;
        }

        public int DecrementReference()
        {
            lock (this.synObj)
            {
                this.referenceCount--;
                // Clamps at zero; for example, decrementing a count of 0 gives -1, which is reset
                // to 0, so extra removes never make it negative.
                if (this.referenceCount < 0)
                {
                    this.referenceCount = 0;
                }
            }
            return this.referenceCount;
        }
    }

    /// <summary>
    /// Routes consumer reference-change events to a single RmdVariableMarker.
    /// </summary>
    public class VarRefMonitor : IVarRefMonitor
    {
        private RmdVariableMarker variableMarker;

        /// <summary>
        /// A writable public static field holding a shared monitor.
        /// </summary>
        public static VarRefMonitor Instance = new VarRefMonitor();
        
        /// <summary>
        /// Override to change which variables are counted and marked; the default passes
        /// VariableUtility.IsUserDefinedVar as the marker's predicate.
        /// </summary>
        protected virtual Func<ZalveLia.Acf.Control.IAcfVariable, bool> GetFilter()
        {
            return VariableUtility.IsUserDefinedVar;
        }

        /// <summary>
        /// Created on first access with GetFilter's predicate, then reused for every later event.
        /// </summary>
        protected virtual RmdVariableMarker VariableMarker
        {
            get
            {
                return this.variableMarker ??
                        (this.variableMarker = new RmdVariableMarker(this.GetFilter()));
            }
        }

        /// <summary>
        /// A null argument is ignored; names are forwarded one at a time, so each listed name adds
        /// or removes one reference.
        /// </summary>
        private void VarRefChanged(object sender, VarRefChangedEventArgs e)
        {
            var evtData = e;
            if (evtData == null) { return; }

            VarRefChangedAction action = evtData.VarChangeAction;
            switch (action)
            {
                case VarRefChangedAction.Add:
                    {
                        foreach (string varName in evtData.VariableNames)
                        {
                            this.DoAdd(varName);
                        }
                    }
                    break;
                case VarRefChangedAction.Remove:
                    {
                        foreach (string varName in evtData.VariableNames)
                        {
                            this.DoRemove(varName);
                        }
                    }
                    break;
                // Removes run before adds; for example, replacing A with A when A has count 1
                // drops it to 0, unmarks it and deletes its entry, then re-adds it at count 1 and
                // marks it again.
                case VarRefChangedAction.Replace:
                    {
                        foreach (string varName in evtData.OriginalVarNames)
                        {
                            this.DoRemove(varName);
                        }
                        foreach (string varName in evtData.VariableNames)
                        {
                            this.DoAdd(varName);
                        }
                    }
                    break;
            }
        }

        private void DoAdd(string varName)
        {
            // Checking here also avoids building the marker for a blank name.
            if (string.IsNullOrWhiteSpace(varName)) { return; }

            this.VariableMarker.MarkVariableWithRefCount(varName);
        }

        private void DoRemove(string varName)
        {
            if (string.IsNullOrWhiteSpace(varName)) { return; }

            this.VariableMarker.UnmarkVariableWithRefCount(varName);
        }

        /// <summary>
        /// Each call adds another subscription, so a consumer registered twice has each of its
        /// changes counted twice.
        /// </summary>
        public void Register(IVariableConsumer varConsumer)
        {
            if (varConsumer == null) { return; }

            varConsumer.VariableReferenceChanged += this.VarRefChanged;
        }
    }
}
