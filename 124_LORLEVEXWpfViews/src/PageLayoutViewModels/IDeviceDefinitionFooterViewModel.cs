using System.Collections.Generic;
using LORLEVEX.Framework.API.Objects;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    /// <summary>
    /// Device definition footer interface to expose themed footer buttons in the xaml
    /// </summary>
    public interface IDeviceDefinitionFooterViewModel
    {
        /// <summary>
        ///  Gets the footer buttons
        /// </summary>
        /// <value>
        /// The footer buttons.
        /// </value>
        ICollection<object> FooterButtons { get; }
    }
}
