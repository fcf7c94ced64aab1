using System;

namespace SELDALOR.Framework.AutoRenamePackage
{
  //This class provides a way in know that multiple element have been renamed using a batch rename operation
  //so a single undo can undo all the renames

  public class AutoRenameService : IAutoRenameService
  {
    /// <summary>
    /// Nesting depth; StartBatchRename and StopBatchRename calls are expected to pair.
    /// </summary>
    private int batchCount = 0;

    internal bool IsInBatchRename
    {
      get { return (batchCount > 0 ? true : false); }
    }

    internal event EventHandler BatchRenameStopped;

    public void StartBatchRename()
    {
      ++batchCount;
    }

    /// <summary>
    /// Extra Stop calls cannot push the count below zero. BatchRenameStopped fires every time the
    /// count is zero after a Stop, including an unmatched one.
    /// </summary>
    public void StopBatchRename()
    {
      if (batchCount > 0)
      {
        --batchCount;
      }

      if (batchCount == 0 && BatchRenameStopped != null)
      {
        BatchRenameStopped(this, new EventArgs());
      }
    }

    public bool IsExpansionMoveInserting
    {
      get;
      set;
    }

    public bool IsRenamingIOVariables
    {
      get;
      set;
    }
  }
}
