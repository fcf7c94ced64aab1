/*
 * Top-level hardware graphic view. Assigning a view model sets the DataContext and passes the
 * model on to the cascading control. It also sets up the mode status control with the model's
 * window id and the InDiagnostic flag, or cleans that control up when the model is not a
 * ViewModelBase. IsFlexi and IsBlankingSupported read the current model and return false when the
 * model or the value they need is null. Dispose releases the mode status control.
 */
using System;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Enums;
using NORSAREX.Logger;
using NORSAREX.Plugin;
using NORSAREX.Utilities;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace NORSAREX.DeviceGraphicViewCtrl
{
    public partial class DeviceGraphicViewCtrl : UserControl, IDisposable
    {
        private IHwSetupVM viewModel_;

        public DeviceGraphicViewCtrl()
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
                DevCascadingCtrl.ViewModel = value;

                var vmBase = viewModel_ as ViewModelBase;
                if(vmBase != null)
                {
                    // InDiagnostic is read at this moment, so it must be set before ViewModel for
                    // the mode status control to receive it.
                    ModeStatusCtrl.SetVm(vmBase.WindowId, InDiagnostic);
                }
                else
                {
                    ModeStatusCtrl.Cleanup();
                }               
            }
        }

        public bool InterruptedAreaEnable { get; set; }

        public bool ModeStatusEnable { get; set; }

        public bool InDiagnostic { get; set; }

        public bool IsFlexi
        {
            get
            {
                if (this.ViewModel == null)
                    return false;

                // When no light-curtain hardware type is known, the device counts as not Flexi.
                if (this.ViewModel.LightCurtainHwType == null)
                    return false;

                return this.ViewModel.LightCurtainHwType.Value.Equals(HwType.Flexi);
            }
        }

        public bool IsBlankingSupported
        {
            get
            {
                if (this.ViewModel == null)
                    return false;
                // This check comes first because the cast below needs a value.
                if (this.ViewModel.ConnectionPluginRx == null)
                    return false;

                return Plugins.IsBlankingActive((ConnectionPluginRxType)this.ViewModel.ConnectionPluginRx, this.ViewModel.SystemInfo);
            }
        }

        public void Dispose()
        {
            if (ModeStatusCtrl != null)
                ModeStatusCtrl.Dispose();
        }
    }
}
