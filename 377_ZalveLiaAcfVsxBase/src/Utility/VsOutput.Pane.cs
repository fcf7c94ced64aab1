namespace ZalveLia.Acf.VsxBase.Utility
{
    public sealed partial class VsOutput
    {
        /// <summary>Writes to the pane of the given name, showing it and giving it focus as asked.</summary>
        public static void PrintToOutputWindow(string message, bool show, bool activeFocus, string wndName)
        {
            Print(wndName, message, show, activeFocus);
        }
    }
}
