namespace ZalveLia.Acf.VsxBase.Project
{
    /// <summary>The build side is an ACF part, so that a controller project's factory can make it.</summary>
    public partial class BuildableProjectConfiguration : IAcfPart
    {
        private readonly object _syncRoot = new object();

        public object SyncRoot
        {
            get { return _syncRoot; }
        }
    }
}
