using System.Collections.Generic;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Toolbar. UniversalTools are always present, while HostTools are supplied by the host.
    /// </summary>
    public interface IToolBar : IDataPresentationModel, IValidationRulesSource, IPropertyChangedModel
    {
        /// <summary>
        /// Gets or sets the host tools.
        /// </summary>
        IList<ITool> HostTools { get; set; }

        /// <summary>
        /// Gets or sets if the toolbar is enabled.
        /// </summary>
        bool IsToolBarEnabled { get; set; }

        /// <summary>
        /// Returns a list of tools that will always be available "universally" as IToolBar
        /// tools.
        /// </summary>
        IList<ITool> UniversalTools { get; }
    }
}
