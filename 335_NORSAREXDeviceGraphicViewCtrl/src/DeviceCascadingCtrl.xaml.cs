/*
 * Builds the cascaded device view from a hardware-setup view model. The model becomes the
 * DataContext and is handed, as a ViewModelBase, to the bottom controls. Each entry in
 * CascadingVMs then gets a CascadingPairItemCtrl, numbered from 1, which is nested inside the
 * control before it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
namespace NORSAREX.DeviceGraphicViewCtrl
{
    public partial class DeviceCascadingCtrl : UserControl
    {
        private IHwSetupVM viewModel_;

        public DeviceCascadingCtrl()
        {
            InitializeComponent();
        }

        public IHwSetupVM ViewModel
        {
            get { return viewModel_; }
            set
            {

                if (viewModel_ == value)
                {
                    return;
                }

                viewModel_ = value;
                DataContext = value;

                var vm = value as IHwSetupVM;

                // The DataContext has already been updated, so assigning null still clears the
                // bindings before this return.
                if (vm == null)
                {
                    return;
                }

                DeviceBottomCtrl.ViewModel = vm as ViewModelBase;

				BottomDeviceBodyCtrl.ViewModel = vm as ViewModelBase;


				// Each new pair control is added to the previous one rather than to the bottom
				// body, so the second view model's control sits inside the first's.
				var parent = BottomDeviceBodyCtrl;
				int index = 1;
				foreach (var cascadingVm in vm.CascadingVMs)
				{
					var ctrl = new CascadingPairItemCtrl(index);
					ctrl.DataContext = cascadingVm;
					parent.AddCascadingCtrl(ctrl);
					parent = ctrl;
					++index;
				}
            }
        }
    }
}
