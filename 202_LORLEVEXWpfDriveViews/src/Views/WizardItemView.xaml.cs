/*
 * The code-behind does nothing beyond loading the control's XAML through InitializeComponent.
 */
using System.CodeDom.Compiler;
using System.Windows.Markup;
using System.Windows.Controls;
using LORLEVEX.WpfDriveViews.ViewModels;

namespace LORLEVEX.WpfDriveViews.Views
{
#pragma warning disable IDE1006 // Naming Styles
    public partial class WizardItemView : UserControl, IComponentConnector
    {
		public WizardItemView()
		{
			// Required to initialize variables
			InitializeComponent();
		}
	}
#pragma warning restore IDE1006 // Naming Styles
}
