/*
 * Hosts a CefSharp Chromium browser in a WPF control through a WinForms host, and links it to a
 * JavaScript proxy that carries trend data between the page and the package.
 * TrendContainer_Initialized builds everything: it initializes CEF once per process, creates the
 * browser and proxy, exposes the proxy to page scripts and hooks device renames. The browser and
 * proxy fields are null until then, so the public methods that use them depend on it having run.
 * Proxy events become this control's NotifyHostIsDirty and TrendProjectInfoRequested events or
 * error dialogs.
 */
using CefSharp;
using CefSharp.WinForms;
using SELDALOR.DeviceManager;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using TorvaZa.TrendingPackage.Helpers;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Trending.Common;
using Trending.JsProxy;

namespace TorvaZa.TrendingPackage
{
    /// <summary>
    /// Interaction logic for TrendControl.xaml
    /// </summary>
    public partial class TrendControl
    {
        /// <summary>
        /// Null while the browser has not been created, which lets callers tell "not created" apart
        /// from "created but not ready".
        /// </summary>
        internal bool? IsBrowserInitialized
        {
            get
            {
                return this.browser?.IsBrowserInitialized;
            }
        }

        /// <summary>
        /// Null until the browser exists; TrendWindow reads this only after IsBrowserInitialized is
        /// true.
        /// </summary>
        internal IFrame BrowserFrame
        {
            get
            {
                return this.browser?.GetMainFrame();
            }
        }

        private WindowsFormsHost host;
        private ChromiumWebBrowser browser;
        private HelpViewer helpViewer;
        private TrendJsProxy trendJsProxy;

        public event EventHandler NotifyHostIsDirty;
        public event EventHandler TrendProjectInfoRequested;

        /// <summary>
        /// Runs once, before the first instance is built, so the TestComplete assemblies are loaded
        /// before any control exists when that mode is on.
        /// </summary>
        static TrendControl()
        {
            if (TorvaZa.TrendingPackage.Helpers.TestCompleteHelper.IsTestCompleteMode())
            {
                TorvaZa.TrendingPackage.Helpers.TestCompleteHelper.LoadTestCompleteDLLs();
            }
        }

        /// <summary>
        /// helpViewer is created first because the Initialized handler hands it to the proxy
        /// factory and may run while InitializeComponent loads the XAML.
        /// </summary>
        public TrendControl()
        {
            helpViewer = new HelpViewer();
            this.InitializeComponent();
            // Cef.Shutdown is tied to the dispatcher shutting down, not to Shutdown, so CEF stays
            // up across control instances.
            this.Dispatcher.ShutdownStarted += this.OnShutdownStarted;
        }

        /// <summary>
        /// Detaches the dirty handler before disposing the host and browser, so events raised
        /// during teardown no longer mark the node dirty. The proxy's trend is shut down last.
        /// Needs TrendContainer_Initialized to have run.
        /// </summary>
        public void Shutdown()
        {
            this.trendJsProxy.OnDirty -= this.OnDirty;
            this.host.Dispose();
            this.browser.Dispose();
            this.trendJsProxy.ShutdownTrend();
        }

        public void Save()
        {
            this.trendJsProxy.Save();
        }

        public bool IsTrendRunning()
        {
            return this.trendJsProxy.IsTrendRunning();
        }

        /// <summary>
        /// A null status is ignored; only an explicit true or false reaches the proxy.
        /// </summary>
        public void ConnectionStatusChanged(string deviceId, bool? isConnected)
        {
            if (isConnected == false)
            {
                this.trendJsProxy.OnConnectionLost(deviceId);
            }
            else if (isConnected == true)
            {
                this.trendJsProxy.OnConnectionEstablished(deviceId);
            }
        }

        private void OnShutdownStarted(object sender, EventArgs e)
        {
            Cef.Shutdown();
        }

