using System.Windows.Controls;
using System.Windows.Media.Imaging;
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.Properties;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    /// <summary>
    /// Banner for the device definition modal.
    /// </summary>
    public interface IDeviceDefinitionBannerViewModel : IDataPageLayoutViewModel, IPageLayoutViewModel, IDirtyState 
    {
        /// <summary>
        ///  Gets the modal close Icon
        /// </summary>
        BitmapSource ModalCloseIcon { get; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        string Title { get; }

        /// <summary>
        /// Gets the close modal command.
        /// </summary>
        /// <value>The close modal command.</value>
        RelayCommand CloseModalCommand { get; }

        /// <summary>
        /// Gets the upload button view.
        /// </summary>
        /// <value>The upload button view.</value>
        UserControl UploadButtonView { get; }

        /// <summary>
        /// Gets the import button view.
        /// </summary>
        /// <value>The import button view.</value>
        UserControl ImportButtonView { get; }

        /// <summary>
        /// Gets the export button view.
        /// </summary>
        /// <value>The export button view.</value>
        UserControl ExportButtonView { get; }
    }
}
