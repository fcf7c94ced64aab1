namespace ZalveLia.Acf.VsxBase.Project
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio.Shell;

    /// <summary>
    /// The "Projects / Build" options page: whether a clean or a rebuild is done without asking
    /// first (read by the build configurations through the DTE properties of the page).
    /// </summary>
    [ComVisible(true)]
    [Guid("5d2e7a64-1f0b-4c2a-9a51-7c1f0e8b3d21")]
    public class BuildOptionPage : DialogPage
    {
        [DefaultValue(false)]
        public bool DontAskBeforeClean { get; set; }

        [DefaultValue(false)]
        public bool DontAskBeforeRebuild { get; set; }
    }
}
