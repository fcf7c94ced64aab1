using System.ComponentModel;


namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    /// <summary>
    ///     DeviceLogix Properties View Model Interface
    /// </summary>
    public interface IDeviceLogixPropertiesViewModel
    {
        /// <summary>
        ///     Gets or sets the author.
        /// </summary>
        /// <value>
        ///     The author.
        /// </value>
        string Author { get; set; }

        /// <summary>
        ///     Gets or sets the revision.
        /// </summary>
        /// <value>
        ///     The revision.
        /// </value>
        string Revision { get; set; }

        /// <summary>
        ///     Gets or sets the description.
        /// </summary>
        /// <value>
        ///     The description.
        /// </value>
        string Description { get; set; }
    }
}
