/*
 * Carries a variable rename through to the code that refers to it. PreVariableRename runs while
 * the variable still has its old name: it gathers cross references, records for each referring POU
 * the expressions that use the old name, and notes rename handlers and locked-POU or
 * unopened-project conflicts. PostVariableRename runs after the name changes. If the new name
 * would collide with a same-named local or global (compared case-insensitively), it writes the old
 * name back. Otherwise it runs one compound command per POU in that POU's window. State carries
 * from Pre to Post in fields, so the two calls must be paired; everything is cleared at the end of
 * Post.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Workbench.Internal.CrossReference;
using ZalveLia.Workbench.Internal.Command;
using SELDALOR.CrossReferenceBrowserPackage;
using SELDALOR.Framework.Types;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.Framework.AutoRenamePackage
{
    public class VariableRefactorService : IDisposable, IVariableRefactorService
    {
        /// <summary>
        /// Maps each POU to the expressions in it that use the old name.
        /// GetAllReferencingExpression fills it during Pre, and Post turns each entry into edit
        /// commands.
        /// </summary>
        private Dictionary<IAcfPou, List<IAcfExpression>> _pouToExpression = new Dictionary<IAcfPou, List<IAcfExpression>>();
        private IDocumentWindowManager _documentWindowManager;
        private ICrossReferenceCollector _crossReferenceCollector;
        private List<IVariableRenameHandler> _refactoringReferences;
        /// <summary>
        /// Plain variable references kept after the shadowing filter; CheckForLogicChange rescans
        /// them when a variable inside a POU is renamed.
        /// </summary>
        private List<IWbCrossReference> _localReferences;
        private string _oldName;
        private bool _disposed;
        /// <summary>
        /// Set when Pre skips a newly created element or when Post writes the old name back. While
        /// set, Pre returns at once, and the next Post clears the flag and returns without doing
        /// anything.
        /// </summary>
        private bool _ignoreNextChange;
        private bool _hasLockedPou;
        private bool _hasUnopenPvc;
        /// <summary>
        /// Name passed to RenameUtility.IsNewElement to recognise freshly created variables whose
        /// first rename is not propagated.
        /// </summary>
        private const string _newVariableName = "NewVariable";
        /// <summary>
        /// Cross references from the collector. During a batch they are reused across renames;
        /// otherwise they are disposed at the end of each Post, and also when a batch stops.
        /// </summary>
        private IEnumerable<IWbCrossReference> _crossReferences;
        private AutoRenameService _autoRenameService;
        /// <summary>
        /// Variables already renamed in the current batch, used as a set (key and value are the
        /// same); emptied when the batch stops.
        /// </summary>
        private Dictionary<IAcfVariable, IAcfVariable> _encounteredVariables;

        public VariableRefactorService(IDocumentWindowManager documentWindowManager, ICrossReferenceCollector crossReferenceCollector, AutoRenameService autoRenameService)
        {
            _documentWindowManager = documentWindowManager;
            _crossReferenceCollector = crossReferenceCollector;
            _autoRenameService = autoRenameService;
            // Lets the end of a batch release the cached cross references and the
            // encountered-variable set.
            _autoRenameService.BatchRenameStopped += _autoRenameService_BatchRenameStopped;
            _refactoringReferences = new List<IVariableRenameHandler>();
            _localReferences = new List<IWbCrossReference>();
            _encounteredVariables = new Dictionary<IAcfVariable, IAcfVariable>();
            _hasLockedPou = false;
            _hasUnopenPvc = false;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            // The collector is disposed only when called through Dispose(); a second call returns
            // early because of _disposed.
            if (disposing)
            {
                _crossReferenceCollector.Dispose();
            }

            _disposed = true;
        }

        #region IVariableRefactorService Members

        public void PreVariableRename(IAcfVariable variable, IAcfSolution2 solution)
        {
            // The flag is left set here so that the matching Post can clear it.
            if (_ignoreNextChange)
                return;

            _pouToExpression.Clear();
            // Captured before the name changes, because every later lookup in Pre and Post uses
            // the old name.
            _oldName = string.Copy(variable.Name);

            if (RenameUtility.IsNewElement(variable, _newVariableName))
            {
                _ignoreNextChange = true;
                return;
            }

            _documentWindowManager.ReportStartRename();

            // Null for a variable that is not inside a POU; references in any POU are then
            // eligible.
            IAcfPou pouOfVariable = variable.GetParentOfType<IAcfPou>();

            // Outside a batch the references are collected afresh for every rename; within a batch
            // the first collection is reused.
            if (!_autoRenameService.IsInBatchRename || _crossReferences == null)
            {
                _crossReferences = _crossReferenceCollector.CollectCrossReference(solution);
            }

            // POUs found to declare their own variable with the old name, used as a set so each
            // POU is checked only once.
            Dictionary<IAcfPou, IAcfPou> localVarShadowPouList = new Dictionary<IAcfPou, IAcfPou>();

            foreach (IWbCrossReference reference in _crossReferences)
            {
                // Handler references are kept only if they reference this variable, and they never
                // reach expression collection.
                IVariableRenameHandler refactoringReference = reference as IVariableRenameHandler;

                if (refactoringReference != null)
                {
                    if (refactoringReference.IsVariableReferenced(variable))
                    {
                        _refactoringReferences.Add(refactoringReference);
                    }

                    continue;
                }

                // Conflicts only raise flags here: a POU means it is locked, a project means it is
                // not open. Post reports them only for variables whose parent is a resource.
                if (reference.Kind == WbCrossReferenceKind.OtherConflict)
                {
                    if (reference.Referred is IAcfPou)
                    {
                        _hasLockedPou = true;
                    }
                    else if (reference.Referred is IAcfProject)
                    {
                        _hasUnopenPvc = true;
                    }

                    continue;
                }

                IAcfVariable updatedVariable = reference.Referred as IAcfVariable;

                if (updatedVariable == null || reference.Referring == null)
                    continue;

                IAcfPou containingPou = reference.Referring.GetParentOfType<IAcfPou>();

                // For a variable inside a POU, only references from that same POU count.
                if (pouOfVariable != null && pouOfVariable != containingPou)
                    continue;

                // Check if we are dealing  with variables that are shadowing a parent variable
                if (pouOfVariable == null && (!_autoRenameService.IsRenamingIOVariables))
                {
                    // Example: renaming a variable outside any POU from Speed, where POU P
                    // declares a local speed. P is added to the list, and every reference from P
                    // is skipped, because the match ignores case. References with no containing
                    // POU are skipped as well.
                    if (containingPou == null || localVarShadowPouList.ContainsKey(containingPou))
                    {
                        continue;
                    }

                    if (HasLocalVariableOfName(containingPou, _oldName))
                    {
                        localVarShadowPouList.Add(containingPou, containingPou);
                        continue;
                    }
                }

                _localReferences.Add(reference);  //only add child pou reference that are not in local var shadow pou list

                bool isStructuredText = false;

                if (containingPou != null)
                {
                    // The first language container decides the kind, and a reference with no
                    // containing POU counts as non-ST. The flag passed below is true for non-ST
                    // POUs.
                    isStructuredText = containingPou.LangageContainers.First().Kind == AcfLanguageContainerKind.ST;
                }

                RenameUtility.GetAllReferencingExpression(reference.Referring, _oldName, !isStructuredText, _pouToExpression);
            }

            _documentWindowManager.ClearStatusBar();
        }

        public void PostVariableRename(IAcfVariable variable)
        {
            if (_ignoreNextChange)
            {
                _ignoreNextChange = false;
                return;
            }

            // The count is the number of POUs that will be edited.
            _documentWindowManager.ReportCrossReferenceCollectionComplete(_pouToExpression.Count);

            // In a batch, unless expansion-move insertion is on, the name length must stay the
            // same; for example, Motor1 to Motor2 passes, while Motor1 to Motor10 throws. Renaming
            // the same variable twice in one batch also throws. Both cases clear the per-rename
            // state first.
            if (_autoRenameService.IsInBatchRename)
            {
                if (!_autoRenameService.IsExpansionMoveInserting && (variable.Name.Length != _oldName.Length))
                {
                    ResetRenameState();
                    throw new NotSupportedException();
                }
                if (_encounteredVariables.ContainsKey(variable))
                {
                    ResetRenameState();
                    throw new NotSupportedException();
                }
                _encounteredVariables[variable] = variable;
            }

            // System variables skip the collision check and always go to the edit path.
            if (!VariableUtility.IsSystemVariable(variable) && CheckForLogicChange(variable, out IAcfPou conflictingPou))
            {
                // A null POU means a local variable collided with a global; otherwise a global
                // collided with a local in that POU.
                if (conflictingPou == null)
                {
                    _documentWindowManager.ReportLocalRenameLogicChangeError(variable, _oldName);
                }
                else
                {
                    _documentWindowManager.ReportGlobalRenameLogicChangeError(variable, _oldName, conflictingPou);
                }

                // Set before writing back the old name, so that any rename pair that follows is
                // skipped. No POU edits are applied on this path.
                _ignoreNextChange = true;
                variable.Name = _oldName;
            }
            else
            {
                _documentWindowManager.SaveActiveWindow();

                foreach (KeyValuePair<IAcfPou, List<IAcfExpression>> kvp in _pouToExpression)
                {
                    IAcfPou pou = kvp.Key;

                    _documentWindowManager.ReportRenameProgress(pou.Name);

                    // All edits for one POU are bundled into a single compound command, run in
                    // that POU's window.
                    CompoundCommand commands = new CompoundCommand();
                    IAcfEditorDocument windowFrame = _documentWindowManager.OpenPouWindow(pou);

                    if (pou.LangageContainers.First().Kind == AcfLanguageContainerKind.ST)
                    {
                        IAcfTextLanguageContainer textContainer = pou.LangageContainers.First() as IAcfTextLanguageContainer;
                        // ST POUs get one text command that swaps the old name for the new one at
                        // each recorded position. Each stored expression is cast to a text-buffer
                        // location provider to obtain its character index.
                        UpdateSTTextCommand textCommand = new UpdateSTTextCommand(textContainer, _oldName, variable.Name);

                        foreach (IAcfTextBufferLocationPartProvider reference in _pouToExpression[pou])
                        {
                            textCommand.InsertChange(reference.TextBufferLocation.TextBufferCharIndex);
                        }

                        commands.PushCommand(textCommand);
                    }
                    else
                    {
                        IEnumerable<IAcfVariableAccess> variableAccesses = _pouToExpression[pou].OfType<IAcfVariableAccess>();

                        foreach (IAcfVariableAccess variableAccess in variableAccesses)
                        {
                            // The current reference is captured before the command changes it, and
                            // the new one is computed from the old and new names.
                            string oldReference = string.Copy(variableAccess.Reference);
                            string newReference = RenameUtility.GetUpdatedReference(variableAccess, _oldName, variable.Name);
                            UpdateAstReferenceCommand command = new UpdateAstReferenceCommand(variableAccess, oldReference, newReference);
                            commands.PushCommand(command);
                        }

                        IEnumerable<IAcfPouCall> pouCalls = _pouToExpression[pou].OfType<IAcfPouCall>();

                        foreach (IAcfPouCall pouCall in pouCalls)
                        {
                            // A POU call's instance name is replaced as a whole by the variable's
                            // new name.
                            string oldInstanceName = string.Copy(pouCall.InstanceName);
                            string newInstanceName = variable.Name;
                            UpdatePouCallInstanceCommand command = new UpdatePouCallInstanceCommand(pouCall, oldInstanceName, newInstanceName);
                            commands.PushCommand(command);
                        }
                    }

                    _documentWindowManager.DoCommand(windowFrame, commands);
                }

                foreach (IVariableRenameHandler refactoringReference in _refactoringReferences)
                {
                    // Handlers are notified after the POU edits are queued, and they receive the
                    // old name.
                    refactoringReference.OnVariableRenamed(variable, _oldName);
                }

                _documentWindowManager.RestoreActiveWindow();

                if (_hasLockedPou || _hasUnopenPvc)
                {
                    if (variable.Parent is IAcfResource)
                    {
                        _documentWindowManager.ReportLockedPouOrUnopenPvc(_oldName, VariableUtility.IsSystemVariable(variable), _hasLockedPou, _hasUnopenPvc);
                    }
                }
            }

            // Both outcomes end here, so the next rename starts with empty collections and cleared
            // flags.
            _oldName = string.Empty;
            _pouToExpression.Clear();
            _refactoringReferences.Clear();
            _localReferences.Clear();
            _hasLockedPou = false;
            _hasUnopenPvc = false;

            // Within a batch, the references stay cached until BatchRenameStopped.
            if (!_autoRenameService.IsInBatchRename)
            {
                CrossReferenceUtilities.DisposeStCrossReferences(_crossReferences);
                _crossReferences = null;
            }

            _documentWindowManager.ReportRenameCompleted();
        }

        private bool CheckForLogicChange(IAcfVariable variable, out IAcfPou conflictingPou)
        {
            conflictingPou = null;

            // For a variable whose parent is a resource, the first POU to be edited that already
            // declares the new name is a conflict. Example: renaming Count to Idx, where POU P
            // uses Count and declares idx, returns true with P.
            if (variable.Parent is IAcfResource)
            {
                // a global variable is being renamed and we need to check for logic conflict against local variables

                foreach (KeyValuePair<IAcfPou, List<IAcfExpression>> kvp in _pouToExpression)
                {
                    IAcfPou pou = kvp.Key;

                    if (pou.Variables.FirstOrDefault(x => string.Compare(x.Name, variable.Name, StringComparison.OrdinalIgnoreCase) == 0) != null)
                    {
                        conflictingPou = pou;
                        return true;
                    }
                }
            }
            else // a local variable is being renamed and we need to check for conflict against global variables
            {
                // With no kept references there is nothing that could change meaning.
                if (_localReferences.Count == 0)
                    return false;

                IAcfResource resource = variable.GetParentOfType<IAcfResource>() as IAcfResource;
                IAcfVariableCollectionProvider varProvider = resource as IAcfVariableCollectionProvider;

                // If the resource has no variable with the new name, there is no conflict. When no
                // variable provider is found, the check continues.
                if (varProvider != null && varProvider.Variables.FirstOrDefault(x => string.Compare(x.Name, variable.Name, StringComparison.OrdinalIgnoreCase) == 0) == null)
                    return false;

                Dictionary<IAcfPou, List<IAcfExpression>> pouToExpression = new Dictionary<IAcfPou, List<IAcfExpression>>();

                foreach (IWbCrossReference reference in _localReferences)
                {
                    // Each referring element is rescanned for expressions that already use the new
                    // name; any hit counts as a conflict, with conflictingPou left null.
                    RenameUtility.GetAllReferencingExpression(reference.Referring, variable.Name, false, pouToExpression);
                }

                if (pouToExpression.Count > 0)
                    return true;
            }

            return false;
        }

        private bool HasLocalVariableOfName(IAcfPou program, string name)
        {

            return program.Variables.Any(x => string.Compare(x.Name, name, StringComparison.OrdinalIgnoreCase) == 0);
        }

        /// <summary>
        /// Clears the per-rename state only; the cached cross references, the encountered set and
        /// _ignoreNextChange are left as they are.
        /// </summary>
        private void ResetRenameState()
        {
            _oldName = string.Empty;
            _pouToExpression.Clear();
            _refactoringReferences.Clear();
            _localReferences.Clear();
            _hasLockedPou = false;
            _hasUnopenPvc = false;
        }
      
        #endregion

        private void _autoRenameService_BatchRenameStopped(object sender, EventArgs e)
        {           
            // Runs when the batch ends: the cached references are released, and the next rename
            // collects them afresh.
            CrossReferenceUtilities.DisposeStCrossReferences(_crossReferences);
            _crossReferences = null;
            _encounteredVariables.Clear();
        }
    }
}
