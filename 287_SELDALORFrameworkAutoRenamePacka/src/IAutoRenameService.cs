/*
 * Declares batch-rename start and stop, plus two flags read while variable renames run.
 */
using System;
using ZalveLia.Workbench.Aam;

namespace SELDALOR.Framework.AutoRenamePackage
{
    public interface IAutoRenameService
    {
        void StartBatchRename();

        void StopBatchRename();

        Boolean IsExpansionMoveInserting { get; set; }

        Boolean IsRenamingIOVariables { get; set; }
    }
}
