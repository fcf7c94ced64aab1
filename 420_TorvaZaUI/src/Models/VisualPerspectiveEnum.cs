namespace TorvaZa.UI.Models
{
    /// <summary>
    /// How the list that an item was chosen from was shown: as a tree of names or as rows of the
    /// manager's columns.
    /// </summary>
    public enum VisualPerspectiveEnum
    {
        TreeView,
        DataGrid
    }
}
