namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    /// <summary>What is done with the window frame of a document once it is opened.</summary>
    public enum WindowFrameShowAction
    {
        Open,
        Show,
        ShowNoActivate,
        Hide,
        DontShow,
    }
}
