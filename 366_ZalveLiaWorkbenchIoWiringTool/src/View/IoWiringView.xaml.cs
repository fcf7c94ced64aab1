namespace ZalveLia.Workbench.IoWiringTool.View
{
    using System.Windows.Controls;
    using ZalveLia.Acf.Core.Shell;
    using ZalveLia.Acf.Control;
    using Microsoft.VisualStudio.Shell.Interop;
    using EnvDTE80;
    using ViewModel;

    /// <summary>
    /// Main view of I/O Wiring Tool.
    /// </summary>
    public partial class IoWiringView
    {
        private readonly DTE2 _application;

        /// <summary>
        /// <see cref="ViewModel.IoWiringViewModel"/> instance associated to this view.
        /// </summary>
        private IoWiringViewModel _viewModel;

        /// <summary>
        /// Gets or sets the window pane.
        /// </summary>
        /// <value>
        /// The window pane.
        /// </value>
        public AcfToolWindowPane WindowPane { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is dirty.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is dirty; otherwise, <c>false</c>.
        /// </value>
        public bool IsDirty
        {
            // False until Init has created the view model, and after ShutDown it still reflects
            // the disposed model.
            get { return (_viewModel != null && _viewModel.IsDirty); }
        }

        /// <summary>Initializes a new instance of the <see cref="IoWiringView"/> class.</summary>
        public IoWiringView(DTE2 application)
        {
            _application = application;
            InitializeComponent();
        }

        /// <summary>
        /// Inits the specified track selection.
        /// </summary>
        /// <param name="trackSelection">The track selection.</param>
        /// <param name="resource">The resource.</param>
        public void Init(IVsTrackSelectionEx trackSelection, IAcfResource resource)
        {
            // Init may be called again; the previous view model is replaced without being
            // disposed.
            _viewModel = new IoWiringViewModel(_application, trackSelection, resource);
            DataContext = _viewModel;
        }

        /// <summary>
        /// Shuts down this instance.
        /// </summary>
        public void ShutDown()
        {
            // ShutDown before Init does nothing.
            if (_viewModel == null)
                return;
            // The data context is cleared before disposal so bindings stop reading from a disposed
            // view model.
            DataContext = null;
            _viewModel.Dispose();
        }
    }
}
