/*
 * Supplies the values shown on a module's general-information tab, reading everything from the
 * page manager given to the constructor. Each property is computed afresh on every read, with no
 * caching or change notification. Text values come from page manager fields, localized resource
 * captions and the XAML resource manager. Visibility flags combine the CanXxx checks on the
 * manager's company info with IsRAModule, so company links, logo and name are all hidden when the
 * vendor ID equals RAModuleID. Each link command is built on read and opens the matching company
 * entry with Process.Start, logging any failure.
 */
namespace SELDALOR.IOFramework
{
    using System;
    using System.Threading;
    using System.IO;
    using SELDALOR.IOFramework.Globalization;
    using log4net;
    using System.Windows.Input;
    using System.Diagnostics;

    /// <summary>
    /// This is a view model class for general information tab in UI.
    /// </summary>
    public class XAMLModuleGeneralPageViewModel
    {
        #region constant
        /// <summary>
        /// Vendor ID that switches the tab to the fixed vendor caption from resources and hides
        /// every company link, the logo and the company name.
        /// </summary>
        private const int RAModuleID = 1;
        #endregion constant

        #region fields
        /// <summary>
        /// May be null; most text getters then return an empty string, and the Can checks return
        /// false.
        /// </summary>
        private IModuleConfigPageMgr moduleConfigPageMgr;
        private static ILog logger_ = LogManager.GetLogger(typeof(XAMLModuleGeneralPageViewModel));
        #endregion fields

        #region constructor
        public XAMLModuleGeneralPageViewModel(IModuleConfigPageMgr mgr)
        {
            this.moduleConfigPageMgr = mgr;
        }
        #endregion constructor

        #region properties
        public string ModuleTypeValue
        {
            get { return this.FormatModuleTypeInfo(); }
        }

        public string ModuleVendorValue
        {
            get { return this.GetVendorName(); }
        }

        public string ModuleDesValue
        {
            get { return this.GetModuleDes(); }
        }

        public string DisplayModuleSlotValue
        {
            get { return this.GetDisplayModuleSlotValue(); }
        }

        public string ModuleRevValue
        {
            get { return this.GetModuleRevsionValue(); }
        }

        public string ModuleImage
        {
            get { return this.GetModuleImage(); }
        }

        public bool IsWebsiteLinkShown
        {
            get { return this.CanWebsiteLinkCommandExecute() && !this.IsRAModule(); }
        }

        public bool IsContactLinkShown
        {
            get { return this.CanContactLinkCommandExecute() && !this.IsRAModule(); }
        }

        public bool IsSupportLinkShown
        {
            get { return this.CanSupportLinkCommandExecute() && !this.IsRAModule(); }
        }

        public bool IsWebLinkSeperatorShown
        {
            // Separator between the website and contact links, shown only when both links are
            // visible.
            get { return this.CanWebsiteLinkCommandExecute() && this.CanContactLinkCommandExecute() && !this.IsRAModule(); }
        }

        public bool IsContactSeperatorShown
        {
            // Shown when the support link is visible along with at least one of the other two;
            // with website and support only, this separator shows and the web-link separator does
            // not.
            get { return (this.CanContactLinkCommandExecute() || this.CanWebsiteLinkCommandExecute()) && this.CanSupportLinkCommandExecute() && !this.IsRAModule(); }
        }

        public bool IsCompanyLogoShown
        {
            get { return this.CanCompanyLogoShown() && !this.IsRAModule(); }
        }

        public bool IsCompanyNameShown
        {
            // The logo check is negated, so for non-matching vendors exactly one of logo and
            // company name is visible; the name even shows when CompanyInfo is absent.
            get { return !this.CanCompanyLogoShown() && !this.IsRAModule(); }
        }

        public ICommand SupportLinkClicked
        {
            // A new LinkCommand is created on every read; its can-execute check is the same
            // non-blank test used by IsSupportLinkShown.
            get { return new LinkCommand(this.SupportLinkCommandExecute, this.CanSupportLinkCommandExecute); }
        }

        public ICommand ContactLinkClicked
        {
            get { return new LinkCommand(this.ContactLinkCommandExecute, this.CanContactLinkCommandExecute); }
        }

        public ICommand WebsiteLinkClicked
        {
            get { return new LinkCommand(this.WebsiteLinkCommandExecute, this.CanWebsiteLinkCommandExecute); }
        }
        #endregion properties

        #region support method
        private string GetModuleImage()
        {
            if (this.moduleConfigPageMgr == null)
            {
                return string.Empty;
            }

            if (this.moduleConfigPageMgr.CompanyInfo == null)
            {
                return string.Empty;
            }

            // Returns the logo string unchanged, with no check that the file exists; the
            // visibility flags do that check.
            return this.moduleConfigPageMgr.CompanyInfo.CompanyLogo;
        }

        private bool IsRAModule()
        {
            if (this.moduleConfigPageMgr.VendorID == RAModuleID)
            {
                return true;
            }

            return false;
        }

        private void SupportLinkCommandExecute()
        {
            if (this.moduleConfigPageMgr == null)
            {
                return;
            }

            if (this.moduleConfigPageMgr.CompanyInfo == null)
            {
                return;
            }

            try
            {
                // The stored support text is handed to Process.Start as is, so it must be
                // something the system can open; any failure is only logged.
                Process.Start(this.moduleConfigPageMgr.CompanyInfo.CompanySupportInfo);
            }
            catch (Exception ex)
            {
                logger_.ErrorFormat("Support link can not be shown: {0}", ex.Message);
            }
        }

        private bool CanSupportLinkCommandExecute()
        {
            // The link is usable only when company info exists and the support entry is not blank
            // or whitespace.
            return this.CanLinkCommandExecute() && !string.IsNullOrWhiteSpace(this.moduleConfigPageMgr.CompanyInfo.CompanySupportInfo);
        }

