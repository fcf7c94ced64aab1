/*
 * Identity of one module instance. The loader fills the revision and default-revision flag from
 * the instance and the other fields from the type node. CompanyInfo is set only for vendor IDs
 * other than 1 and is null otherwise.
 */
using SELDALOR.MSP.ModuleProfileLoader.Base;
using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;

namespace SELDALOR.MSP.ModuleProfileLoader.ModuleInfo
{
    class ModuleIdentity : IModuleIdentity
    {
        #region Constructors

        #endregion

        #region Properties

        public ushort ModuleType { get; internal set; }
        public ushort? UpModuleID { get; internal set; }
        public ushort VendorID { get; internal set; }
        public ushort ProductType { get; internal set; }
        public ushort ProductCode { get; internal set; }

        public ushort ModuleRevision { get; internal set; }
        public string VendorName { get; internal set; }
        public string CatalogName { get; internal set; }
        public bool IsDefaultRevision { get; internal set; }
        public ICompanyInfo CompanyInfo { get; internal set; }
    

        #endregion
    }
}
