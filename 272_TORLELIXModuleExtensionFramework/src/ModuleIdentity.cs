using TORLELIX.ModuleExtensionInterface;
using TORLELIX.Utility;

namespace TORLELIX.ModuleExtensionFramework
{
    /// <summary>
    /// Class ModuleIdentity.
    /// </summary>
    public class ModuleIdentity : IModuleIdentity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleIdentity"/> class.
        /// </summary>
        public ModuleIdentity() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleIdentity"/> class.
        /// </summary>
        /// <param name="src">The SRC.</param>
        public ModuleIdentity(IModuleIdentity src)
        {
            // A null source yields an empty identity; every field keeps its default and
            // MinFWOSVersion stays null.
            if (src != null)
            {
                // The version is rebuilt from its major and minor parts, so the copy never shares
                // the source's revision object; any other part of the source revision is not
                // carried over.
                if (src.MinFWOSVersion != null)
                {
                    MinFWOSVersion = new MajorMinorRevision(src.MinFWOSVersion.MajorRev, src.MinFWOSVersion.MinorRev);
                }
                // The remaining members are values or strings, so assigning them is enough to keep
                // the copy independent of the source.
                ModuleType = src.ModuleType;
                ModuleID = src.ModuleID;
                VendorID = src.VendorID;
                ProductType = src.ProductType;
                ProductCode = src.ProductCode;
                CatalogNumber = src.CatalogNumber;
                VendorName = src.VendorName;
            }
        }

        /// <summary>
        /// Gets or sets the minimum FWOS version.
        /// </summary>
        /// <value>The minimum FWOS version.</value>
        public MajorMinorRevision MinFWOSVersion { get; set; }

        /// <summary>
        /// Gets or sets the type of the module.
        /// </summary>
        /// <value>The type of the module.</value>
        public ModuleType ModuleType { get; set; }

        /// <summary>
        /// Gets or sets the module ID.
        /// </summary>
        /// <value>The module ID.</value>
        public ushort ModuleID { get; set; }

        /// <summary>
        /// Gets or sets the vendor ID.
        /// </summary>
        /// <value>The vendor ID.</value>
        public ushort? VendorID { get; set; }

        /// <summary>
        /// Gets or sets the type of the product.
        /// </summary>
        /// <value>The type of the product.</value>
        public ushort? ProductType { get; set; }

        /// <summary>
        /// Gets or sets the product code.
        /// </summary>
        /// <value>The product code.</value>
        public ushort? ProductCode { get; set; }

        /// <summary>
        /// Gets or sets the catalog number.
        /// </summary>
        /// <value>The catalog number.</value>
        public string CatalogNumber { get; set; }

        /// <summary>
        /// Gets or sets the name of the vendor.
        /// </summary>
        /// <value>The name of the vendor.</value>
        public string VendorName { get; set; }

        /// <summary>
        /// Gets the category.
        /// </summary>
        /// <value>The category.</value>
        public PluginCategory Category { get { return ModuleUtil.GetModuleCategory(ProductType); } }
    }
}