        private void ContactLinkCommandExecute()
        {
            if (this.moduleConfigPageMgr == null)
            {
                return;
            }

            if (this.moduleConfigPageMgr.CompanyInfo == null)
            {
                return;
            }

            try
            {
                Process.Start(this.moduleConfigPageMgr.CompanyInfo.CompanyContactInfo);
            }
            catch (Exception ex)
            {
                logger_.ErrorFormat("Contact link can not be shown: {0}", ex.Message);
            }
        }

        private bool CanContactLinkCommandExecute()
        {
            return this.CanLinkCommandExecute() && !string.IsNullOrWhiteSpace(this.moduleConfigPageMgr.CompanyInfo.CompanyContactInfo);
        }

        private void WebsiteLinkCommandExecute()
        {
            if (this.moduleConfigPageMgr == null)
            {
                return;
            }

            if (this.moduleConfigPageMgr.CompanyInfo == null)
            {
                return;
            }

            try
            {
                Process.Start(this.moduleConfigPageMgr.CompanyInfo.CompanyWebsite);
            }
            catch (Exception ex)
            {
                logger_.ErrorFormat("Website link can not be shown: {0}", ex.Message);
            }
        }

        private bool CanWebsiteLinkCommandExecute()
        {
            return this.CanLinkCommandExecute() && !string.IsNullOrWhiteSpace(this.moduleConfigPageMgr.CompanyInfo.CompanyWebsite);
        }

        private bool CanCompanyLogoShown()
        {
            // The logo must name an existing file; a blank value or a missing file makes the
            // company name show instead.
            return this.CanLinkCommandExecute() &&
                   !string.IsNullOrWhiteSpace(this.moduleConfigPageMgr.CompanyInfo.CompanyLogo) &&
                   File.Exists(this.moduleConfigPageMgr.CompanyInfo.CompanyLogo);
        }

        private bool CanLinkCommandExecute()
        {
            return this.moduleConfigPageMgr != null && this.moduleConfigPageMgr.CompanyInfo != null;
        }

        private string GetModuleDes()
        {
            if (this.moduleConfigPageMgr == null)
            {
                return string.Empty;
            }

            // Description is treated as a resource key resolved for the current UI culture;
            // managers that are not IXAMLModuleResourceMgr yield an empty string.
            IXAMLModuleResourceMgr xamlResourceMgr = this.moduleConfigPageMgr.ResourceMgr as IXAMLModuleResourceMgr;
            if (xamlResourceMgr == null)
            {
                return string.Empty;
            }

            return xamlResourceMgr.GetString(this.moduleConfigPageMgr.Description, Thread.CurrentThread.CurrentUICulture);
        }

        private string GetVendorName()
        {
            if (this.moduleConfigPageMgr == null)
            {
                return string.Empty;
            }

            // Matching vendors show the resource caption rather than the manager's own VendorName.
            if (this.moduleConfigPageMgr.VendorID == RAModuleID)
            {
                return Resource.VendorNameJaltaTroCaption;
            }

            return this.moduleConfigPageMgr.VendorName;
        }

        private string GetModuleTypeName()
        {
            if (this.moduleConfigPageMgr == null)
            {
                return string.Empty;
            }

            // Values outside the three known module types give an empty string, which makes
            // FormatModuleTypeInfo fall back to the unknown-module caption.
            switch ((ModuleType)this.moduleConfigPageMgr.ModuleType)
            {
                case ModuleType.Emb:
                    return Resource.ModuleCatalogEmbTypeCaption;
                case ModuleType.Exp:
                    return Resource.ModuleCatalogExpTypeCaption;
                case ModuleType.UPM:
                    return Resource.ModuleCatalogUPMTypeCaption;
                default:
                    return string.Empty;
            }
        }

        private string GetProductTypeName()
        {
            if (this.moduleConfigPageMgr == null)
            {
                return string.Empty;
            }

            // Unknown product types also give an empty string and the same fallback.
            switch ((ProductType)this.moduleConfigPageMgr.ProdType)
            {
                case ProductType.GeneralModule:
                    return Resource.ModuleCategoryGeneric;
                case ProductType.DigitalModule:
                    return Resource.ModuleCategoryDigital;
                case ProductType.AnalogModule:
                    return Resource.ModuleCategoryAnalog;
                case ProductType.CommunicateModule:
                    return Resource.ModuleCategoryComms;
                default:
                    return string.Empty;
            }
        }

        private string FormatModuleTypeInfo()
        {
            string moduleTypeName = this.GetModuleTypeName();
            string productTypeName = this.GetProductTypeName();

            // The product type comes first: a DigitalModule of type Exp shows the digital category
            // caption, a space, then the Exp type caption.
            if (!string.IsNullOrWhiteSpace(moduleTypeName) && !string.IsNullOrWhiteSpace(productTypeName))
            {
                return string.Format("{0} {1}", productTypeName, moduleTypeName);
            }
            else
            {
                // If either part is blank, the whole value becomes the unknown-module caption
                // rather than a partial text.
                return Resource.CatalogMgrUnknownModule;
            }
        }

        private string GetModuleRevsionValue()
        {
            if (this.moduleConfigPageMgr == null)
            {
                return string.Empty;
            }

            return Utilities.GetMajorRevsionValue(this.moduleConfigPageMgr.CurrentRevision);
        }

        private string GetDisplayModuleSlotValue()
        {
            // Adds one to the slot id, so 0 displays as "1"; there is no null check here, unlike
            // the other getters.
            return (this.moduleConfigPageMgr.GetModuleSlotId() + 1).ToString();
        }
        #endregion support method
    }
}
