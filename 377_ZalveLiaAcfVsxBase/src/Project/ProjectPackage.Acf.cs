namespace ZalveLia.Acf.VsxBase.Project
{
    using ZalveLia.Acf.VsxBase.Hierarchy;

    public abstract partial class ProjectPackage
    {
        /// <summary>Follows the shell's selection once the shell is up (null before).</summary>
        public SelectionNodeListener SelectionListener { get; private set; }

        partial void CreateSelectionListener()
        {
            if (SelectionListener == null)
            {
                SelectionListener = new SelectionNodeListener(this);
            }
        }

        partial void DisposeSelectionListener()
        {
            if (SelectionListener != null)
            {
                SelectionListener.Dispose();
                SelectionListener = null;
            }
        }
    }
}
