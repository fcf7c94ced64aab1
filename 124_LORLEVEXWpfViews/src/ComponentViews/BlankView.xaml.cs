using System.Windows;

using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.WpfViews.BaseTypes;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// The blank view.
    /// </summary>
    public partial class BlankView : ComponentUserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the BlankView class.
        /// </summary>
        public BlankView()
        {
            InitializeComponent();
            // The view starts collapsed, so it takes no layout space wherever a component has
            // nothing to show.
            Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Initializes a new instance of the BlankView class with generated blank viewModel.
        /// </summary>
        /// <param name="blankViewModel">The blank view model; it is not used.</param>
        public BlankView(IComponentViewModel blankViewModel)
        {
            // The view model is ignored; this overload exists so the blank view can be built from
            // the same view model argument as other component views.
            InitializeComponent();
            Visibility = Visibility.Collapsed;
        }

        #endregion
    }
}
