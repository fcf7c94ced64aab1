/*
 * PouRefactorService.cs
 * 
 * This file defines the PouRefactorService class.
 * 
 */

using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Workbench.Internal.CrossReference;
using SELDALOR.CrossReferenceBrowserPackage;
using TorvaZa.ConnectedComponentsWorkbench;
using CCWUtilities = TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.Framework.AutoRenamePackage
{
  /// <summary>
  /// This class handles pou rename. It finds all the pou reference and rename them.
  /// </summary>
  public class PouRefactorService : IDisposable, IPouRefactorService
  {
    private IDocumentWindowManager _documentWindowManager;
    private ICrossReferenceCollector _crossReferenceCollector;
    private List<SELDALOR.Framework.Types.IPouRenameHandler> _refactoringReferences;
    private Dictionary<IAcfPou, List<IAcfPouCall>> _refactoringPouCalls;
    private bool _hasLockedPou;
    private bool _hasUnopenPvc;
    private IEnumerable<IWbCrossReference> _crossReferences;
    private string _oldName;
    private bool _disposed;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="documentWindowManager"></param>
    public PouRefactorService(IDocumentWindowManager documentWindowManager,
      ICrossReferenceCollector crossReferenceCollector)
    {
      _documentWindowManager = documentWindowManager;
      _crossReferenceCollector = crossReferenceCollector;
      _refactoringReferences = new List<SELDALOR.Framework.Types.IPouRenameHandler>();
      _refactoringPouCalls = new Dictionary<IAcfPou, List<IAcfPouCall>>();
      _hasLockedPou = false;
      _hasUnopenPvc = false;
    }


    #region IPouRenameService Members

    /// <summary>
    /// Invoke before the pou is renamed. It goes through all the cross reference items to find the references 
    /// that must be renamed.
    /// </summary>
    /// <param name="pou"></param>
    public void PrePouRename(IAcfPou pou, IAcfSolution2 solution)
    {
      // Unlike the defined-word service, there is no skip for a newly created program unit.
      _documentWindowManager.ReportStartRename();

      _oldName = pou.Name;
      _refactoringReferences.Clear();
      _refactoringPouCalls.Clear();
      //Grabs the Cross References 
      _crossReferences = _crossReferenceCollector.CollectCrossReference(solution);

      bool isFunction = pou is IAcfFunction;

      foreach (IWbCrossReference reference in _crossReferences)
      {
        // Handlers that know how to rename themselves take priority over the generic call and ST
        // handling below.
        SELDALOR.Framework.Types.IPouRenameHandler pouRenameHandler = reference as SELDALOR.Framework.Types.IPouRenameHandler;
        if (pouRenameHandler != null)
        {
          SELDALOR.Framework.Types.IPouRenameHandler handler = pouRenameHandler;
          // Handlers not referencing this unit are dropped here, so only matched ones are notified
          // after the rename.
          if (handler.IsPouReferenced(pou))
          {
            _refactoringReferences.Add(handler);
          }
          continue;
        }

        if (reference.Kind != WbCrossReferenceKind.WBCC_REFKIND_CALL)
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

        // This must be a function call. We save the pou call object to be replaced/updated later
        // along with other pou renaming criteria.
        if (isFunction)
        {
          IAcfPouCall pouCall = reference.Referring as IAcfPouCall;
          if (pouCall != null)
          {
            if (pouCall.CalledPou == pou)
            {
              IAcfLanguageContainer container = CCWUtilities.AcfUtil.GetParentOfType<IAcfLanguageContainer>(pouCall);

              // Only care about ST. If it's FBD or LD, the block need to be deleted and recreated which
              // will lead to container change.
              if (container.Kind == AcfLanguageContainerKind.ST)
              {
                IAcfPou pouContainer = CCWUtilities.AcfUtil.GetParentOfType<IAcfPou>(container);

                // Calls are grouped per containing unit so each unit gets one compound command and
                // one undo step.
                if (!_refactoringPouCalls.ContainsKey(pouContainer))
                {
                  _refactoringPouCalls.Add(pouContainer, new List<IAcfPouCall>());
                }

                _refactoringPouCalls[pouContainer].Add(pouCall);
              }
            }
          }
        }
      }

      _documentWindowManager.ClearStatusBar();
    }

    /// <summary>
    /// Invoke after pou is renamed. 
    /// </summary>
    public void PostPouRename(IAcfPou pou)
    {
      _documentWindowManager.ReportCrossReferenceCollectionComplete(_refactoringReferences.Count);
      _documentWindowManager.SaveActiveWindow();
      // Progress is sized by handler count only, so ST call updates add steps beyond the planned
      // 50 and can exceed 100 before completion.
      foreach (var pouRenameHandler in _refactoringReferences)
      {
        _documentWindowManager.ReportRenameProgress(pou.Name);
        pouRenameHandler.OnPouRenamed(pou);
      }

      // Pou call is the new feature for pou rename. That is, if we find pou call in the cross reference,
      // we use it to replaced/update the pou call expression in the ST.
      // Please refer to PrePouRename() for more information on how refactoringPouCalls
      // is collected.
      foreach (KeyValuePair<IAcfPou, List<IAcfPouCall>> keyValue in _refactoringPouCalls)
      {
        IAcfPou pou1 = keyValue.Key;
        _documentWindowManager.ReportRenameProgress(pou1.Name);
        CompoundCommand compoundCommand = new CompoundCommand();
        IAcfEditorDocument documentWindow = _documentWindowManager.OpenPouWindow(pou1);

        foreach (IAcfPouCall pouCall in keyValue.Value)
        {
          // One text command is made per call, all grouped by the compound command into a single
          // undo step per unit.
          UpdateSTTextCommand updateCommand = new UpdateSTTextCommand(pou1.LangageContainers.First() as IAcfTextLanguageContainer,
            _oldName, pou.Name);

          updateCommand.InsertChange(pouCall.TextBufferLocation.TextBufferCharIndex);

          compoundCommand.PushCommand(updateCommand);
        }
        _documentWindowManager.DoCommand(documentWindow, compoundCommand);
      }
      if (_hasLockedPou || _hasUnopenPvc)
      {
        // true for isSystemVariable suppresses the undo hint added for variable renames.
        _documentWindowManager.ReportLockedPouOrUnopenPvc(_oldName, true, _hasLockedPou, _hasUnopenPvc);
      }
      _hasLockedPou = false;
      _hasUnopenPvc = false;
      _documentWindowManager.RestoreActiveWindow();
      // We only refactor references that is selected for rename. (Except pou call:))
      _refactoringReferences.Clear();
      _refactoringPouCalls.Clear();
      CrossReferenceUtilities.DisposeStCrossReferences(_crossReferences);
      _crossReferences = null;
      _documentWindowManager.ReportRenameCompleted();
    }

    #endregion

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
  }
}
