namespace NORSAREX.DeviceGraphicViewCtrl
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using NORSAREX.Base;

    /// <summary>
    /// Interaction logic for CascadingPairItemCtrl.xaml
    /// </summary>
    public partial class CascadingPairItemCtrl
    {
        #region Fields

        private ViewModelBase viewModel_;

        #endregion

        #region Ctors and Dtor

        /// <summary>
        /// Initializes a new instance of the <see cref="CascadingPairItemCtrl"/> class.
        /// </summary>
        public CascadingPairItemCtrl()
        : this(0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CascadingPairItemCtrl"/> class.
        /// </summary>
        /// <param name="pairIndex">Pair index number.(0-base)</param>
        public CascadingPairItemCtrl(int pairIndex)
        {
            this.InitializeComponent();
            // The index goes to the body control only; the conjunction control and cascaded
            // children do not receive it here.
            this.BodyCtrl.PairIndex = pairIndex;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating view model.
        /// </summary>
        public ViewModelBase ViewModel
        {
            get
            {
                return this.viewModel_;
            }

            set
            {
                // Assigning the same instance again is ignored, so contexts are not reset
                // needlessly.
                if (this.viewModel_ != value)
                {
                    // The view model is handed to each child explicitly, so both children show
                    // this item's model even when a parent sets a different context.
                    this.viewModel_ = value;
                    this.DataContext = value;
                    this.BodyCtrl.DataContext = value;
                    this.ConjunctionCtrl.DataContext = value;
                }
            }
        }

        /// <summary>
        /// Gets the conjunction of this item.
        /// </summary>
        public DeviceConjunctionCtrl Conjunction
        {
            get
            { 
                return this.ConjunctionCtrl;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Add cascading item ctrl.
        /// </summary>
        /// <param name="ctrl">Cascading item control.</param>
        public void AddCascadingCtrl(CascadingPairItemCtrl ctrl)
        {
            // Cascaded items stack vertically under this item's connector, so a chain of pairs
            // nests one level deeper per cascade.
            this.CascadingItemPanel.Children.Add(ctrl);
        }
        #endregion
    }
}
