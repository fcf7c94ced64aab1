/*
 * A WPF test view for the process display feature of a DPI node's ports. Selecting a port picks
 * that port's default module process display. It then shows either a not-supported notice or the
 * data panel, and for a supported display it starts a MultiUpdater that polls every instance's
 * FullAllInfo and refreshes the view on each update. RefreshData fills three grids (definition
 * defaults, live data and per-instance reads), the scale limits and a timestamp. The updater is
 * closed when the view is hidden or another port is chosen, and it is rebuilt when the view is
 * shown again. Buttons send a Save command, write one instance's values, or refresh on demand.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.ProcessDisplay;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// Interaction logic for DpiProcessDisplayTest.xaml
    /// </summary>
    public partial class DpiProcessDisplayTest
    {
        /// <summary>
        /// One row for any of the three grids; Instance is either a ProcessDisplays key or a
        /// zero-based position, depending on which method builds the row.
        /// </summary>
        private class ProcessDisplayDataContext
        {
            public int Instance { get; set; }
            public UInt16 ParameterInstanceNumber { get; set; }
            public Int16 ScalingFactorValue { get; set; }
            public string CustomTextString { get; set; }
        }

        /// <summary>
        /// Set only by the parameterized constructor, which also hooks the visibility handler that
        /// uses it.
        /// </summary>
        private IDpiNode m_dpiNode;

        /// <summary>
        /// Process display of the selected port's default module; it is null until PortSelect runs,
        /// and RefreshData checks for that.
        /// </summary>
        private IDpiProcessDisplayClass m_processDisplay;

        /// <summary>
        /// The current poller, or null while the view is hidden or no supported display is
        /// selected; each path that drops it first unhooks Update and calls Close.
        /// </summary>
        private MultiUpdater m_updater;

        public DpiProcessDisplayTest()
        {
            InitializeComponent();
        }

        public DpiProcessDisplayTest(IDpiNode dpiNode)
            : this()
        {
            m_dpiNode = dpiNode;
            // Visibility drives the port list and the updater's lifetime, so polling runs only
            // while the view is shown.
            this.IsVisibleChanged += DpiTest_IsVisibleChanged;
        }

        private void DpiTest_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
            {
                // Port keys are bytes; PortSelect casts the selected item back to byte to index
                // Ports.
                Ports.ItemsSource = m_dpiNode.Ports.Keys;
                // On re-show, the updater is rebuilt only if a supported display was already
                // chosen; before the first port selection m_processDisplay is still null.
                if (m_updater.IsNull() && m_processDisplay.IsNotNull() && m_processDisplay.IsSupported)
                {
                    SetupUpdater();
                }
            }
            else if (m_updater.IsNotNull())
            {
                // Unhooking before Close stops further update callbacks from reaching RefreshData.
                m_updater.Update -= Updater_Update;
                m_updater.Close();
                m_updater = null;
            }
        }

        private void PortSelect(object sender, SelectionChangedEventArgs e)
        {
            // The previous port's updater is dropped because its polled items belong to the old
            // display.
            if (m_updater.IsNotNull())
            {
                m_updater.Update -= Updater_Update;
                m_updater.Close();
                m_updater = null;
            }
            m_processDisplay = m_dpiNode.Ports[(byte)Ports.SelectedItem].DefaultModule.ProcessDisplay;
            if (!m_processDisplay.IsSupported)
            {
                NotSupported.Visibility = Visibility.Visible;
                DataDisplay.Visibility = Visibility.Collapsed;
            }
            else
            {
                NotSupported.Visibility = Visibility.Collapsed;
                DataDisplay.Visibility = Visibility.Visible;
                SetupUpdater();
            }
            // Runs in both branches; for an unsupported display RefreshData returns at once.
            RefreshData();
        }

        private void SetupUpdater()
        {
            m_updater = new MultiUpdater(m_dpiNode);
            m_updater.Update += Updater_Update;
            m_updater.UpdateInterval = TimeSpan.FromSeconds(5);
            m_updater.CallbackData = CallbackData.AllReturned;
            // One polled item per instance, the FullAllInfo of each ProcessDisplays value, read
            // every five seconds.
            m_updater.Items.AddRange(m_processDisplay.ProcessDisplays.Values.Select(x => x.FullAllInfo));
        }

        void Updater_Update(object sender, UpdaterEventArgs e)
        {
            RefreshData();
        }

        private void RefreshData()
        {

            if (m_processDisplay.IsNull() || !m_processDisplay.IsSupported)
            {
                return;
            }
            PopulateDefinitionData();
            PopulateLiveData();
            // Started without awaiting, so the scale limits and LastUpdated below are set while
            // the per-instance reads may still be running.
            var unused = PopulateProcessDisplayData();

            ScaleLimitMin.Text = m_processDisplay.ScaleFactorMin.ToString(CultureInfo.InvariantCulture);
            ScaleLimitMax.Text = m_processDisplay.ScaleFactorMax.ToString(CultureInfo.InvariantCulture);

            LastUpdated.Text = DateTime.Now.ToString(CultureInfo.CurrentCulture);
        }

        private async Task PopulateProcessDisplayData()
        {
            var processDisplayData = new List<ProcessDisplayDataContext>();
            var instance = -1;
            // Reads are awaited one at a time in dictionary order; a failed read shows an error
            // box and leaves that instance out, so the grid can list fewer rows than there are
            // instances.
            foreach (var processDisplay in m_processDisplay.ProcessDisplays)
            {
                // Instance holds the actual key: keys 1 and 3 give rows 1 and 3, whereas the live
                // and definition grids number their rows 0 and 1 by position.
                instance = processDisplay.Key;
                var data = await DataExtensions.ReadAsync(processDisplay.Value.FullAllInfo);

                if (!data.Result.IsSuccess())
                {
                    BasicMessageHelper.ShowMessageBox(new ErrorMessage(data.Result, MessageInputButtonData.GetOk()));
                    continue;
                }
                processDisplayData.Add(new ProcessDisplayDataContext
                    {
                        Instance = instance,
                        ParameterInstanceNumber = data.Data.Value.ParameterNumber,
                        ScalingFactorValue = data.Data.Value.ScalingFactorValue,
                        CustomTextString = data.Data.Value.CustomTextString
                    });
            }

            // The instance picker is refilled from the keys here; SetFirstProcessDisplayDataValues
            // writes only when it has a selection.
            InstancesToChange.ItemsSource = m_processDisplay.ProcessDisplays.Keys;
            ProcessDisplayData.ItemsSource = processDisplayData;
        }

        private void PopulateLiveData()
        {
            var processDisplayLiveData = new List<ProcessDisplayDataContext>();
            var instance = 0;
            // Live data is fetched synchronously, and rows are numbered by their position in the
            // returned list.
            var liveData = m_processDisplay.GetLiveData(RecordTypes.AllLiveData, GetLiveDataOptions.None);

            foreach (var data in liveData.ProcessDisplays)
            {
                processDisplayLiveData.Add(new ProcessDisplayDataContext
                    {
                        CustomTextString = data.CustomTextString,
                        Instance = instance++,
                        ParameterInstanceNumber = data.ParameterInstanceNumber,
                        ScalingFactorValue = data.ScalingFactorValue
                    });
            }

            ProcessDisplayLiveData.ItemsSource = processDisplayLiveData;
        }

        private void PopulateDefinitionData()
        {
            var processDisplayDefinitionData = new List<ProcessDisplayDataContext>();
            var instance = 0;

            foreach (var data in m_processDisplay.DefinitionData.ProcessDisplays)
            {
                // In an unchecked context the (short) cast keeps only the low 16 bits, so a
                // default scaling factor of 40000 would show as -25536.
                processDisplayDefinitionData.Add(new ProcessDisplayDataContext
                    {
                        CustomTextString = data.DefaultCustomTextString,
                        Instance = instance++,
                        ParameterInstanceNumber = data.DefaultParameterInstanceNumber,
                        ScalingFactorValue = (short) data.DefaultScalingFactorValue
                    });
            }

            ProcessDisplayDefinitionData.ItemsSource = processDisplayDefinitionData;
        }

        private async void ProcessCommand(object sender, RoutedEventArgs e)
        {
            // The Save command is written and awaited before the refresh, so the grids show the
            // device state after the command.
            await m_processDisplay.ProcessCommand.WriteAsync(DpiProcessDisplayProcessCommand.Save);
            RefreshData();
        }

        private async void SetFirstProcessDisplayDataValues(object sender, RoutedEventArgs e)
        {
            // Each invalid number shows its own message, so bad parameter and scale entries give
            // two boxes; an empty custom text blocks the write without any message.
            var valid = true;
            UInt16 parameterInstanceNumber;
            // UInt16.TryParse accepts 0 to 65535, so inputs such as -1 or 70000 fail here.
            if (!UInt16.TryParse(Parm1.Text.Trim(), out parameterInstanceNumber))
            {
                MessageBox.Show("Please enter a number for the Parameter greater than zero");
                valid = false;
            }
            Int16 scaleFactor;
            if (!Int16.TryParse(ScaleFactor1.Text.Trim(), out scaleFactor))
            {
                MessageBox.Show("Please enter a number for the Scaling Factor");
                valid = false;
            }
            var customText = Custom1.Text.Trim();
            if (customText.IsNullOrEmpty())
            {
                valid = false;
            }
            // With no instance selected, nothing is written, but the view is still refreshed
            // below.
            if (valid && InstancesToChange.SelectedItem != null)
            {
                // The selection is a byte key from
                // ProcessDisplays.
                var instance = (byte)InstancesToChange.SelectedItem;
                if (m_processDisplay.ProcessDisplays.ContainsKey(instance))
                {
                    var processDisplay = m_processDisplay.ProcessDisplays[instance];
                    var result = await DataExtensions.WriteAsync(processDisplay.FullAllInfo, new DpiProcessDisplayFullAllInfo(parameterInstanceNumber, scaleFactor, customText));
                    if (!result.IsSuccess())
                    {
                        BasicMessageHelper.ShowMessageBox(new ErrorMessage(result, MessageInputButtonData.GetOk()));
                    }
                }
                else
                {
                    MessageBox.Show("Device does not currently have a set of data set for the first process display, can not set the values.");
                }
            }
            // Runs on every path, including invalid input, so the grids show the device state
            // after any write attempt.
            RefreshData();
        }

        /// <summary>
        /// Click handler that forwards to the parameterless refresh.
        /// </summary>
        private void RefreshData(object sender, RoutedEventArgs e)
        {
            RefreshData();
        }
    }
}
