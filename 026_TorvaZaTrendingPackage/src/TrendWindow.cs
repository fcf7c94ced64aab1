/*
 * Visual Studio tool window pane that shows one trend in a TrendControl and keeps the page in step
 * with the project. The constructor builds the control and view model and subscribes to the shared
 * ProjectOrganizerDeviceMonitor. Device added, removed, renamed and connection events reach the
 * browser frame only once it is initialized. TrendNode must be set before the control reports a
 * change or the window closes, and LoadTrend supplies the keyboard handler and file paths. OnClose
 * may prompt to save, and Close unsubscribes from the monitor, shuts the control down and marks
 * the node inactive and clean.
 */
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using CefSharp;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using TorvaZa.TrendingPackage.Helpers;
using TorvaZa.TrendingPackage.Nodes;

namespace TorvaZa.TrendingPackage
{
    [Guid("59362563-7863-4b24-9150-0bafb4d599fe")]
    public class TrendWindow : ToolWindowPane, IVsWindowFrameNotify3
    {
        private TrendViewModel trendViewModel;
        private readonly TrendControl trendControl;

        public TrendNode TrendNode
        {
            get; set;
        }

        private List<string> reconnectingDeviceList = new List<string>();

        public TrendWindow()
            : base(null)
        {
            this.Caption = Resources.ToolWindowTitle;
            this.BitmapResourceID = 301;
            this.BitmapIndex = 1;

            this.trendControl = new TrendControl();
            this.trendControl.DataContext = this.trendViewModel = new TrendViewModel();
            this.Content = this.trendControl;
            this.trendControl.NotifyHostIsDirty += this.TrendControl_NotifyHostIsDirty;
            this.trendControl.TrendProjectInfoRequested += this.TrendControl_TrendProjectInfoRequested;

            ProjectOrganizerDeviceMonitor.Instance.OnDeviceAdded += this.ProjectOrganizerDeviceMonitor_OnDeviceAdded;
            ProjectOrganizerDeviceMonitor.Instance.OnDeviceConnectionStatusChanged += this.ProjectOrganizerDeviceMonitor_OnDeviceConnectionStatusChanged;
            ProjectOrganizerDeviceMonitor.Instance.OnDeviceRemoved += this.ProjectOrganizerDeviceMonitor_OnDeviceRemoved;
            ProjectOrganizerDeviceMonitor.Instance.OnDeviceRenamed += this.ProjectOrganizerDeviceMonitor_OnDeviceRenamed;
        }

        /// <summary>
        /// Expects sender to be a TrendNode. On a rename, the caption, the page's trend name and
        /// all three paths are refreshed. On SaveRequested, the control saves and the node is
        /// marked clean.
        /// </summary>
        public void NodePropertiesChanged(object sender, PropertyChangedEventArgs e)
        {
            var trendNode = sender as TrendNode;
            if (e.PropertyName.Equals("Name"))
            {
                this.Caption = trendNode.Caption;
                this.DispatchTrendNameChangedEvent();
                this.trendControl.UpdatePaths(trendNode.ConfigurationFilePath, trendNode.LastRunDataDirectoryPath, trendNode.TemporaryDataDirectoryPath);
            }

            if (e.PropertyName.Equals("SaveRequested"))
            {
                this.trendControl.Save();
                trendNode.IsDirty = false;
            }
        }