        private void TrendContainer_Initialized(object sender, EventArgs e)
        {
            // Cef.Initialize may run only once per process, so any later control reuses the
            // existing CEF instance and its settings.
            if (!Cef.IsInitialized)
            {
                Helpers.CefConfigHelper.SetCefSharpSettings();
                Cef.Initialize(Helpers.CefConfigHelper.GetSettings());
            }

            this.host = new WindowsFormsHost();

            // When the development helper reports file-protocol use, GetStartupUrl receives false
            // instead of true.
            bool useUrl = !TorvaZa.TrendingPackage.Helpers.DevEnvironmentHelper.IsUsingFileProtocol();
            this.browser = new ChromiumWebBrowser(Helpers.CefConfigHelper.GetStartupUrl(useUrl));

            this.trendJsProxy = TrendDataProxyFactory.Create(
                helpViewer,
                browser);
            this.trendJsProxy.OnDirty += this.OnDirty;
            this.trendJsProxy.TrendProjectInfoRequested += this.TrendProjectDataRequested;
            this.trendJsProxy.FileIsUsedByAnotherProcess += this.ShowFileIsUsedMessageBox;
            this.trendJsProxy.IOError += this.ShowIOErrorMessageBox;
            // Page scripts see the proxy under the name clientType. It is registered on the new
            // browser before the browser is placed in the host.
            this.browser.RegisterJsObject("clientType", trendJsProxy);

            browser.HelpRequested += this.HelpRequested;
            // Replaces the default right-click menu handler.
            this.browser.MenuHandler = new CefExtensions.NoContextMenuHandler();            
            this.host.Child = this.browser;
            this.BrowserGrid.Children.Add(this.host);


            // Hooks every device node so that a rename refreshes device names for the page. With
            // no solution, no subscriptions are made.
            var devices = VSPackageHelper.GetSolution()?.GetProject<IdfCamLibrary>().DevicesNodes;
            if (devices != null)
            {
                foreach (var node in devices)
                {
                    var radeviceNode = node as SELDALOR.DeviceManager.RADeviceNode;
                    radeviceNode.PropertyChanged += this.PropertyChanged;
                }
            }
        }

        private void ShowIOErrorMessageBox(string filename)
        {
            // The dialog text comes only from resources; filename is not shown in this dialog.
            var messageBox = new ImageStringMessage(global::TorvaZa.TrendingPackage.Resources.ExportErrorHeader, global::TorvaZa.TrendingPackage.Resources.ExportErrorMessage, MessageInputButtonData.GetOk());

            messageBox.Image = SystemIcons.Error.ToBitmap();

            // The dialog is queued on the UI dispatcher and the call returns at once, so the
            // thread that raised the proxy event never waits on the dialog.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
            {
                BasicMessageHelper.ShowMessageBox(messageBox);
            }));
        }
        private void ShowFileIsUsedMessageBox(string filename)
        {
            // The message is the resource text, a line break, then the file name, so the path
            // appears on its own line under the explanation.
            var messageBox = new ImageStringMessage(
                global::TorvaZa.TrendingPackage.Resources.FileIsUsedHeader,
                string.Format(CultureInfo.CurrentCulture, "{0}{1}{2}", global::TorvaZa.TrendingPackage.Resources.FollowingFileCannotBeUsed, Environment.NewLine, filename),
                MessageInputButtonData.GetOk());

            messageBox.Image = SystemIcons.Error.ToBitmap();

            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
            {
                BasicMessageHelper.ShowMessageBox(messageBox);
            }));
        }

        /// <summary>
        /// Requires the browser to exist; TrendWindow.LoadTrend uses it to install a handler bound
        /// to the loaded node.
        /// </summary>
        public void SetKeyboardHandler(IKeyboardHandler keyboardHandler)
        {
            this.browser.KeyboardHandler = keyboardHandler;
        }


        /// <summary>
        /// A Name change on any one device makes UpdateDeviceNodeNames run over all of the
        /// project's device nodes, not just the sender.
        /// </summary>
        private void PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Name")
            {
                // update TrendFE device names
                var solution = VSPackageHelper.GetSolution();
                if (solution == null)
                {
                    return;
                }
                var devices = solution.GetProject<IdfCamLibrary>().DevicesNodes;
                devices.UpdateDeviceNodeNames();
            }
        }

        /// <summary>
        /// Re-raises the proxy's dirty signal with this control as sender; TrendWindow turns it
        /// into TrendNode.IsDirty = true.
        /// </summary>
        private void OnDirty(object sender, EventArgs e)
        {
            NotifyHostIsDirty?.Invoke(this, EventArgs.Empty);
        }

        private void TrendProjectDataRequested()
        {
            TrendProjectInfoRequested?.Invoke(this, EventArgs.Empty);
        }

        internal void UpdatePaths(string configurationDirectoryPath, string dataDirectoryPath, string tempDataDirectoryPath)
        {
            this.trendJsProxy.UpdatePaths(configurationDirectoryPath, dataDirectoryPath, tempDataDirectoryPath);
        }

        private void HelpRequested(object sender, HelpEventArgs helpEvent)
        {
            helpViewer.LaunchHelpViewer();
        }

        private void ShowDevTools(object sender, RoutedEventArgs e)
        {
            this.browser.ShowDevTools();
        }

        /// <summary>
        /// The browser is only created in TrendContainer_Initialized, so earlier selection changes
        /// are dropped. A null selected item sends a null culture to the page.
        /// </summary>
        private void SelectLanguage(object sender, SelectionChangedEventArgs e)
        {
            if (this.browser != null)
            {
                var comboBoxItem = LanguageSelector.SelectedItem as ComboBoxItem;
                string selectedCulture = comboBoxItem?.Content.ToString();
                this.browser.GetMainFrame().DispatchLanguageChanged(selectedCulture);
            }
        }
    }
}
