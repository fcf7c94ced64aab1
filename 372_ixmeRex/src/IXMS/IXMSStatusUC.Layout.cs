using System;
using System.Drawing;
using System.Windows.Forms;

namespace ixmeRex.IXMS
{
    /// <summary>
    /// The status page's controls and the members that IXMSDevice calls: the device and
    /// configuration it shows, its window, InitializeFormControls and the timed refresh that
    /// reads the module's statistics and shows them.
    /// </summary>
    public partial class IXMSStatusUC
    {
        private IXMSDevice iXMSDevice;
        private IXMSConfig config;
        private EnvDTE.Window parentWindow;
        private int previousFormIcon = -1;
        private System.ComponentModel.IContainer components = null;

        private Timer timerRefresh;
        private TabControl tabControl;
        private DataGridView gridStatsDNP3A, gridStatsDNP3B, gridSecurityStatsA, gridSecurityStatsB;
        private DataGridView gridModbusStatusA, gridModbusStatusB, gridModbusMaster, gridSDCard;
        private Label lblSDStatus, lblSDType, lblSizePercDone, lblSDTotalSpace;
        private Label lblADC, lblDAC, lblRTD, lblUSB, lblSerial, lblWiznet, lblZigbee, lblPVSensor;
        private Label lblKeyError;
        private Button btnSDCardFormat, btnFileLstRefresh, btnDownloadFiles, btnDelFiles, btnDownloadKey;
        private TextBox txtDNPKey, TXT_DayNew, TXT_MthNew, TXT_YrNew, TXT_HrNew, TXT_MinNew, TXT_SecNew;

        public IXMSDevice IXMSDevice
        {
            get { return iXMSDevice; }
            set { iXMSDevice = value; }
        }

        public IXMSConfig Config
        {
            get { return config; }
            set { config = value; }
        }

        public EnvDTE.Window ParentWindow
        {
            get { return parentWindow; }
            set { parentWindow = value; }
        }

        public IXMSStatusUC()
        {
            InitializeComponent();
        }

        /// <summary>Shows what is known now and starts the timed refresh.</summary>
        public void InitializeFormControls()
        {
            RefreshKeyValid();
            RefreshForm();
            timerRefresh.Enabled = true;
        }