        public bool IsTrendVisible()
        {
            var frame = ((IVsWindowFrame)this.Frame);
            if (frame.IsVisible() != 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The keyboard handler is bound to this node. Paths come from the node's getter methods
        /// here, while a rename in NodePropertiesChanged uses its path properties.
        /// </summary>
        public void LoadTrend(TrendNode node)
        {
            this.trendControl.SetKeyboardHandler(new KeyboardHandler(node));

            this.trendControl.UpdatePaths(node.GetConfigurationFilePath(), node.GetDataDirectoryPath(), node.GetTempDataDirectoryPath());
        }

        /// <summary>
        /// Frame notifications other than close are accepted and nothing is done with them.
        /// </summary>
        public int OnShow(int fShow)
        {
            return VSConstants.S_OK;
        }

        public int OnMove(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        public int OnSize(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        public int OnDockableChange(int fDockable, int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// A clean node closes at once with S_OK. A dirty node gets a Save/Don't save/Cancel
        /// prompt. If the trend is running, the header is TrendRunningHeader formatted with the
        /// node name and the message is TrendRunningMessage. Otherwise the node name stays as the
        /// header and ConfirmSaveMessage is shown.
        /// </summary>
        public int OnClose(ref uint saveOptions)
        {
            int returnValue = VSConstants.S_OK;
            // Check if user press close button and there is no any change applied - close window.
            if (!this.TrendNode.IsDirty)
            {
                this.Close();
                return returnValue;
            }
            var messageBox = new ImageStringMessage(this.TrendNode.Name, string.Empty, MessageInputButtonData.GetSaveDontsaveCancel());

            messageBox.Image = SystemIcons.Warning.ToBitmap();
            if (this.trendControl.IsTrendRunning() && this.TrendNode.IsDirty)
            {
                messageBox.Header = string.Format(CultureInfo.CurrentCulture, Resources.TrendRunningHeader, this.TrendNode.Name);
                messageBox.Message = Resources.TrendRunningMessage;
            }
            else if (this.TrendNode.IsDirty)
            {
                messageBox.Message = Resources.ConfirmSaveMessage;
            }
            BasicMessageHelper.ShowMessageBox(messageBox);
            return this.HandleSaveMessageBoxResult(messageBox.Response);
        }

        private void ProjectOrganizerDeviceMonitor_OnDeviceRenamed(object sender, DeviceNodeRenamedEventArgs e)
        {
            var browser = GetBrowser();
            if (browser != null)
            {
                browser.DispatchDeviceRenamed(e.DeviceId, e.Name);
            }
        }

        /// <summary>
        /// Cancel returns E_ABORT and leaves the window open with its subscriptions intact. No
        /// closes without saving. Any other answer, Yes included, saves and then closes. Both of
        /// those return S_OK.
        /// </summary>
        private int HandleSaveMessageBoxResult(MessageInputButtons messageBoxResult)
        {
            int returnValue = VSConstants.S_OK;
            if (messageBoxResult == MessageInputButtons.Cancel)
            {
                returnValue = VSConstants.E_ABORT;
            }
            else if (messageBoxResult == MessageInputButtons.No)
            {
                this.Close();
            }
            else
            {
                this.trendControl.Save();
                this.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Unsubscribes from the singleton monitor first, so no further device events reach this
        /// pane, then shuts the control down and clears its content. The node's handler and flags
        /// are reset only when TrendNode is set.
        /// </summary>
        private void Close()
        {
            ProjectOrganizerDeviceMonitor.Instance.OnDeviceAdded -= this.ProjectOrganizerDeviceMonitor_OnDeviceAdded;
            ProjectOrganizerDeviceMonitor.Instance.OnDeviceConnectionStatusChanged -= this.ProjectOrganizerDeviceMonitor_OnDeviceConnectionStatusChanged;
            ProjectOrganizerDeviceMonitor.Instance.OnDeviceRemoved -= this.ProjectOrganizerDeviceMonitor_OnDeviceRemoved;
            ProjectOrganizerDeviceMonitor.Instance.OnDeviceRenamed -= this.ProjectOrganizerDeviceMonitor_OnDeviceRenamed;

            this.trendControl?.Shutdown();
            this.Content = null;
            if (this.TrendNode != null)
            {
                this.TrendNode.PropertyChanged -= this.NodePropertiesChanged;
                this.TrendNode.IsActive = false;
                this.TrendNode.IsDirty = false;
            }
        }

        /// <summary>
        /// Assumes TrendNode is set; the flag set here is what OnClose checks to decide whether to
        /// prompt.
        /// </summary>
        private void TrendControl_NotifyHostIsDirty(object sender, EventArgs e)
        {
            this.TrendNode.IsDirty = true;
        }

        private void TrendControl_TrendProjectInfoRequested(object sender, EventArgs e)
        {
            this.DispatchTrendNameChangedEvent();
        }

        /// <summary>
        /// A removed device is also reported to the control as disconnected, so the proxy hears of
        /// a lost connection while the page hears of the removal.
        /// </summary>
        private void ProjectOrganizerDeviceMonitor_OnDeviceRemoved(object sender, DeviceMonitorEventArgs e)
        {
            var browser = GetBrowser();
            if (browser != null)
            {
                browser.DispatchDeviceRemoved(e.DeviceId);
            }

            if (trendControl != null)
            {
                trendControl.ConnectionStatusChanged(e.DeviceId, false);
            }
        }

        /// <summary>
        /// The page gets the status together with its parameters. The control gets only the id and
        /// status, and it ignores a null status.
        /// </summary>
        private void ProjectOrganizerDeviceMonitor_OnDeviceConnectionStatusChanged(object sender, DeviceMonitorEventArgs e)
        {
            var browser = GetBrowser();
            if (browser != null)
            {
                browser.DispatchConnectionStatusChanged(e.DeviceId, e.IsConnected, e.Parameters);
            }

            if (trendControl != null)
            {
                trendControl.ConnectionStatusChanged(e.DeviceId, e.IsConnected);
            }
        }

        /// <summary>
        /// Unlike removal, an added device is sent only to the page; the proxy is not told of its
        /// connection state.
        /// </summary>
        private void ProjectOrganizerDeviceMonitor_OnDeviceAdded(object sender, DeviceMonitorEventArgs e)
        {
            var browser = GetBrowser();
            if (browser != null)
            {
                browser.DispatchDeviceAdded(e.DeviceId, e.IsConnected);
            }
        }

        /// <summary>
        /// Returns the main frame only for a browser that exists and is initialized. Example:
        /// before TrendContainer_Initialized, IsBrowserInitialized is null, HasValue is false and
        /// null is returned, so every Dispatch call in this class is skipped until the page is
        /// ready.
        /// </summary>
        private IFrame GetBrowser()
        {
            if (this.trendControl.IsNull())
            {
                return null;
            }

            if (this.trendControl.IsBrowserInitialized.HasValue && this.trendControl.IsBrowserInitialized.Value)
            {
                return this.trendControl.BrowserFrame;
            }

            return null;
        }

        /// <summary>
        /// Sends the window caption, which follows the node's name, together with the solution
        /// name. It runs on node renames and when the page asks for project info.
        /// </summary>
        internal void DispatchTrendNameChangedEvent()
        {
            var browser = GetBrowser();
            var solution = VSPackageHelper.GetSolution();
            if (browser.IsNotNull())
            {
                browser.DispatchTrendNodeRenamed(this.Caption, solution.Name);
            }
        }
    }
}
