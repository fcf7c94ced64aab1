using System.Drawing;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Module basic information
    /// </summary>
    public interface IModuleCatalogInfo
    {
        /// <summary>
        /// Module short catalog ex: 5069-IJ4H2FXT-L
        /// </summary>
        string CatalogName { get; }

        /// <summary>
        /// The module category ex: analogIOModule and DigitOModule
        /// </summary>
        Categories Category { get; }

        /// <summary>
        /// Module description
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Module icon
        /// </summary>
        Image ModuleIcon { get; }
    }
}
