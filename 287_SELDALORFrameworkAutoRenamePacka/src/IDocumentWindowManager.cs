/*
 * Separates the refactor services from the editor UI. It opens POU windows and runs commands in
 * them, saves and restores the active window, and posts status-bar progress and conflict errors.
 * VariableRefactorService calls it in sequence: start, collection complete, per-POU progress, then
 * completed.
 */
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Workbench.Internal.Command;

namespace SELDALOR.Framework.AutoRenamePackage
{
    public interface IDocumentWindowManager
    {
        void DoCommand(IAcfEditorDocument documentWindow, IWbCommand command);

        IAcfEditorDocument OpenPouWindow(IAcfPou pou);
    
        void ReportLocalRenameLogicChangeError(IAcfVariable variable, string oldName);
    
        void ReportGlobalRenameLogicChangeError(IAcfVariable variable, string oldName, IAcfPou conflictPou);
    
        void ReportLockedPouOrUnopenPvc(string oldName, bool isSystemVariable, bool hasLockedPou, bool hasUnopenPvc);
    
        void ReportStartRename();
    
        void ReportCrossReferenceCollectionComplete(int numberOfPousToRename);
    
        void ClearStatusBar();
    
        void ReportRenameProgress(string pouName);
    
        void ReportRenameCompleted();
    
        /// <summary>
        /// VariableRefactorService calls this before opening any POU window and calls
        /// RestoreActiveWindow after all edits and handler notifications.
        /// </summary>
        void SaveActiveWindow();
    
        void RestoreActiveWindow();
    }
}
