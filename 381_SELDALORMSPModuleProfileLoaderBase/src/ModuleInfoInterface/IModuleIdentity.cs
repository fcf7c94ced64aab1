using SELDALOR.MSP.ModuleProfileLoader.Base;

namespace SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface
{
    /// <summary>
    /// The identity by which a module is matched: vendor, product type and code, revision.
    /// </summary>
    public interface IModuleIdentity
    {
        ushort ModuleType { get; }
        ushort? UpModuleID { get; }
        ushort VendorID { get; }
        ushort ProductType { get; }
        ushort ProductCode { get; }
        ushort ModuleRevision { get; }
        string VendorName { get; }
        string CatalogName { get; }
        bool IsDefaultRevision { get; }
        ICompanyInfo CompanyInfo { get; }
    }
}
