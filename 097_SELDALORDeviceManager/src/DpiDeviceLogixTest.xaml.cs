/*
 * Opens the DeviceLogix editor of the module on port 14 of a DPI node. The launch button stays
 * disabled while that editor is open. The node constructor takes the DeviceLogix class from port
 * 14 and subscribes to its editor-open event. A click reads the HlpData item and then launches the
 * editor.
 */
namespace SELDALOR.DeviceManager
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DPI.DeviceLogix;
    using LORLEVEX.Model.DPI.Node;
    using LORLEVEX.Utilities;
    using LORLEVEX.WpfDriveViews;

    /// <summary>
    /// Interaction logic for DpiDeviceLogixTest.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class DpiDeviceLogixTest : UserControl
    {
        private IDpiNode m_dpiNode;

        private IDpiDeviceLogixClass m_deviceLogix;

        public DpiDeviceLogixTest()
        {
            this.InitializeComponent();
        }

        public DpiDeviceLogixTest(IDpiNode dpiNode)
            : this()
        {
            this.m_dpiNode = dpiNode;
            
            // Subscrive to the DeviceLogix
            if (this.m_dpiNode.Ports.ContainsKey(14))
            {
                // Port 14 is fixed; if the node has no such port, the field stays null and a click
                // on the button does nothing.
                this.m_deviceLogix = this.m_dpiNode.Ports[14].DefaultModule.DeviceLogix;
                this.m_deviceLogix.EditorOpenChanged += this.m_deviceLogix_EditorOpenChanged;
            }
        }

        #region Display Data

        /// <summary>
        /// Launches the DeviceLogix editor
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The task is kept in a local and not awaited, so the click handler returns at once
            // while the read and launch continue.
            Task launchTask = this.LaunchEditor();
        }

        private async Task LaunchEditor()
        {
            if (this.m_deviceLogix != null)
            {
                await DataExtensions.ReadAsync(this.m_deviceLogix.HlpData);

                // The editor is launched only after the HlpData read has finished.
                this.m_deviceLogix.LaunchDeviceLogixEditor(new TaskToken());
            }
        }

        void m_deviceLogix_EditorOpenChanged(object sender, DeviceLogixOpenEventArgs e)
        {
            // BeginInvoke queues the change on the control's dispatcher, so the button is updated
            // on its UI thread whatever thread raises the event.
            this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.Button.IsEnabled = !e.IsEditorOpen;
                }));
        }
        #endregion
    }
}
