namespace ZalveLia.ObviFen.Workbench.ImportExport.GUI.Model
{
    /// <summary>
    /// One name offered for an imported item (ImportedItem.NameChoises): the item's own name, which
    /// replaces the existing element when IsReplace is set, or a free name to import it under.
    /// </summary>
    public class NamedItem
    {
        public string Name { get; set; }

        public bool IsReplace { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
