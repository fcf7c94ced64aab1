/*
 * Code-behind for a direction control that exposes a forward image and a reverse image from
 * resources and registers the reverse image as the back face of its flipper element.
 */
using LORLEVEX.Utilities;
using System.CodeDom.Compiler;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Media;

namespace LORLEVEX.WpfDriveViews.Views
{
#pragma warning disable IDE1006 // Naming Styles
    public partial class DirectionView : UserControl, IComponentConnector
    {
        /// <summary>
        /// Both images are built once per instance and are read-only afterwards.
        /// </summary>
        public ImageSource ForwardImage { get; } = LORLEVEX.WpfDriveViews.Properties.Resources.Forward.GetImageSource();
        public ImageSource ReverseImage { get; } = LORLEVEX.WpfDriveViews.Properties.Resources.Reverse.GetImageSource();
		
        public DirectionView()
        {
			// Required to initialize variables
			InitializeComponent();
            // This must run after InitializeComponent, because flipper only exists once the XAML
            // is loaded.
            this.flipper.BackFlips.Add(this.ReverseImage);
		}
	}
#pragma warning restore IDE1006 // Naming Styles
}
