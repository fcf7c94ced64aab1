namespace ZalveLia.ObviFen.Workbench.DeviceView.Themes {
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for ResourcePropertiesUC.xaml.
	/// </summary>
	public partial class ResourcePropertiesUC {

		/// <summary>
		/// Initializes a new instance of the <see cref="ResourcePropertiesUC"/> class.
		/// </summary>
		public ResourcePropertiesUC() {
			// Only loads the XAML; all behaviour comes from the markup and its bindings.
			this.InitializeComponent();
		}
	}
}
