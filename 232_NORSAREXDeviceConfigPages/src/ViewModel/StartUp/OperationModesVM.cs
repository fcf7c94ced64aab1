/*
 * Holds the number of operation modes chosen on a page, offered from every OperationModesNumber
 * item, and passes each accepted choice to the hardware-setup view model. Choosing a smaller
 * number than the current one asks the user to confirm and keeps the old choice on No. When the
 * hardware setup reports a change to the muted light curtain type, the selection is reset to
 * NotUsed through the same setter.
 */
using System.Collections.ObjectModel;
using System.Windows.Threading;
using NORSAREX.Device.Interfaces;
using NORSAREX.Dialogs;
using NORSAREX.Enums;
using NORSAREX.ServiceProvider;
using NORSAREX.ViewModelCommon;
using System;
using System.Windows;
using NORSAREX.Globalization;
using NORSAREX.Logger;


namespace NORSAREX.DeviceConfigPages.ViewModel.StartUp
{
    public class OperationModesVM : ConfigViewModelBase
    {
        private readonly HwSetupVM hwSetupVM;

        private OperationModesNumber selectedOperationModesNumber_;

        public OperationModesVM(int windowId) : base(windowId)
        {

        }

        public OperationModesVM(int windowId, IHwSetupVM hwSetupVm) : this(windowId)
        {
            // Only a HwSetupVM instance is kept; another IHwSetupVM implementation leaves the
            // field null, so no event is handled and no choice is passed on.
            hwSetupVM = hwSetupVm as HwSetupVM;

            if (hwSetupVM != null)
            {
                // Removing before adding keeps a single subscription even if the handler was
                // already attached.
                hwSetupVM.HwTypeChanged -= OnHwTypeChanged;
                hwSetupVM.HwTypeChanged += OnHwTypeChanged;
            }

            OperationModesNumberCollection = new ObservableCollection<EnumItem<OperationModesNumber>>(EnumUtil<OperationModesNumber>.GetEnumItems());

            RefreshOperationModesPage();
        }

        public ObservableCollection<EnumItem<OperationModesNumber>> OperationModesNumberCollection { get; private set; }

        public OperationModesNumber SelectedOperationModesNumber
        {
            get { return selectedOperationModesNumber_; }
            set
            {
                if (selectedOperationModesNumber_ != value)
                {
                    // Compares the enums' numeric values, so only a move to a lower value asks for
                    // confirmation.
                    if (((int) selectedOperationModesNumber_) > ((int) value))
                    {
                        var result = LcMessageBox.Show(OperationModesRes.ReduceOperationNumberMsg, MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (result == MessageBoxResult.No)
                        {
                            //有些时候同样的属性，第二次赋值调用并不会刷新界面的ComboBox控件
                            //这个原因可能是因为ComboBox控件没有更新UI，故采用异步的方式强制更新。
                            var dispatcher = LcServicesProvider.Instance.GetServiceProvider<Dispatcher>();
                            if (dispatcher != null)
                            {
                                dispatcher.BeginInvoke(new Action(()=>this.OnPropertyChanged("SelectedOperationModesNumber")));
                            }
                            else
                            {
                                // Without a dispatcher only a debug entry is written; the field
                                // keeps its old value either way.
                                LcLogger.Debug(typeof (LcServicesProvider).ToString(),
                                               "Can't find dispather service instance.");
                            }
                            
                            return;
                        }
                        }

                    selectedOperationModesNumber_ = value;
                    OnPropertyChanged("SelectedOperationModesNumber");
                    if (hwSetupVM != null)
                    {
                        hwSetupVM.ChangedOperationModersNumber = value;
                    }
                }
            }
        }


        private void RefreshOperationModesPage()
        {
            // Goes through the setter, so the confirmation box appears when NotUsed is numerically
            // lower than the current selection.
            SelectedOperationModesNumber = OperationModesNumber.NotUsed;
        }

        private void OnHwTypeChanged(object sender, HwChangedEventArgs e)
        {
            if (e != null && e.HwType == HwType.MutedLightCurtain)
            {
                RefreshOperationModesPage();
            }
        }

    }
}
