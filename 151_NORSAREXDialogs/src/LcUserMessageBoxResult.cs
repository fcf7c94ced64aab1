/*
 * Choices a user message box can report; Cancel, as zero, is the default.
 */
namespace NORSAREX.Dialogs
{
    public enum LcUserMessageBoxResult
    {
        Cancel = 0,
        Reset,
        Continue
    }
}
