namespace SELDALOR.MSP.ModuleProfileLoader.Base
{
    /// <summary>
    /// The module vendor's company details shown with a module.
    /// </summary>
    public interface ICompanyInfo
    {
        string CompanyLogo { get; set; }
        string CompanyWebsite { get; }
        string CompanyContactInfo { get; }
        string CompanySupportInfo { get; }
    }
}
