/*
 * Holds the cross-reference data for one ACF solution and the views built from it. RefreshData
 * collects raw references through the injected collector, turns them into entry models, records
 * locked POUs and unopened projects, rebuilds the project tree data, derives the unused variables,
 * and then raises DataRefreshed. The extraction steps must run in that order: the first fills the
 * locked-POU list and the set of referenced root variables, which the later steps read. ClearData
 * empties the same state and raises DataCleared. DeleteUnusedVariables works from the last
 * computed unused list and writes its warnings to the general output pane.
 */
namespace SELDALOR.CrossReferenceBrowserPackage
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Core.Rights;
    using ZalveLia.ObviFen.Core.Authoring;
    using ZalveLia.ObviFen.Control.Iec61131;
    using ZalveLia.Workbench.Internal.CrossReference;
    using Microsoft.VisualStudio.Shell.Interop;
    using SELDALOR.Core.Globalization;
    using SELDALOR.CrossReferenceBrowserPackage.Model;
    using SELDALOR.CrossReferenceBrowserPackage.SolutionData;
    using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
    using TorvaZa.ConnectedComponentsWorkbench.Utilities;

    public class CrossReferenceDataService : ICrossReferenceDataService
    {
        /// <summary>
        /// Dispose object on destroy state.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Get access to the ccw package logger
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static SELDALOR.Logger.CCWLogger Logger
        {
            get
            {
                // Created on first use; because GetCurrentMethod runs inside this getter,
                // DeclaringType is this class, so the logger is named after
                // CrossReferenceDataService.
                if (_logger == null)
                {
                    _logger = SELDALOR.Logger.CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                }

                return _logger;
            }
        }

        private static SELDALOR.Logger.CCWLogger _logger = null;

        /// <summary>
        /// Owned by this service: Dispose(true) disposes it, so it must not be shared with another
        /// owner that disposes it too.
        /// </summary>
        private ICrossReferenceCollector _crossReferenceCollector;

        private List<CrossReferenceEntryModel> _crossReferenceModels;
        /// <summary>
        /// Raw references from the collector. They are kept so they can be passed to
        /// DisposeStCrossReferences before each new collection and on ClearData, which is why the
        /// list is never simply replaced.
        /// </summary>
        private List<IWbCrossReference> _crossReferences;
        /// <summary>
        /// Filled only by ExtractUnusedVariables and read by DeleteUnusedVariables, so a delete
        /// acts on the result of the last refresh.
        /// </summary>
        private List<SymbolicElementModel> _unusedElements;

        private ProjectTreeInfoExtractor _projectTreeInfoExtractor;

        private IAcfSolution2 _iacfSolution;

        private SolutionItemData _solutionItemData;

        /// <summary>
        /// Used as a set of referenced root variables; each key maps to itself, and only
        /// ContainsKey lookups read it.
        /// </summary>
        private Dictionary<IAcfSymbolicElement, IAcfSymbolicElement> _elementDictionary;

        /// <summary>
        /// Set during ExtractUnusedVariables when any POU-local variable is a UDF or UDFB variable,
        /// whether or not that variable is used.
        /// </summary>
        private bool _anyUDFOrUDFBVariableExists;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeated calls a no-op; only the collector is released, and the
        /// lists and frames are left as they are.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this._crossReferenceCollector.Dispose();
            }

            this.disposed = true;
        }

        public IVsWindowFrame CrossReferenceWindowFrame { get; set; }
        public IVsWindowFrame UnusedVariableWindowFrame { get; set; }

        /// <summary>
        /// Filled from OtherConflict references whose referred element is a POU, then passed to the
        /// project tree extractor; a non-empty list stops global variables from being reported as
        /// unused.
        /// </summary>
        private List<IAcfPou> _lockedPous = new List<IAcfPou>();
        public bool AnyUDFOrUDFBVariableExists { get { return _anyUDFOrUDFBVariableExists; } }
        public bool HasLockedPous { get { return _lockedPous.Count > 0; } }

        public IEnumerable<IAcfPou> LockedPous { get { return _lockedPous; } }


        /// <summary>
        /// Filled from OtherConflict references whose referred element is a project; like locked
        /// POUs, any entry stops globals from being reported as unused.
        /// </summary>
        private List<IAcfProject> _unopenedPvcProjects = new List<IAcfProject>();
        public bool HasUnopenedPvcProjects { get { return _unopenedPvcProjects.Count > 0; } }

        /// <summary>
        /// Only stores the solution and creates empty containers; nothing is collected until
        /// RefreshData is called.
        /// </summary>
        public CrossReferenceDataService(IAcfSolution2 solution, ICrossReferenceCollector crossReferenceCollector)
        {
            _crossReferenceCollector = crossReferenceCollector;

            _crossReferences = new List<IWbCrossReference>();
            _crossReferenceModels = new List<CrossReferenceEntryModel>();
            _unusedElements = new List<SymbolicElementModel>();
            _solutionItemData = new SolutionItemData();
            _elementDictionary = new Dictionary<IAcfSymbolicElement, IAcfSymbolicElement>();
            _iacfSolution = solution;

            _projectTreeInfoExtractor = new ProjectTreeInfoExtractor();
        }

        /// <summary>
        /// Returns the live list, which later refreshes and ClearData clear and refill in place, so
        /// a caller holding it sees those changes.
        /// </summary>
        public IEnumerable<CrossReferenceEntryModel> GetCrossReferences()
        {
            return this._crossReferenceModels;
        }

        /// <summary>
        /// ExtractSolutionData replaces this object on each refresh, so a reference taken earlier
        /// keeps the old tree data.
        /// </summary>
        public SolutionItemData GetSolutionData()
        {
            return _solutionItemData;
        }

        public IEnumerable<SymbolicElementModel> GetUnusedElements()
        {
            return _unusedElements;
        }

        public SELDALOR.DisplayThemeManagerService.IDisplayThemeManagerService DisplayThemeManagerService { get; set; }

        /// <summary>
        /// Refreshes for a given solution
        /// </summary>
        /// <param name="solution"></param>
        public void RefreshData(IAcfSolution2 solution)
        {
            // The three extraction steps depend on each other: tree data needs the locked POUs,
            // and unused variables need both the tree data and the referenced root set.
            this._iacfSolution = solution;
            ExtractCrossReferences();
            ExtractSolutionData();
            ExtractUnusedVariables();
            OnDataRefreshed();
        }

        /// <summary>
        /// Refreshes for current solution
        /// </summary>
        public void RefreshData()
        {
            // Reads whatever solution is current now, so the solution passed to the constructor is
            // not reused here.
            this._iacfSolution = SolutionItemsUtil.GetAcfSolution2();
            this.RefreshData(this._iacfSolution);
        }

        public event EventHandler DataRefreshed;
        /// <summary>
        /// Handlers are checked for null first, so refreshing with no subscribers does nothing.
        /// </summary>
        protected virtual void OnDataRefreshed()
        {
            if (this.DataRefreshed != null)
            {
                this.DataRefreshed(this, EventArgs.Empty);
            }
        }

        public event EventHandler DataCleared;
        protected virtual void OnDataCleared()
        {
            if (this.DataCleared != null)
            {
                this.DataCleared(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns true when either frame reports itself on screen (IsOnScreen gives 1); frames
        /// that are not set count as hidden.
        /// </summary>
        public bool IsCrossReferenceWindowVisible()
        {
            int isOnScreen;
            if (CrossReferenceWindowFrame != null)
            {
                CrossReferenceWindowFrame.IsOnScreen(out isOnScreen);
                if (isOnScreen == 1)
                {
                    return true;
                }
            }

            if (UnusedVariableWindowFrame != null)
            {
                UnusedVariableWindowFrame.IsOnScreen(out isOnScreen);
                if (isOnScreen == 1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Clear all model data.
        /// Notify outside as needed.
        /// </summary>
        public void ClearData()
        {
            if (_crossReferenceModels != null)
            {
                _crossReferenceModels.Clear();
            }

            if (_unusedElements != null)
            {
                _unusedElements.Clear();
            }

            if (_crossReferences != null)
            {
                // The references are passed to the disposal helper before the list is emptied, so
                // none are dropped without it.
                CrossReferenceUtilities.DisposeStCrossReferences(_crossReferences);
                _crossReferences.Clear();
            }

            if (_elementDictionary != null)
            {
                _elementDictionary.Clear();
            }

            if (_lockedPous != null)
            {
                _lockedPous.Clear();
            }

            if (_unopenedPvcProjects != null)
            {
                _unopenedPvcProjects.Clear();
            }

            // Clears the current tree data object in place; copies taken before an earlier refresh
            // replaced it are not touched.
            _solutionItemData.ClearSolutionItemData();

            OnDataCleared();
        }

        private void ExtractCrossReferences()
        {
            // All lists are reset first, so a missing solution or one with no projects ends with
            // empty reference, entry, locked-POU and project lists.
            _lockedPous.Clear();
            _unopenedPvcProjects.Clear();
            _crossReferenceModels.Clear();
            CrossReferenceUtilities.DisposeStCrossReferences(_crossReferences);
            _crossReferences.Clear();

            if (_iacfSolution != null)
            {
                if (_iacfSolution.Projects.Count == 0)
                {
                    return;
                }

                _crossReferences.AddRange(_crossReferenceCollector.CollectCrossReference(_iacfSolution));

                // References with no referred element are ignored. OtherConflict references go
                // only to the locked or unopened lists, and the rest become entries only when they
                // also have a referring element.
                foreach (IWbCrossReference xref in _crossReferences)
                {
                    if (xref.Referred != null)
                    {
                        // An OtherConflict whose referred element is neither a POU nor a project
                        // is dropped without being recorded.
                        if (xref.Kind == WbCrossReferenceKind.OtherConflict)
                        {
                            if (xref.Referred is IAcfPou)
                            {
                                _lockedPous.Add((IAcfPou)xref.Referred);
                            }
                            else if (xref.Referred is IAcfProject)
                            {

                                _unopenedPvcProjects.Add(xref.Referred as IAcfProject);
                            }
                        }
                        else if (xref.Referring != null)
                        {
                            _crossReferenceModels.Add(new CrossReferenceEntryModel(xref));
                        }
                    }
                }

                // Only the root variable of each referenced variable is recorded, so
                // any use of a member marks the whole root as used.
                _elementDictionary.Clear();
                // This pass walks every collected reference, including conflicts and ones without
                // a referring element. For example, a use of member b of structure a records a, so
                // a is not reported as unused.
                foreach (IWbCrossReference wbXref in _crossReferences)
                {
                    IAcfVariable variable = wbXref.Referred as IAcfVariable;
                    if (variable != null)
                    {
                        IAcfVariable rootVar = VariableUtility.GetRootIAcfVariable(variable);
                        if (rootVar != null && !_elementDictionary.ContainsKey(rootVar))
                        {
                            _elementDictionary.Add(rootVar, rootVar);
                        }
                    }
                }

            }
        }

        private void ExtractSolutionData()
        {
            // Locked POUs are passed along so the tree extractor can take them into account; the
            // returned object replaces the previous one.
            _solutionItemData = _projectTreeInfoExtractor.ExtractProjectTreeInfo(_iacfSolution, _lockedPous);
        }

        private void ExtractUnusedVariables()
        {
            this._unusedElements.Clear();
            this._anyUDFOrUDFBVariableExists = false;
            // Each controller project is handled in turn. Globals are checked only under the
            // condition below, while POU locals are always checked.
            foreach (ControllerProjectData projectData in _solutionItemData.ControllerProjectDataList)
            {
                // With any locked POU or unopened project, no global variable is listed as unused
                // at all.
                if (!HasLockedPous && !HasUnopenedPvcProjects)
                {
                    foreach (ElementData global in projectData.GlobalVars)
                    {
                        IAcfVariable variable = global.Element as IAcfVariable;
                        // Only user-defined, non-system global variables qualify; any other global
                        // element is never listed.
                        if (variable != null && VariableUtility.IsUserDefinedVar(variable) && !VariableUtility
                                .IsSystemVariable(variable))
                        {
                            IAcfSymbolicElement symbolicElement = (IAcfSymbolicElement)(global.Element);
                            if (!_elementDictionary.ContainsKey(symbolicElement))
                            {
                                _unusedElements.Add(
                                    SymbolicElementModelFactory.ConstructUnusedElementModel(symbolicElement));
                            }
                        }
                    }
                }

                foreach (PouData programData in projectData.PouList)
                {
                    foreach (ElementData local in programData.LocalVars)
                    {
                        // Sets the flag before the usage check, so a UDF or UDFB variable that is
                        // in use still sets it.
                        if (VariableUtility.IsUDFOrUDFBVariable(local.Element as IAcfVariable))
                        {
                            _anyUDFOrUDFBVariableExists = true;
                        }

                        IAcfSymbolicElement symbolicElement = (IAcfSymbolicElement)(local.Element);
                        // Locals are compared against root variables only, so a local whose member
                        // is referenced counts as used.
                        if (!_elementDictionary.ContainsKey(symbolicElement))
                        {
                            _unusedElements.Add(SymbolicElementModelFactory.ConstructUnusedElementModel(symbolicElement));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delete all variables which are in the model of unused variables.
        /// </summary>
        public void DeleteUnusedVariables(bool includeUdfbAndUdfVariables)
        {
            // Parents where the user cancelled a password prompt; remaining unused variables of
            // those parents are skipped for the rest of this call.
            List<IAcfVariableCollectionProvider> parentsWhereExceptionOccurred = new List<IAcfVariableCollectionProvider>();
            // Declared outside the loop body so the catch block can record the parent being
            // handled when the prompt was cancelled.
            IAcfVariableCollectionProvider collectionProvider = null;
            bool hasRmcViolation = false;
            bool hasUdfbInputVariables = false;

            // Each variable is handled on its own: a skip or a caught exception moves on to the
            // next one, and _unusedElements itself is not changed here.
            foreach (SymbolicElementModel unusedElement in _unusedElements)
            {
                try
                {
                    IAcfVariable unusedVariable = (unusedElement.SymbolicElement as IAcfVariable);

                    // Variables without a parent are skipped without any message.
                    if (unusedVariable.Parent != null)
                    {
                        // In RMC mode, global variables are checked against the delete permission.
                        if ((Utility.IsMicro800InRmcMode()) && unusedVariable.Parent is IAcfResource)
                        {
                            IAcfAttributes attributes = unusedVariable as IAcfAttributes;
                            if (attributes != null)
                            {
                                IAcfFeaturePermissionDynamicEvaluation permissionFeature = AcfFeatureMatrixUtility.PermissionFeatureDeleteVariable as IAcfFeaturePermissionDynamicEvaluation;
                                List<IAcfElementFeatureArg> argsList = new List<IAcfElementFeatureArg>();
                                // The Aam viewpoint of the variable is the argument for the
                                // permission check; when it is missing, the check runs with an
                                // empty argument list.
                                IAcfElement acfElement = unusedVariable.GetViewpoint(AcfViewpoint.Aam) as IAcfElement;
                                if (acfElement != null)
                                    argsList.Add(new AcfElementFeatureArg(acfElement));

                                // Deletion is refused only when the variable is ForcibleOnly and
                                // the delete permission is not fully granted; the variable is
                                // skipped and a warning is written once after the loop.
                                if (AcfAttributesUtility.GetElementModifier(attributes.Attributes) == AcfUserAccessModifier.ForcibleOnly && !AcfFeatureMatrixUtility.HasAllAccess(permissionFeature, argsList))
                                {
                                    hasRmcViolation = true;
                                    continue;   // Proceed to handle the next variable as we can delete other variables.
                                }
                            }
                        }

                        // Skip UDF and UDFB variables unless they are included.
                        if (!includeUdfbAndUdfVariables && VariableUtility.IsUDFOrUDFBVariable(unusedVariable))
                            continue;

                        // Output variables of functions are not deleted.
                        if (includeUdfbAndUdfVariables && (unusedVariable.Parent is IIsa5Function) && unusedVariable.Kind == AcfVariableKind.Output)
                        {
                            hasUdfbInputVariables = true;
                            continue;   // Proceed to handle the next variable as we can delete other variables.
                        }

                        // Deletion means removing the variable from its parent's variable
                        // collection; a parent that is not a collection provider leaves the
                        // variable in place.
                        collectionProvider = unusedVariable.Parent as IAcfVariableCollectionProvider;
                        if (parentsWhereExceptionOccurred.Contains(collectionProvider))
                            continue;

                        if (collectionProvider != null)
                            collectionProvider.Variables.Remove(unusedVariable);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);

                    // Only a cancelled password prompt blocks that parent; any other exception is
                    // logged, and later variables of the same parent are still tried.
                    if (ex is Isa5PasswordPromptCanceledByUserException)
                    {
                        parentsWhereExceptionOccurred.Add(collectionProvider);
                    }
                }
            }

            // The general pane is cleared on every call, even when no warning follows; each
            // warning is written at most once, however many variables triggered it.
            OutputWindowUtility.ClearOutputPane(ShellRes.OutWindowGeneralPaneTitle);

            // This condition is for messages during deletion in RMC Mode.
            if (hasRmcViolation)
                WriteToOutputWindow(CrossReferenceBrowser.WarnDeleteUnusedVariablesMessageForRMC);

            // This condition is for messages about output variables that were not deleted.
            if (hasUdfbInputVariables)
                WriteToOutputWindow(CrossReferenceBrowser.WarnDeletingOutputVariables);
        }

        private void WriteToOutputWindow(string message)
        {
            // Appends a newline so each warning sits on its own line in the general output pane.
            string line = string.Format(message + Environment.NewLine);
            OutputWindowUtility.WriteToGeneralOutputPane(line, false, true);
        }
    }
}
