namespace ZalveLia.Acf.VsxBase.Project
{
    using Microsoft.VisualStudio.Shell;

    /// <summary>
    /// An error-list task of a build message: where it starts (Line, Column) and ends in the
    /// document, and the sub-category (the element or view) that the editor shows it in.
    /// </summary>
    public class LogErrorTask : ErrorTask
    {
        public string SubCategory { get; set; }

        public int EndLine { get; set; }

        public int EndColumn { get; set; }
    }
}
