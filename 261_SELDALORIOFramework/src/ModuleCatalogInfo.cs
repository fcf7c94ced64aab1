using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Immutable holder of a module's catalog name, category, description and icon; the values are
    /// fixed at construction and only read afterwards.
    /// </summary>
    public class ModuleCatalogInfo : IModuleCatalogInfo
    {
        #region Private Members
        /// <summary>
        /// Module's Catalog Name            
        /// </summary>
        private readonly string catalogName;

        /// <summary>
        /// The category that module belongs to.
        /// </summary>
        private readonly Categories category;

        /// <summary>
        /// Module's description
        /// </summary>
        private readonly string description;

        /// <summary>
        /// Module's image
        /// </summary>
        private readonly System.Drawing.Image icon;
        #endregion

        #region .ctor!
        /// <summary>
        /// Creates the catalog info of a module
        /// </summary>
        /// <param name="catalogName">Module's catalog name</param>        
        /// <param name="category">Module's category</param>
        /// <param name="desc">Module's description</param>
        /// <param name="icon">Module's icon</param> 
        public ModuleCatalogInfo(string catalogName, Categories category, string desc, System.Drawing.Image icon)
        {
            // No argument is checked, so null names, descriptions or icons are stored as given and
            // handed back unchanged by the getters.
            this.catalogName = catalogName;
            this.category = category;
            this.description = desc;
            // The image reference is kept, not copied, so whoever disposes the image also
            // invalidates this icon.
            this.icon = icon;
        }
        #endregion

        #region IIOModuleCatalogInfo Members

        /// <summary>
        /// Returns the catalog name of module.
        /// </summary>
        public string CatalogName
        {
            get { return this.catalogName; }
        }

        /// <summary>
        /// The category that module belongs to.
        /// </summary>
        public Categories Category
        {
            get { return this.category; }
        }

        /// <summary>
        /// Module Description
        /// </summary>
        public string Description
        {
            get { return this.description; }
        }

        /// <summary>
        /// Gets the module icon
        /// </summary>
        public System.Drawing.Image ModuleIcon
        {
            get { return this.icon; }
        }
        #endregion
    }
}
