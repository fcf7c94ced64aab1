using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using NORSAREX.ConfigViewInterface;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Services;
using NORSAREX.Enums;
using NORSAREX.Utilities;
using NORSAREX.ViewModelCommon;

namespace NORSAREX.DeviceDetailsView
{
    /// <summary>The configuration pages of a device window, one tab each.</summary>
    public class LcDeviceConfigView : UserControl, ILcDeviceConfigView
    {
        private readonly LcConfigViewFrameworkVM viewModel_;

        public LcDeviceConfigView(int windowId)
        {
            viewModel_ = new LcConfigViewFrameworkVM(windowId);
            var tabs = new TabControl();
            foreach (var page in viewModel_.Pages)
            {
                tabs.Items.Add(new TabItem { Header = page.Header, Content = page.View, Tag = page });
            }
            tabs.SelectionChanged += (s, e) => viewModel_.SelectedPage = (ConfigPage)((TabItem)tabs.SelectedItem).Tag;
            Content = tabs;
        }

        public ILcConfigViewFrameworkVM ViewModel
        {
            get { return viewModel_; }
        }

        public void Cleanup()
        {
            viewModel_.Cleanup();
        }
    }

    /// <summary>A page of the configuration view: its view (by type name) with its view model as data context.</summary>
    public sealed class ConfigPage
    {
        public string Header { get; set; }
        public FrameworkElement View { get; set; }
        public ConfigViewModelBase ViewModel { get; set; }
        public HelpEnum HelpKey { get; set; }
    }

    /// <summary>
    /// The pages of a device's configuration view, built from the configuration pages assembly by
    /// type name; the hardware set-up page's view model is handed to the pages that follow it.
    /// </summary>
    public class LcConfigViewFrameworkVM : ILcConfigViewFrameworkVM
    {
        private const string PagesAssembly = ", NORSAREX.DeviceConfigPages";
        private const string ViewNamespace = "NORSAREX.DeviceConfigPages.View.";
        private const string ViewModelNamespace = "NORSAREX.DeviceConfigPages.ViewModel.";

        private const string HwSetupViewModel = "StartUp.HwSetupVM";

        /// <summary>
        /// Header, view, view model and help topic of each page, in tab order. The view models
        /// after the hardware set-up one get it too, where they take it.
        /// </summary>
        private static readonly string[][] PageTable =
        {
            new[] { "General", "StartUp.GeneralInfoPage", "StartUp.GeneralInfoVM", "InformationConfiguration" },
            new[] { "Hardware", "StartUp.HWSetupPage", HwSetupViewModel, "HardWareConfiguration" },
            new[] { "DIP switches", "StartUp.DIPSwitchSettings", "StartUp.DIPSwitchSettingsVM", "DipSwitchConfiguration" },
            new[] { "Operation modes", "StartUp.OperationModesPage", "StartUp.OperationModesVM", "LightCurtainSafety" },
            new[] { "Common settings", "CommonSettings.CommonSettingsPage", "CommonSettings.CommonSettingsVM", "LightCurtainSafety" },
            new[] { "Muting", "Functionalities.MutingPage", "Functionalities.MutingVM", "LightCurtainSafety" },
            new[] { "Application", "StartUp.ApplicationInfoPage", "StartUp.ApplicationInfoVM", "LightCurtainSafety" },
            new[] { "USB", "StartUp.UsbConnectionPage", "StartUp.UsbConnectionVM", "UsbConfiguration" },
        };

        public LcConfigViewFrameworkVM(int windowId)
        {
            Pages = new List<ConfigPage>();
            HwSetupVm = (IHwSetupVM)CreateViewModel(HwSetupViewModel, windowId, null);
            foreach (var row in PageTable)
            {
                var viewModel = row[2] == HwSetupViewModel ? (ConfigViewModelBase)HwSetupVm : CreateViewModel(row[2], windowId, HwSetupVm);
                var view = (FrameworkElement)ReflectionHelper.CreateInstance<ILcConfigPage>(ViewNamespace + row[1] + PagesAssembly);
                view.DataContext = viewModel;
                Pages.Add(new ConfigPage { Header = row[0], View = view, ViewModel = viewModel, HelpKey = (HelpEnum)Enum.Parse(typeof(HelpEnum), row[3]) });
            }
            SelectedPage = Pages.FirstOrDefault();
        }

        /// <summary>The page's view model, given the hardware set-up one where its type takes it.</summary>
        private static ConfigViewModelBase CreateViewModel(string typeName, int windowId, IHwSetupVM hwSetupVm)
        {
            string fullName = ViewModelNamespace + typeName + PagesAssembly;
            bool takesHwSetup = hwSetupVm != null && Type.GetType(fullName, true).GetConstructor(new[] { typeof(int), typeof(IHwSetupVM) }) != null;
            return takesHwSetup
                ? ReflectionHelper.CreateInstance<ConfigViewModelBase>(fullName, windowId, hwSetupVm)
                : ReflectionHelper.CreateInstance<ConfigViewModelBase>(fullName, windowId);
        }

        public List<ConfigPage> Pages { get; private set; }

        public ConfigPage SelectedPage { get; set; }

        public IHwSetupVM HwSetupVm { get; private set; }

        public HelpEnum? CurrentPageHelpKey { get; private set; }

        public void SetSelectedPageHelpKeyword()
        {
            CurrentPageHelpKey = SelectedPage == null ? (HelpEnum?)null : SelectedPage.HelpKey;
        }

        /// <summary>The pages show the configuration again (the diagnostic window opened).</summary>
        public void RestartDiagnostic()
        {
            RefreshPages();
        }

        /// <summary>The pages show the configuration again (the diagnostic window closed).</summary>
        public void ResetDiagnostic()
        {
            RefreshPages();
        }

        private void RefreshPages()
        {
            foreach (var page in Pages)
            {
                page.ViewModel.CallRefreshConfigPage();
            }
        }

        public void Cleanup()
        {
            foreach (var page in Pages)
            {
                page.ViewModel.Cleanup();
            }
        }
    }
}
