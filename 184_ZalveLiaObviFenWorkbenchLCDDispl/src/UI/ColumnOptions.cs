namespace ZalveLia.ObviFen.Workbench.LCDDisplay.UI
{
    /// <summary>
    /// The saved layout of one grid column: the property it shows, its width and whether it is shown.
    /// </summary>
    public class ColumnOptions
    {
        public string Name { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; }
    }
}
