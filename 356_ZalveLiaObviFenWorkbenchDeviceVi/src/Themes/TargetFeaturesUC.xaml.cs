namespace ZalveLia.ObviFen.Workbench.DeviceView.Themes {

	/// <summary>
	/// Interaction logic for TargetFeaturesUC.xaml.
	/// </summary>
	public partial class TargetFeaturesUC {

		/// <summary>
		/// Initializes a new instance of the <see cref="TargetFeaturesUC"/> class.
		/// </summary>
		public TargetFeaturesUC() {
			// Only loads the XAML; no logic beyond the markup.
			this.InitializeComponent();
		}
	}
}
