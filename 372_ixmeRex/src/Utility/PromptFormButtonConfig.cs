/*
 * Byte-backed button combinations, numbered in declaration order from Ok = 0 to DeleteCancel = 6.
 */
namespace ixmeRex.Utility
{
    public enum PromptFormButtonConfig : byte { Ok, OkCancel, YesNo, YesNoCancel, SaveNoSaveCancel, RetryCancel, DeleteCancel }
}
