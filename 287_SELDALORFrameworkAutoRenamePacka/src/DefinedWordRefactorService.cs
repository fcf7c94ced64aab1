/*
 * DefinedWordRefactorService.cs
 * 
 * This class implements the IDefinedWordRefactorService interface. It handles renaming defined words and reference update.
 * 
 */

using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Workbench.Internal.CrossReference;
using SELDALOR.CrossReferenceBrowserPackage;
using SELDALOR.Framework.AutoRenamePackage;
using SELDALOR.Core.Globalization;
using TorvaZa.ConnectedComponentsWorkbench;
using CCWUtilities = TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.Framework.AutoRenamePackage
{
  /// <summary>
  /// This class implements the IDefinedWordRefactorService interface. It handles renaming defined words and reference update.
  /// </summary>
  public class DefinedWordRefactorService : IDefinedWordRefactorService, IDisposable
  {
    private const string _newDefinedWordName = "NewDefine";
    private Dictionary<IAcfPou, List<IAcfExpression>> _pouToExpression;
    private IDocumentWindowManager _documentWindowManager;
    private ICrossReferenceCollector _crossReferenceCollector;
    private bool _disposed;
    private bool _ignoreNextChange;
    private string _oldName;
    private bool _hasLockedPou;
    private IEnumerable<IWbCrossReference> _crossReferences;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="documentWindowManager"></param>
    public DefinedWordRefactorService(IDocumentWindowManager documentWindowManager, ICrossReferenceCollector crossReferenceCollector)
    {
      _documentWindowManager = documentWindowManager;
      _crossReferenceCollector = crossReferenceCollector;
      _pouToExpression = new Dictionary<IAcfPou, List<IAcfExpression>>();
    }

    #region IDefinedWordRefactorService Members

    /// <summary>
    /// Invoke before the defined word is renamed. It collects all reference that are affected by this rename.
    /// The reference collection will include local defined word reference and global defined word reference.
    /// </summary>
    /// <param name="definedWord"></param>
    /// <param name="solution"></param>
    public void PreDefinedWordRename(IAcfDefinedWord definedWord, IAcfSolution2 solution)
    {
      // Set when the element still has its default name; the matching Post call clears it and
      // skips the update.
      if (_ignoreNextChange)
      {
        return;
      }

      // Cleared first so references from an earlier rename never leak into this one.
      _pouToExpression.Clear();

      // Store the old name. This is used in post rename.
      _oldName = string.Copy(definedWord.Name);

      // A defined word still being created under its default name is not refactored; the flag
      // makes the next Post call a no-op.
      if (RenameUtility.IsNewElement(definedWord, _newDefinedWordName))
      {
        _ignoreNextChange = true;
        return;
      }

      _documentWindowManager.ReportStartRename();

      _crossReferences = _crossReferenceCollector.CollectCrossReference(solution);

      // Iterate through all the references for the old name.
      foreach (IWbCrossReference reference in _crossReferences)
      {
        // A call reference to a program unit stands for a unit that cannot be scanned; it is only
        // recorded for the warning.
        if (reference.Kind == WbCrossReferenceKind.WBCC_REFKIND_CALL)
        {
          if (reference.Referred is IAcfPou)
          {
            _hasLockedPou = true;
          }
          continue;
        }

        if (reference.Referred is IAcfDefinedWord)
        {
          if (reference.Referring != null)
          {
            IAcfPou pou = CCWUtilities.AcfUtil.GetParentOfType<IAcfPou>(reference.Referring);
            // isST picks text-based matching for ST and expression-tree matching otherwise; a
            // reference with no parent program unit is treated as non-ST.
            bool isST = false;
            if (pou != null)
            {
              isST = pou.LangageContainers.First().Kind == AcfLanguageContainerKind.ST;
            }
            RenameUtility.GetAllReferencingExpression(reference.Referring, _oldName, !isST, _pouToExpression);
          }
        }
      }

      _documentWindowManager.ClearStatusBar();
    }

    /// <summary>
    /// Invoke after the defined word is renamed. It updates all the references using commands (refer to ZalveLia.Workbench.Command).
    /// </summary>
    /// <param name="definedWord"></param>
    public void PostDefinedWordRename(IAcfDefinedWord definedWord)
    {
      // If this flag is true, simply set the flag to false and return. The flag is set to true
      // when the defined word expansion is not completed.
      if (_ignoreNextChange)
      {
        _ignoreNextChange = false;
        return;
      }

      // Progress is split across program units, e.g. 5 units give 50/5 = 10 per unit.
      _documentWindowManager.ReportCrossReferenceCollectionComplete(_pouToExpression.Count);
      _documentWindowManager.SaveActiveWindow();

      // Some defined words may be referenced in readonly language containers. So we need to nativate to the 
      // pous scanned in PreDefinedWordRename() and update the references.
      foreach (KeyValuePair<IAcfPou, List<IAcfExpression>> keyValue in _pouToExpression)
      {
        IAcfPou pou = keyValue.Key;

        _documentWindowManager.ReportRenameProgress(pou.Name);

        CompoundCommand compoundCommand = new CompoundCommand();
        IAcfEditorDocument documentWindow = _documentWindowManager.OpenPouWindow(pou);

        // Only the first language container is checked, so a mixed program unit is updated as that
        // container's kind.
        if (pou.LangageContainers.First().Kind == AcfLanguageContainerKind.ST)
        {
          // Update ST expression.
          UpdateSTTextCommand updateCommand = new UpdateSTTextCommand(pou.LangageContainers.First() as IAcfTextLanguageContainer,
            _oldName, definedWord.Name);

          foreach (IAcfExpression expression in keyValue.Value)
          {
            // All offsets go into one command so the text is rewritten in a single undoable step.
            updateCommand.InsertChange(expression.TextBufferLocation.TextBufferCharIndex);
          }

          compoundCommand.PushCommand(updateCommand);
        }
        else
        {
          // Update FBD expression.
          foreach (IAcfVariableAccess expression in keyValue.Value.OfType<IAcfVariableAccess>())
          {
            string oldReference = string.Copy(expression.Reference);
            string newReference = RenameUtility.GetUpdatedReference(expression,
              _oldName, definedWord.Name);

            UpdateAstReferenceCommand updateCommand = new UpdateAstReferenceCommand(expression, oldReference, newReference);
            compoundCommand.PushCommand(updateCommand);

          }
        }
        _documentWindowManager.DoCommand(documentWindow, compoundCommand);
      }
      _documentWindowManager.RestoreActiveWindow();
      if (_hasLockedPou)
      {
        _documentWindowManager.ReportLockedPouOrUnopenPvc(_oldName, false, _hasLockedPou, false);
      }

      // State is reset for the next rename; the cross references are disposed only after every
      // command has run.
      _oldName = string.Empty;
      _pouToExpression.Clear();
      _hasLockedPou = false;
      CrossReferenceUtilities.DisposeStCrossReferences(_crossReferences);
      _crossReferences = null;
      _documentWindowManager.ReportRenameCompleted();
    }

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (_disposed)
        return;
      if (disposing)
      {
        _crossReferenceCollector.Dispose();
      }

      _disposed = true;
    }

    #endregion
  }
}
