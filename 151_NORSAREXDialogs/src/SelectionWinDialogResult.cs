/*
 * Outcomes of a selection window: confirm with Ok, or Exit.
 */
namespace NORSAREX.Dialogs
{
    public enum SelectionWinDialogResult
    {
        Ok,
        Exit
    }
}
