/*
 * Keeps a view model and makes it the control's DataContext, so the XAML bindings read from
 * whichever model was assigned last.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using NORSAREX.Base;

namespace NORSAREX.DeviceGraphicViewCtrl
{
    public partial class DeviceBottomCtrl : UserControl
    {
        private ViewModelBase viewModel_;

        public DeviceBottomCtrl()
        {
            InitializeComponent();
        }

        public ViewModelBase ViewModel
        {
            get { return viewModel_; }
            set
            {
                // Assigning the same instance again changes nothing.
                if (viewModel_ != value)
                {
                    viewModel_ = value;
                    this.DataContext = value;
                }
            }
        }     
    }
}
