/*
 * Holds display data for one dataset column. A new instance shows its own name, is not in use, has
 * Id -1 and DispOrder 1; report code keeps entries that are in use and sorts them by DispOrder.
 */
namespace JALROTIX.PVcRecipePackage.VM
{
    public class DataSetDispInfo
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public int DispOrder { get; set; }
        public bool InUse { get; set; }
        public int Id { get; set; }

        public DataSetDispInfo(string name)
        {
            Name = name;
            DisplayName = name;
            InUse = false;
            Id = -1;
            DispOrder = 1;
        }
    }
}
