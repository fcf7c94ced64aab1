
/*
 * Plain tag record with settable id, data type, name, address and access type. Container is not
 * stored; it returns the same resource string for every instance.
 */
namespace JALROTIX.PVcPrjOrgPackage.Interfaces
{
    public class PVcTagInfo
    {
        #region Properties

        public int Id { get; set; }

        public string DataType { get; set; }

        public string TagName { get; set; }

        public string TagAddress { get; set; }

        public int AccessType { get; set; }

        public string Container
        {
            get { return PVcPrjOrgResources.TagContainerName; }
        }

        #endregion Properties
    }
    
}
