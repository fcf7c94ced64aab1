/*
 * Byte-backed prompt button values, numbered in declaration order from Ok = 0 to Delete = 7.
 */
namespace ixmeRex.Utility
{
    public enum PromptFormButton : byte { Ok, No, Cancel, Yes, Save, NoSave, Retry, Delete }
}