        /// <summary>
        /// Reads the module's statistics while it is online and shows them; while the link is
        /// down the device is asked to reconnect now and then.
        /// </summary>
        private void RefreshForm()
        {
            if (iXMSDevice == null)
                return;
            if (iXMSDevice.LostConnection() || !iXMSDevice.Online)
            {
                UpdateWindowIcon(0);
                return;
            }
            UpdateWindowIcon(ReadAll() ? 1 : 0);
            RefreshDNP3Statistics();
            RefreshTCPandRTUStats();
            RefreshModbusStats();
            RefreshMasterStats();
            RefreshSDCardStats();
            RefreshSDFileList();
            RefreshDevicePowerStats();
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            timerRefresh = new Timer(components) { Interval = 1000 };
            timerRefresh.Tick += timerRefresh_Tick;
            tabControl = new TabControl { Dock = DockStyle.Fill };

            TabPage pageStats = NewPage("Statistics");
            gridStatsDNP3A = NewGrid(pageStats, 8, 8, "DNP3", "Count");
            gridStatsDNP3B = NewGrid(pageStats, 308, 8, "DNP3", "Count");
            gridSecurityStatsA = NewGrid(pageStats, 608, 8, "Security", "Count");
            gridSecurityStatsB = NewGrid(pageStats, 908, 8, "Security", "Count");
            NewButton(pageStats, "Clear DNP3", 8, 210, cmdClearDNP3Counters_Click);
            NewButton(pageStats, "Clear Security", 608, 210, cmdClearCountersSecurity_Click);
            gridModbusStatusA = NewGrid(pageStats, 8, 250, "Modbus", "Modbus TCP", "Enron TCP", "RTU");
            gridModbusStatusB = NewGrid(pageStats, 408, 250, "Slave", "Modbus", "Enron");
            gridModbusMaster = NewGrid(pageStats, 808, 250, "Master", "TCP", "RTU");
            NewButton(pageStats, "Clear TCP/RTU", 8, 452, cmdClearTCPandRTUStatus_Click);
            NewButton(pageStats, "Clear Slaves", 408, 452, cmdClearModbusStats_Click);
            NewButton(pageStats, "Reset Event Index", 528, 452, cmdEnronResetEventIndex_Click);
            NewButton(pageStats, "Clear Master", 808, 452, cmdClearMasterCount_Click);
            NewButton(pageStats, "Clear CIP", 8, 492, cmdClearCIPStats_Click);
            NewButton(pageStats, "Clear RS485 Master", 128, 492, cmdMasterClearCounters_Click);
            NewButton(pageStats, "Clear RS485 Slave", 248, 492, cmdSlaveClearCounters_Click);
            NewButton(pageStats, "Clear RS232", 368, 492, cmdRS232ClearCounters_Click);
            NewButton(pageStats, "Clear Ethernet", 488, 492, cmdEthernetClearCounters_Click);
            NewButton(pageStats, "Clear Conduit", 608, 492, btnClearConduitStats_Click);
            NewButton(pageStats, "Clear Counters", 728, 492, cmdClearCounters_Click);

            TabPage pageSD = NewPage("SD Card");
            NewLabel(pageSD, "Status", 8, 8);
            lblSDStatus = NewLabel(pageSD, "", 108, 8);
            NewLabel(pageSD, "Type", 8, 32);
            lblSDType = NewLabel(pageSD, "", 108, 32);
            lblSizePercDone = NewLabel(pageSD, "Total (MB)", 8, 56);
            lblSDTotalSpace = NewLabel(pageSD, "", 108, 56);
            btnSDCardFormat = NewButton(pageSD, "Format", 8, 84, btnSDCardFromating_Click);
            btnFileLstRefresh = NewButton(pageSD, "Refresh", 128, 84, btnFileLstRefresh_Click);
            btnDownloadFiles = NewButton(pageSD, "Upload Files", 248, 84, btnDownloadFiles_Click);
            btnDelFiles = NewButton(pageSD, "Delete Files", 368, 84, btnDelFiles_Click);
            gridSDCard = NewGrid(pageSD, 8, 120, "Name", "Size", "Date");
            gridSDCard.Columns[0].Name = "DgvTbCol_Name";
            gridSDCard.Size = new Size(600, 300);
            gridSDCard.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridSDCard.MultiSelect = true;

            TabPage pageDevice = NewPage("Device");
            string[] power = { "ADC", "DAC", "RTD", "USB", "Serial", "Wiznet", "Zigbee", "PV Sensor" };
            Label[] powerLabels = new Label[power.Length];
            for (int i = 0; i < power.Length; i++)
            {
                NewLabel(pageDevice, power[i], 8, 8 + 24 * i);
                powerLabels[i] = NewLabel(pageDevice, "", 108, 8 + 24 * i);
            }
            lblADC = powerLabels[0]; lblDAC = powerLabels[1]; lblRTD = powerLabels[2]; lblUSB = powerLabels[3];
            lblSerial = powerLabels[4]; lblWiznet = powerLabels[5]; lblZigbee = powerLabels[6]; lblPVSensor = powerLabels[7];
            NewLabel(pageDevice, "Date (d/m/y)", 308, 8);
            TXT_DayNew = NewTextBox(pageDevice, 408, 8, 40);
            TXT_MthNew = NewTextBox(pageDevice, 452, 8, 40);
            TXT_YrNew = NewTextBox(pageDevice, 496, 8, 60);
            NewLabel(pageDevice, "Time (h:m:s)", 308, 32);
            TXT_HrNew = NewTextBox(pageDevice, 408, 32, 40);
            TXT_MinNew = NewTextBox(pageDevice, 452, 32, 40);
            TXT_SecNew = NewTextBox(pageDevice, 496, 32, 40);
            NewButton(pageDevice, "Set Time", 408, 60, button1_Click);

            TabPage pageKey = NewPage("DNP3 Key");
            NewLabel(pageKey, "Key (hex)", 8, 8);
            txtDNPKey = NewTextBox(pageKey, 108, 8, 480);
            txtDNPKey.TextChanged += (s, e) => RefreshKeyValid();
            lblKeyError = NewLabel(pageKey, "", 108, 32);
            NewButton(pageKey, "Generate", 108, 60, cmdGenerateKey_Click);
            btnDownloadKey = NewButton(pageKey, "Download", 228, 60, cmdDownloadKey_Click);

            tabControl.TabPages.AddRange(new[] { pageStats, pageSD, pageDevice, pageKey });
            Controls.Add(tabControl);
            Size = new Size(1220, 560);
        }

        private static TabPage NewPage(string text)
        {
            return new TabPage(text) { AutoScroll = true };
        }

        private static DataGridView NewGrid(Control parent, int x, int y, params string[] headers)
        {
            DataGridView grid = new DataGridView
            {
                Location = new Point(x, y),
                Size = new Size(100 * headers.Length + 90, 196),
                AllowUserToAddRows = false,
                ReadOnly = true,
                RowHeadersVisible = false
            };
            foreach (string header in headers)
                grid.Columns.Add(header.Replace(" ", ""), header);
            grid.Columns[0].Width = 190;
            parent.Controls.Add(grid);
            return grid;
        }

        private static Label NewLabel(Control parent, string text, int x, int y)
        {
            Label label = new Label { Text = text, Location = new Point(x, y), AutoSize = true };
            parent.Controls.Add(label);
            return label;
        }

        private static TextBox NewTextBox(Control parent, int x, int y, int width)
        {
            TextBox box = new TextBox { Location = new Point(x, y), Width = width };
            parent.Controls.Add(box);
            return box;
        }

        private static Button NewButton(Control parent, string text, int x, int y, EventHandler click)
        {
            Button button = new Button { Text = text, Location = new Point(x, y), Width = 112 };
            button.Click += click;
            parent.Controls.Add(button);
            return button;
        }
    }
}
