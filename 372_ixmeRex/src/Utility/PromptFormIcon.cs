/*
 * Byte-backed icon choices, numbered in declaration order; None is the last value, 6.
 */
namespace ixmeRex.Utility
{
    public enum PromptFormIcon : byte { Tick, Cross, Question, Info, Warning, Exclamation, None }
}
