namespace ZalveLia.ObviFen.Workbench.DeviceView.Themes {

	/// <summary>
	/// Interaction logic for ResourceInfoUC.xaml.
	/// </summary>
	public partial class ResourceInfoUC {

		/// <summary>
		/// Initializes a new instance of the <see cref="ResourceInfoUC"/> class.
		/// </summary>
		public ResourceInfoUC() {
			// Only loads the XAML; the control has no code-behind logic.
			this.InitializeComponent();
		}
	}
}
