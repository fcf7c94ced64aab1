using Syncfusion.Windows.Forms.Grid.Grouping;

namespace ZalveLia.Workbench.SyncfusionGridCore
{
    /// <summary>
    /// The workbench's grouping grid: the grid control that the workbench's grid views are built on.
    /// </summary>
    public class GridCore : GridGroupingControl
    {
    }
}
