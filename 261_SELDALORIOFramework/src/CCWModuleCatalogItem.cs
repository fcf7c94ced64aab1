namespace SELDALOR.IOFramework
{
    using System;
    using System.Drawing;
    using SELDALOR.CatalogService;
    using SELDALOR.Micro800.Globalization;
    using SELDALOR.IOFramework.Globalization;

    /// <summary>
    /// Represents a catalog item for module
    /// </summary>
    public class CCWModuleCatalogItem : IDeviceCatalogItem, IComparable<CCWModuleCatalogItem>
    {
        /// <summary>
        /// Catalog separator
        /// </summary>
        private const string categorySeparator = "/";

        /// <summary>
        /// IModuleCatalogInfo
        /// </summary>
        private IModuleCatalogInfo catalogItemData_;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="module">IModuleCatalogInfo</param>
        public CCWModuleCatalogItem(IModuleCatalogInfo module)
        {
            Name = module.CatalogName;
            Image = module.ModuleIcon;

            // Every path starts under the controllers caption, for example Controllers/Expansion
            // I/O/Analog.
            string category = ShellAndIFRes.DeviceCatalogControllersCaption;

            // Expansion I/O wins when a module carries both the expansion and plug-in flags.
            if ((module.Category & Categories.expansion) != 0)
            {
                // Primary category
                category += categorySeparator + Resource.ModuleCatalogExpIO;

                // Specialty is tested first for expansion modules, so a specialty analog module
                // goes under Specialty.
                if ((module.Category & Categories.specialty) != 0)
                {
                    category += categorySeparator + Resource.ModuleCategorySpecialty;
                }
                else if ((module.Category & Categories.analog) != 0)
                {
                    category += categorySeparator + Resource.ModuleCategoryAnalog;
                }
                else if ((module.Category & Categories.digital) != 0)
                {
                    category += categorySeparator + Resource.ModuleCategoryDigital;
                }
                else
                {
                    category += categorySeparator + Resource.ModuleCategoryOther;
                }
            }
            else if ((module.Category & Categories.UPM) != 0)
            {
                // Primary category
                category += categorySeparator + Resource.ModuleCatalogUPM;

                // Secondary category
                if ((module.Category & Categories.analog) != 0) 
                {
                    category += categorySeparator + Resource.ModuleCategoryAnalog;
                }
                else if ((module.Category & Categories.communication) != 0)
                {
                    category += categorySeparator + Resource.ModuleCategoryComms;
                }
                else if ((module.Category & Categories.digital) != 0)
                {
                    category += categorySeparator + Resource.ModuleCategoryDigital;
                }
                else if ((module.Category & Categories.specialty) != 0)
                {
                    category += categorySeparator + Resource.ModuleCategorySpecialty;
                }
                else
                {
                    category += categorySeparator + Resource.ModuleCategoryOther;
                }
            }
            else
            {
                // Modules in neither primary category are rejected; GetModuleCatalogItem catches
                // this and leaves them out.
                throw new InvalidProgramException("Unsupported catalog item: module.Category");
            }

            Category = category;
            CatalogItemData = module;
            // The name is appended after the category, so two items with the same category compare
            // by name.
            FullName = Category + categorySeparator + Name;
        }

        /// <summary>
        /// Category and Name
        /// </summary>
        public string FullName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets type identifier of catalog item
        /// </summary>
        public Type CamType
        {
           get
           {
              return typeof(CCWModuleCatalog);
           }
        }

        /// <summary>
        /// Gets generic data of catalog item
        /// </summary>
        public object CatalogItemData
        {
            get
            {
                return catalogItemData_;
            }

            private set
            {
                // Values that are not IModuleCatalogInfo are stored as null.
                catalogItemData_ = value as IModuleCatalogInfo;
            }
        }

        /// <summary>
        /// Gets the category path of current catalog item.
        /// </summary>
        public string Category
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the image of catalog item.
        /// </summary>
        public Image Image
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the name of catalog item.
        /// </summary>
        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// Compare to another CCWModuleCatalogItem
        /// </summary>
        /// <param name="other">The other CCWModuleCatalogItem</param>
        /// <returns>
        /// 1  - larger than the other
        /// 0  - equal to the other
        /// -1 - smaller than the other
        /// </returns>
        public int CompareTo(CCWModuleCatalogItem other)
        {
            if (other == null)
                return 1;

            // Reference equality only; two distinct items with the same full name still compare by
            // text and give 0.
            if (this == other)
                return 0;

            int result = string.Compare(FullName, other.FullName, StringComparison.OrdinalIgnoreCase);

            return result;
        }
    }
}
