/*
 * Displays and clears the port-verification state of a DPI node's ports. The node-taking
 * constructor lists the node's port keys and selects port 0. That selection makes PortSelect load
 * the port's default-module verification class into m_portVerif, then show either the content
 * panel or the placeholder. Refresh reads the device conflict bits, then reads device information
 * only for items flagged in any of six categories, and fills the labels and list from those
 * values. Clear writes an accept command for all ports. Both buttons act on m_portVerif, so a port
 * must be selected first.
 */
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.PortVerification;
using LORLEVEX.Model.Core;
using System.Collections.Generic;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// Interaction logic for DpiPortVerificationTest.xaml
    /// </summary>
    public partial class DpiPortVerificationTest
    {
        #region Construction

        public DpiPortVerificationTest()
        {
            InitializeComponent();
        }

        public DpiPortVerificationTest(IDpiNode dpiNode)
            : this()
        {
            m_dpiNode = dpiNode;
            // update contents
            Ports.ItemsSource = m_dpiNode.Ports.Keys;
            // The byte cast is needed because the keys are bytes: a boxed int 0 does not equal a
            // boxed byte 0, so it would match no item. Setting the selection raises PortSelect,
            // which fills m_portVerif.
            Ports.SelectedItem = (byte) 0;
        }

        #endregion

        #region Methods

        private void PortSelect(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is unboxed as byte, so it must hold one of the byte keys; the port's
            // default module supplies the verification class used by both buttons.
            m_portVerif = m_dpiNode.Ports[(byte)Ports.SelectedItem].DefaultModule.PortVerification;
            // Unsupported ports show only the NoContent placeholder; supported ones show the item
            // content instead.
            if (!m_portVerif.IsSupported)
            {
                NoContent.Visibility = Visibility.Visible;
                ContentItemsControl.Visibility = Visibility.Collapsed;
            }
            else
            {
                NoContent.Visibility = Visibility.Collapsed;
                ContentItemsControl.Visibility = Visibility.Visible;
            }
        }

        private async void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // The conflict bits are read first because the per-item filter below depends on them;
            // on failure an error box is shown and nothing on screen changes.
            var result = await LongTask.AsResult(DataExtensions.ReadAsync(m_portVerif.DeviceConflictBits), true);
            if (!result.IsSuccess())
            {
                var error = new ErrorMessage(result);
                BasicMessageHelper.ShowMessageBox(error);
                return;
            }

            var toRead = new List<IChangingData>();
            var items = new List<IDpiPortVerificationItem>();
            var conflicts = m_portVerif.DeviceConflictBits.Data.Value;
            foreach (var item in m_portVerif.Items)
            {
       
                // An item is kept when its bit is set in any of the six categories; the bit is 1
                // shifted left by the instance, so instance 3 tests flag value 8.
                if (conflicts.Broken.HasFlag((PortBitFlags) (1 << item.Instance)) ||
                    conflicts.Changed.HasFlag((PortBitFlags) (1 << item.Instance)) ||
                    conflicts.Conflicts.HasFlag((PortBitFlags) (1 << item.Instance)) ||
                    conflicts.Duplicate.HasFlag((PortBitFlags) (1 << item.Instance)) ||
                    conflicts.Incompatible.HasFlag((PortBitFlags) (1 << item.Instance)) ||
                    conflicts.NvsCorrupt.HasFlag((PortBitFlags) (1 << item.Instance)))
                {
                    items.Add(item);
                    toRead.Add(item.DeviceInformation);
                }
            }

            // Only the flagged items' device information is read, with retries, on a thread-pool
            // task; the list is empty when no bit is set for any item.
            result = await LongTask.AsResult(System.Threading.Tasks.Task.Run(() => toRead.ReadAllRetry(new TaskToken())),
                true);
            if (!result.IsSuccess())
            {
                var error = new ErrorMessage(result);
                BasicMessageHelper.ShowMessageBox(error);
                return;
            }
            // The six labels show the flag values from the conflict-bits read above.
            Conflicts.Content = m_portVerif.DeviceConflictBits.Data.Value.Conflicts;
            Broken.Content = m_portVerif.DeviceConflictBits.Data.Value.Broken;
            Changed.Content = m_portVerif.DeviceConflictBits.Data.Value.Changed;
            Duplicate.Content = m_portVerif.DeviceConflictBits.Data.Value.Duplicate;
            Incompatible.Content = m_portVerif.DeviceConflictBits.Data.Value.Incompatible;
            NvsCorrupt.Content = m_portVerif.DeviceConflictBits.Data.Value.NvsCorrupt;

            // Rows are cleared first so repeated refreshes don't pile up; each flagged item adds
            // four rows labelled with its instance.
            VerifInfo.Items.Clear();
            foreach (var item in items)
            {
                VerifInfo.Items.Add(new NamedData { Name = "Item "+item.Instance+" Family Code", Data = item.DeviceInformation.Data.Value.FamilyCode });
                VerifInfo.Items.Add(new NamedData { Name = "Item " + item.Instance + " Config Code", Data = item.DeviceInformation.Data.Value.ConfigCode });
                VerifInfo.Items.Add(new NamedData { Name = "Item " + item.Instance + " Family Text", Data = item.DeviceInformation.Data.Value.FamilyText });
                VerifInfo.Items.Add(new NamedData { Name = "Item " + item.Instance + " Config Text", Data = item.DeviceInformation.Data.Value.ConfigText });
            }
        }

        /// <summary>
        /// Writes the all-ports flag to the accept command and returns without awaiting it, so no
        /// success or error message appears from this handler.
        /// </summary>
        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            // Clear by writing conflicts to the device
            m_portVerif.PortAcceptCommand.WriteAsync(PortBitFlags.AllPorts);
        }

        #endregion

        #region Data Members

        private IDpiNode m_dpiNode;
        /// <summary>
        /// Set by PortSelect; both button handlers use it, and it stays unset until a port has been
        /// selected.
        /// </summary>
        private IDpiPortVerificationClass m_portVerif;

        #endregion
    }
}
