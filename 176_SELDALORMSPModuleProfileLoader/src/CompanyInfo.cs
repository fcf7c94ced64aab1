/*
 * Stores four company strings passed in at construction and hands them out through ICompanyInfo.
 */
using SELDALOR.MSP.ModuleProfileLoader.Base;

namespace SELDALOR.MSP.ModuleProfileLoader
{
    class CompanyInfo : ICompanyInfo
    {
        private string companyLogo;
        private string companyWebsite;
        private string companyContactInfo;
        private string companySupportInfo;

        /// <summary>
        /// Arguments are stored as given, with no null or format check.
        /// </summary>
        public CompanyInfo(string companyLogo, string companyWebsite, string companyContactInfo, string companySupportInfo)
        {
            this.companyLogo = companyLogo;
            this.companyWebsite = companyWebsite;
            this.companyContactInfo = companyContactInfo;
            this.companySupportInfo = companySupportInfo;
        }

        /// <summary>
        /// This is the only property with a setter, so the logo string can be replaced after
        /// construction. The website, contact and support strings stay as constructed.
        /// </summary>
        public string CompanyLogo
        {
            get
            { return this.companyLogo; }
            set
            { this.companyLogo = value; }
        }

        public string CompanyWebsite
        {
            get { return this.companyWebsite; }
        }

        public string CompanyContactInfo
        {
            get { return this.companyContactInfo; }
        }

        public string CompanySupportInfo
        {
            get { return this.companySupportInfo; }
        }
    }
}
