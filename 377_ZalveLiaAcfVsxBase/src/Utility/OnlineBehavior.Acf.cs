namespace ZalveLia.Acf.VsxBase.Utility
{
    using ZalveLia.Acf.DebugEngine;

    /// <summary>
    /// Whether the user may edit an element now: elements are edited in design mode only, not
    /// while the debugger runs or breaks (online).
    /// </summary>
    public static class OnlineBehavior
    {
        public static bool IsElementEditable(object element)
        {
            return IsSelectionEditable();
        }

        public static bool IsSelectionEditable()
        {
            return (DebuggerListener.Instance.DebugMode & ~AcfDBGMODE.DBGMODE_EncMask) == AcfDBGMODE.DBGMODE_Design;
        }
    }
}
