namespace ZalveLia.ObviFen.Workbench.ImportExport.GUI.Model
{
    /// <summary>
    /// Marks the variables-only import, which appends to the existing element instead of
    /// replacing it (ImportedData.Append). No file reads a member of it.
    /// </summary>
    public class AppendedData
    {
    }
}
