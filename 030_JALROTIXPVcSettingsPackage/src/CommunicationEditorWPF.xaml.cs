/*
 * Edits a communications configuration held as a JSON string, using WinForms grids hosted inside a
 * WPF user control. A driver combo box picks the protocol. The driver key read from the JSON sets
 * _curProtocol and _curChoice. A SchemaParser built for that protocol then decides which columns
 * the channel settings grid and the controller grid get, and both grids are rebuilt from
 * CommsConfigWriter.CurCommsconfig. Cell edits, controller add and delete, and the encapsulation
 * checkbox each parse that string, change a node, and serialize it back. CellFormatting handlers
 * enable or disable cells from other cells in the same row, and for listed tokens they also remove
 * or re-add JSON properties. Dummy-click flags stop the change handlers from reacting while code
 * itself sets the combo box or checkbox.
 */
namespace JALROTIX.PVcSettingsPackage
{
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using Newtonsoft.Json.Linq;
    using JALROTIX.CommonLibrary.Designtime;
    using JALROTIX.PVcPrjOrgPackage.Interfaces;
    using JALROTIX.PVcSettingsPackage.Communication;
    using JALROTIX.PVcSettingsPackage.Communication.CommXmlParser;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Forms;
    using System.Windows.Input;
    using System.Runtime.InteropServices;
    using Win32 = Microsoft.Win32;
    using System.ComponentModel;
    using CommonLibrary.Utility;
    using WPF = System.Windows.Controls;
    using JALROTIX.PVcReportViewerLibrary;
    /// <summary>
    /// Interaction logic for CommunicationEditorWPF.xaml
    /// </summary>
    public partial class CommunicationEditorWPF : WPF.UserControl, IDisposable
    {
        #region Private Variables

        /// <summary>
        /// Schema for the current protocol. It is created anew, and processed, at the start of
        /// every ProtocolChanged call. It stays null until the first such call.
        /// IsInTokensNoSaveIfDisabled, SetSchemaParserEnableConnectTimeOut and the ModelInfo branch
        /// of PopulateCustomProperties all read it, so those must only run after a protocol has
        /// been applied.
        /// </summary>
        private SchemaParser _schemaParser;
        /// <summary>
        /// Protocol that picks the formatting rules, the schema and the combo-box group.
        /// SetCurProtocolByDriverKey sets it from the driver key. UpdateUIAccordingCommsConfig may
        /// then move it from CONTROLLOGIX_ETHERNET to COMPACTLOGIX_ETHERNET. Until then it holds
        /// the enum's default value.
        /// </summary>
        private EnumCommProtocol _curProtocol;
        /// <summary>
        /// Driver catalogue that is filled once by Process in InitializeEditor. AllDrivers feeds
        /// the combo box, and DriversEthernet and DriversSerial are searched by
        /// SetCurChoiceByDriverKey to find a key's connection type.
        /// </summary>
        private DriverInfoExtractor _driverInfoExtractor;
        /// <summary>
        /// Supplies the fixed property descriptor lists shared by every protocol: device, serial,
        /// write-optimization and both encapsulation kinds. ProtocolChanged refreshes some of these
        /// lists from the current JSON by passing them by ref.
        /// </summary>
        private ServermainParser _servermainParser;
        /// <summary>
        /// Connection text of the current driver as found in the driver lists, or empty for the key
        /// given special handling in SetCurChoiceByDriverKey. Other code tests it with Contains
        /// against the EnumChannelChoice names, so any value containing "Serial" counts as a serial
        /// connection.
        /// </summary>
        private string _curChoice = string.Empty;
        /// <summary>
        /// Offline file path shown in _showPathTextBox. It starts from the saved value for the
        /// current application location. It is replaced, and saved again, when the text box loses
        /// focus or when a file is picked in the dialog.
        /// </summary>
        public string selectedtagfilePath = string.Empty;
        /// <summary>
        /// True only while the encapsulation checkbox is checked and the schema reports IsEencaps.
        /// While it is false, PopulateCustomProperties skips the EthernetEncapsulation group, so
        /// its columns never appear in the grids.
        /// </summary>
        private bool _isEtheEncapVisibleInControView;

        /// <summary>
        /// Semicolon-separated property paths from the JSON root, resolved by
        /// CommsConfigReader.GetJTokenByPathNoJArray. The Serial, EthernetEncapsulation and
        /// UnsolicitedEthernetEncapsulation nodes all sit under Channel. The checkbox handler swaps
        /// between them.
        /// </summary>
        private const string CHANNEL_PATH = "Project;ChannelList;Channel";
        private const string SERIAL_PATH = "Project;ChannelList;Channel;Serial";
        private const string ENETENCAPS_PATH = "Project;ChannelList;Channel;EthernetEncapsulation";
        private const string UENETENCAPS_PATH = "Project;ChannelList;Channel;UnsolicitedEthernetEncapsulation";

        /// <summary>
        /// Property names added or looked up directly under the Channel object and under each
        /// Device object. ENETENCAPS is also compared with group column names in
        /// PopulateCustomProperties.
        /// </summary>
        private const string ENETENCAPS = "EthernetEncapsulation";
        private const string UENETENCAPS = "UnsolicitedEthernetEncapsulation";

        private const string SAVE_NETWORKADAPTER_DEFAULT = "{\"NetworkAdapter\":\"Default\"}";

        #region UI Controls

        /// <summary>
        /// Bold font shared by the two section heading labels. Dispose releases it along with the
        /// controls.
        /// </summary>
        private readonly System.Drawing.Font font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
        /// <summary>
        /// These WinForms controls are created by field initializers, so they already exist when
        /// the constructor runs. InitializeWinformComponent places and wires them, and
        /// Dispose(bool) releases every one of them.
        /// </summary>
        private readonly TableLayoutPanel tableLayoutPanel2 = new TableLayoutPanel();
        private readonly Panel _promptMessagePanel = new Panel();
        private readonly Panel _SettingTitlePanel = new Panel();
        private readonly DataGridView _pvcSettingGridView = new DataGridView();
        private readonly Panel _twoButtonPanel = new Panel();
        private readonly Panel _labelLinePanel = new Panel();
        /// <summary>
        /// Controller grid: one row per device in the JSON Devices array. Handlers that write to
        /// JSON assume that a row's index equals its device index in that array.
        /// </summary>
        private readonly DataGridView _controllerGridView = new DataGridView();
        private readonly Label _promptMessageLabel = new Label();
        private readonly Label _controllerLabel = new Label();
        private readonly Panel _panelCheckEthernetEncap = new Panel();
        private readonly Button _writeOptiButton = new Button();
        private readonly Label _settingTitleLabel = new Label();
        private readonly Button _buttonEtherEncaps = new Button();
        private readonly Label label1 = new Label();
        private readonly CheckBox _EncapsuCheckBox = new CheckBox();
        private readonly Button _addControllerButton = new Button();
        private readonly Button _deleteControllersButton = new Button();
        private readonly Label line = new Label();
        private readonly Label line2 = new Label();
        private readonly Label _selectedFilePath = new Label();
        private readonly TextBox _showPathTextBox = new TextBox();
        private readonly Label _L1label = new Label();
        private readonly PictureBox _InfopictureBox = new PictureBox();
        private readonly TableLayoutPanel _L1Panel = new TableLayoutPanel();

        #endregion

        #endregion

        #region Private flag

        /// <summary>
        /// Each of these three flags is set to true just before code changes the checkbox or the
        /// combo selection itself. Their change handlers then return early instead of rebuilding
        /// the configuration. ResetClickFlag clears all three once the update is finished.
        /// </summary>
        private bool _isEECheckboxDummyClick;
        private bool _isSerialComboxDummyClick;
        private bool _isEthernetComboxDummyClick;
        /// <summary>
        /// Stays false while InitializeEditor makes the first selection, so the confirmation prompt
        /// in m_driverComboBox_SelectionChanged only appears for a later change made by the user.
        /// </summary>
        private bool m_driverComboBoxInited;
        /// <summary>
        /// A row and flag pair for each grid. When a trigger combo cell commits,
        /// CurrentCellDirtyStateChanged records its row and raises the flag. The next
        /// CellFormatting event for that grid then reformats every cell of the recorded row once
        /// and clears the flag.
        /// </summary>
        private int _settingDirtyRow;
        private bool _settingDirtyUpdate;
        private int _controllerDirtyRow;
        private bool _controllerDirtyUpdate;

        #endregion

        #region Constructor and Initialization

        /// <summary>
        /// Construction order matters. InitializeComponent creates the XAML elements (WinformPanel,
        /// m_driverComboBox) that later steps use. InitializeWinformComponent must run before
        /// InitializeEditor, because InitializeEditor may call ProtocolChanged, which rebuilds the
        /// grids and sets panel visibility.
        /// </summary>
        public CommunicationEditorWPF()
        {
            InitializeComponent();

            // Users cannot drag row heights. Rows keep the 24-pixel template height set during
            // layout.
            _pvcSettingGridView.AllowUserToResizeRows = false;
            _controllerGridView.AllowUserToResizeRows = false;

            // Formatting, data-error and dirty-state handlers are attached here, before any
            // columns exist. Value-changed and validating handlers are attached later, inside
            // InitializeWinformComponent.
            HandleDataGridViewEvents();

            //Subscribe to Project save/ Project Close Event.
            IPVcPrjOrgService ps = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            // When the project organizer service is not found, the editor still loads. However,
            // OnApplicationClosed and OnApplicationSaved are never subscribed, so uncommitted cell
            // edits are not cancelled on those events.
            if (ps != null)
            {
                EventHandler<EventArgs> PVcApplicationClosed = new EventHandler<EventArgs>(OnApplicationClosed);
                EventHandler<EventArgs> PVcApplicationSaved = new EventHandler<EventArgs>(OnApplicationSaved);
                ps.SubscribePVcProjectOrganizerEvent<EventArgs>(PVcProjectOrganizerEventType.PVcApplicationClosed, PVcApplicationClosed);
                ps.SubscribePVcProjectOrganizerEvent<EventArgs>(PVcProjectOrganizerEventType.PVcApplicationSaved, PVcApplicationSaved);
            }

            InitializeWinformComponent();
            InitializeEditor();
        }

        /// <summary>
        /// Builds the WinForms layout as a one-column, eight-row table inside WinformPanel. From
        /// top to bottom the rows hold: the encapsulation checkbox row, the controller heading and
        /// rule, the info panel for the file path, the add/delete buttons with the file path box,
        /// the controller grid, the settings heading with the write-optimization button, the prompt
        /// label, and the channel settings grid. It finishes by loading the saved offline path.
        /// </summary>
        private void InitializeWinformComponent()
        {
            //tableLayoutPanel2
            WinformPanel.AutoScroll = true;
            WinformPanel.Controls.Add(this.tableLayoutPanel2);
            //
            this.tableLayoutPanel2.Controls.Add(this._panelCheckEthernetEncap, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._labelLinePanel, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this._L1Panel, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this._twoButtonPanel, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this._controllerGridView, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this._SettingTitlePanel, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this._promptMessageLabel, 0, 6);
            this.tableLayoutPanel2.Controls.Add(this._pvcSettingGridView, 0, 7);

            // RowCount is set before the loop so that exactly eight row styles are added, one for
            // each row filled above.
            this.tableLayoutPanel2.RowCount = 8;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));

            for (int i = 0; i < this.tableLayoutPanel2.RowCount; i++)
            {
                // Row 2 holds _L1Panel, whose visibility changes at run time. That row gets an
                // explicit AutoSize style, and every other row gets a default RowStyle.
                if (i != 2)
                {
                    this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
                }
                else
                {
                    this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
                }
            }

            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Height = 420;
            this.tableLayoutPanel2.Width = 950;

            //
            //this.tableLayoutPanel5
            //
            var tableLayoutPanel5 = new TableLayoutPanel();
            this._panelCheckEthernetEncap.Controls.Add(tableLayoutPanel5);
            this._panelCheckEthernetEncap.Name = "_panelCheckEthernetEncap";
            this._panelCheckEthernetEncap.Width = 900;
            this._panelCheckEthernetEncap.Height = 25;

            //
            // tableLayoutPanel5
            //
            tableLayoutPanel5.Controls.Add(this._buttonEtherEncaps, 2, 0);
            tableLayoutPanel5.Controls.Add(this.label1, 1, 0);
            tableLayoutPanel5.Controls.Add(this._EncapsuCheckBox, 0, 0);
            tableLayoutPanel5.Name = "tableLayoutPanel5";
            tableLayoutPanel5.Width = 867;

            //
            // _buttonEtherEncaps
            //
            this._buttonEtherEncaps.Name = "_buttonEtherEncaps";
            this._buttonEtherEncaps.UseVisualStyleBackColor = true;
            this._buttonEtherEncaps.Text = PVcSettingsPkgStrRes._buttonEtherEncaps;
            this._buttonEtherEncaps.AutoSize = true;
            this._buttonEtherEncaps.Click += new System.EventHandler(this._buttonEtherEncaps_Click);
            // The 50-pixel bottom margin is applied only to the encapsulation button inside the
            // 25-pixel-high panel.
            this._buttonEtherEncaps.Margin = new System.Windows.Forms.Padding(0, 0, 0, 50);

            //
            // label1
            //
            this.label1.Name = "label1";
            this.label1.Text = PVcSettingsPkgStrRes.UseEthernetEncapsulation;
            this.label1.AutoSize = true;

            //
            // _EncapsuCheckBox
            //
            this._EncapsuCheckBox.Name = "_EncapsuCheckBox";
            this._EncapsuCheckBox.UseVisualStyleBackColor = true;
            this._EncapsuCheckBox.CheckedChanged += new System.EventHandler(this._EncapsuCheckBox_CheckedChanged);
            this._EncapsuCheckBox.AutoSize = true;

            //
            //this.tableLayoutPanel3
            //
            var tableLayoutPanel3 = new TableLayoutPanel();
            // Heading row: a bold caption in column 0 and a thin rule drawn by the label named
            // line in column 1.
            tableLayoutPanel3.Width = 900;
            tableLayoutPanel3.Height = 32;
            tableLayoutPanel3.Controls.Add(this._controllerLabel, 0, 0);
            tableLayoutPanel3.Controls.Add(this.line, 1, 0);
            this._labelLinePanel.Controls.Add(tableLayoutPanel3);
            this._labelLinePanel.Width = 900;
            this._labelLinePanel.Height = 32;

            //
            // _controllerLabel
            //
            this._controllerLabel.Name = "_controllerLabel";
            this._controllerLabel.Text = PVcSettingsPkgStrRes._controllerLabel;
            this._controllerLabel.AutoSize = true;
            this._controllerLabel.Font = this.font;

            //
            // line
            //
            this.line.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            // A 2-pixel-high label with a 3D border and black background acts as the horizontal
            // rule next to the heading.
            this.line.Height = 2;
            this.line.Width = 900;
            this.line.Margin = new System.Windows.Forms.Padding(0, 8, 0, 10);
            this.line.BackColor = System.Drawing.Color.Black;
            
            //
            // _InfopictureBox
            //
            _InfopictureBox.Image = PVcSettingsPkgStrRes.AlertInfo;
            _InfopictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            _InfopictureBox.Margin = new System.Windows.Forms.Padding(2, 0, 3, 0);

            //
            // _L1label
            //
            _L1label.TextAlign = ContentAlignment.TopLeft;
            _L1label.Margin = new System.Windows.Forms.Padding(0);
            _L1label.Padding = new System.Windows.Forms.Padding(0);
            _L1label.AutoSize = true;
            // The resource string is formatted with the invariant culture. The three numbers fill
            // its placeholders {0}, {1} and {2}.
            _L1label.Text = string.Format(CultureInfo.InvariantCulture, PVcSettingsPkgStrRes.L1Information, 50, 400, 400);

            _L1Panel.Controls.Add(_InfopictureBox, 0, 0);
            _L1Panel.Controls.Add(_L1label, 1, 0);

            _L1Panel.ColumnCount = 2;
            _L1Panel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            _L1Panel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));

            _L1Panel.RowCount = 1;
            _L1Panel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));

            _L1Panel.Width = 800;
            _L1Panel.Height = 40;
            // Starts hidden. SetupDevPropGrid and _controllerGridView_CurrentCellDirtyStateChanged
            // show or hide it together with _selectedFilePath and _showPathTextBox, depending on
            // whether any controller row holds the ModelInfo value those methods test.
            _L1Panel.Visible = false;
            //
            // tableLayoutPanel4
            //
            var tableLayoutPanel4 = new TableLayoutPanel();
            tableLayoutPanel4.Width = 900;
            tableLayoutPanel4.Height = 30;
            tableLayoutPanel4.Controls.Add(this._addControllerButton, 0, 0);
            tableLayoutPanel4.Controls.Add(this._deleteControllersButton, 1, 0);
            tableLayoutPanel4.Controls.Add(this._selectedFilePath, 2, 0);
            tableLayoutPanel4.Controls.Add(this._showPathTextBox, 3, 0);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            this._twoButtonPanel.Controls.Add(tableLayoutPanel4);
            this._twoButtonPanel.Name = "_twoButtonPanel";
            this._twoButtonPanel.Width = 900;
            this._twoButtonPanel.Height = 30;

            //
            // _addControllerButton
            //
            this._addControllerButton.Name = "_addControllerButton";
            this._addControllerButton.UseVisualStyleBackColor = true;
            this._addControllerButton.Text = PVcSettingsPkgStrRes._addControllerButton;
            this._addControllerButton.AutoSize = true;
            this._addControllerButton.Click += new System.EventHandler(this._addControllerButton_Click);

            //
            // _deleteControllersButton
            //
            this._deleteControllersButton.Name = "_deleteControllersButton";
            this._deleteControllersButton.UseVisualStyleBackColor = true;
            this._deleteControllersButton.Text = PVcSettingsPkgStrRes._deleteControllersButton;
            this._deleteControllersButton.AutoSize = true;
            this._deleteControllersButton.Click += new System.EventHandler(this._deleteControllersButton_Click);
	    
            //	   
            // _selectedFilePath
            //
            this._selectedFilePath.MinimumSize = new System.Drawing.Size(30, 23);
            this._selectedFilePath.Name = "_selectedFilePath";
            this._selectedFilePath.Text = PVcSettingsPkgStrRes.OfflineFile;
            this._selectedFilePath.AutoSize = true;
            this._selectedFilePath.Visible = false;
            this._selectedFilePath.TextAlign = ContentAlignment.BottomLeft;
            //
            // _showPathTextBox
            //
            this._showPathTextBox.Name = "_showPathTextBox";
            this._showPathTextBox.Text = "";
            // The width is computed once, from the client widths the panel and controls have at
            // this point, less a 30-pixel gap. For example, 900 minus widths of 75, 90 and 30,
            // minus 30, gives 675. Grid_SizeChanged does not recompute it.
            this._showPathTextBox.Width = tableLayoutPanel4.ClientSize.Width - this._addControllerButton.ClientSize.Width
                                            - this._deleteControllersButton.ClientSize.Width - this._selectedFilePath.ClientSize.Width - 30;
            this._showPathTextBox.Visible = false;
            this._showPathTextBox.LostFocus += new System.EventHandler(this._showPathTextBox_LostFocus);

            // Add the button.
            var _selectFileButton = new Button();
            _selectFileButton.UseVisualStyleBackColor = true;
            _selectFileButton.Width = 25;
            // The browse button is made 4 pixels shorter than the text box and is added as a child
            // of the text box. Left places it flush with the text box's right inner edge: client
            // width minus its own 25 pixels.
            _selectFileButton.Height = _showPathTextBox.Height - 4;
            _selectFileButton.Text = "...";
            _selectFileButton.Left = _showPathTextBox.ClientSize.Width - _selectFileButton.Width;
            _selectFileButton.Click += new System.EventHandler(this._selectFileButton_Click);
            _showPathTextBox.Controls.Add(_selectFileButton);

            //
            // _controllerGridView
            //
            this._controllerGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._controllerGridView.Name = "_controllerGridView";
            this._controllerGridView.RowTemplate.Height = 24;
            this._controllerGridView.Height = 125;
            // CellValidating checks a typed value before it is committed. CellValueChanged then
            // writes the committed value into CommsConfigWriter.CurCommsconfig.
            this._controllerGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this._controllerGridView_CellValueChanged);
            this._controllerGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this._controllerGridView_CellValidating);

            //
            //this.tableLayoutPanel1
            //
            var tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel1.Controls.Add(this._settingTitleLabel, 0, 0);
            tableLayoutPanel1.Controls.Add(this.line2, 1, 0);
            tableLayoutPanel1.Width = 900;
            var newPoint = new System.Drawing.Point(3, 20);
            tableLayoutPanel1.Location = newPoint;
            //
            // _settingTitleLabel
            //
            this._settingTitleLabel.Name = "_settingTitleLabel";
            // The settings heading text depends on the platform series reported by SystemInfo: one
            // resource string for the SLC series, another for every other series.
            if(CommonLibrary.Runtime.SystemInfo.PlatformList.currentPlatform.Series == JALROTIX.CommonLibrary.Runtime.SystemInfo.PlatformSeriesEnum.SLC)
            {
                this._settingTitleLabel.Text = PVcSettingsPkgStrRes._settingTitleLabel;
            }
            else
            {
                this._settingTitleLabel.Text = PVcSettingsPkgStrRes._settingPV800TitleLabel;
            }
           
            this._settingTitleLabel.AutoSize = true;
            this._settingTitleLabel.Font = this.font;
            this._settingTitleLabel.Location = newPoint;

            //
            // line2
            //
            this.line2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.line2.Height = 2;
            this.line2.Width = 900;
            this.line2.Margin = new System.Windows.Forms.Padding(0, 8, 0, 10);
            this.line2.BackColor = System.Drawing.Color.Black;

            //
            // _SettingTitlePanel
            // 
            this._SettingTitlePanel.Controls.Add(this._writeOptiButton);
            this._SettingTitlePanel.Controls.Add(tableLayoutPanel1);
            this._SettingTitlePanel.Name = "_SettingTitlePanel";
            this._SettingTitlePanel.Width = 900;
            this._SettingTitlePanel.Height = 75;

            // newPoint is reused to put the write-optimization button at y 43, below the heading
            // table placed at y 20.
            newPoint = new System.Drawing.Point(3, 43);
            //
            // _writeOptiButton
            //
            this._writeOptiButton.Name = "_writeOptiButton";
            this._writeOptiButton.Text = PVcSettingsPkgStrRes._writeOptiButton;
            this._writeOptiButton.AutoSize = true;
            this._writeOptiButton.UseVisualStyleBackColor = true;
            this._writeOptiButton.Location = newPoint;
            this._writeOptiButton.Click += new System.EventHandler(this._writeOptiButton_Click);
	    
            //
            // _promptMessageLabel
            //
            this._promptMessageLabel.Name = "_promptMessageLabel";
            this._promptMessageLabel.Text = PVcSettingsPkgStrRes._promptMessageLabel;
            this._promptMessageLabel.AutoSize = true;
            this._promptMessageLabel.Height = 43;
            this._promptMessageLabel.Width = 593;
            this._promptMessageLabel.Visible = true;
            //
            // _pvcSettingGridView
            //
            this._pvcSettingGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._pvcSettingGridView.Name = "_pvcSettingGridView";
            this._pvcSettingGridView.RowTemplate.Height = 24;
            this._pvcSettingGridView.Height = 98;
            // Same pair of handlers as on the controller grid, but these write into the channel
            // part of the JSON rather than into a device entry.
            this._pvcSettingGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this._pvcSettingGridView_CellValueChanged);
            this._pvcSettingGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this._pvcSettingGridView_CellValidating);

            // The saved offline path is keyed by GetAppLocation. When that returns an empty string
            // (no service, no application, or no path), the lookup uses the empty key.
            string DefaultPath = ApplicationSettingUtil.GetOfflinePath(GetAppLocation());
            this._showPathTextBox.Text = DefaultPath;
            selectedtagfilePath = DefaultPath;
        }

        /// <summary>
        /// Saves whatever the user typed, with no check that the file exists.
        /// </summary>
        private void _showPathTextBox_LostFocus(object sender, EventArgs e)
        {
            selectedtagfilePath = this._showPathTextBox.Text;
            ApplicationSettingUtil.SaveOfflinePath(GetAppLocation(), selectedtagfilePath);
        }

        #region InitializeEditor()

        /// <summary>
        /// InitializeEditor
        /// </summary>
        public void InitializeEditor()
        {
            _servermainParser = new ServermainParser();
            _servermainParser.Process();
            _driverInfoExtractor = new DriverInfoExtractor();
            _driverInfoExtractor.Process();

            #region Driver ComboBox

            // Both combo flags are raised before ItemsSource and SelectedValue are set. Any
            // SelectionChanged raised by this initial binding then skips SerialProtocolChanged and
            // EthernetProtocolChanged, which would otherwise replace the loaded configuration with
            // a fresh one.
            _isSerialComboxDummyClick = true;
            _isEthernetComboxDummyClick = true;
            foreach (DriverPropDesc driver in _driverInfoExtractor.AllDrivers)
            {
                // Gives a serial connection to the one driver whose key is tested here when its
                // Connection is empty, so the grouped view lists it under the serial group. The
                // change is made on the DriverPropDesc objects held in AllDrivers.
                if (driver.Key == "allenbradley_dh485" && driver.Connection == "")
                {
                    driver.Connection = "Serial";
                    driver.Description = "Serial | " + driver.Text;
                }
            }

            // Items are grouped by their Connection property. SelectedValuePath makes
            // SelectedValue the driver Key string, which is what UpdateUIAccordingCommsConfig
            // assigns and what GetDriverKeyBySlectedValue reads back.
            ListCollectionView collection = new ListCollectionView(_driverInfoExtractor.AllDrivers);
            collection.GroupDescriptions.Add(new PropertyGroupDescription("Connection"));

            m_driverComboBox.ItemsSource = collection;
            m_driverComboBox.SelectedValuePath = "Key";

            #endregion

            GetSettingConfigFromRuntime();
            // Set only after the initial load, so the confirmation dialog for the Ethernet driver
            // in SelectionChanged is skipped during initialization.
            m_driverComboBoxInited = true;
            ResetClickFlag();
        }
        #endregion

        #endregion

        #region Handle Event

        /// <summary>
        /// Attaches the handlers shared by both grids. Formatting handlers apply the enable/disable
        /// rules. Dirty-state handlers commit combo edits at once so those rules react without
        /// waiting for the user to leave the cell.
        /// </summary>
        private void HandleDataGridViewEvents()
        {
            this._pvcSettingGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this._pvcSettingGridView_CellFormatting);
            this._controllerGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this._controllerGridView_CellFormatting);
            this._controllerGridView.DataError += new DataGridViewDataErrorEventHandler(this._controllerGridView_DataError);
            this._pvcSettingGridView.DataError += new DataGridViewDataErrorEventHandler(this._pvcSettingGridView_DataError);
            this._pvcSettingGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this._pvcSettingGridView_CurrentCellDirtyStateChanged);
            this._controllerGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this._controllerGridView_CurrentCellDirtyStateChanged);

        }

        private void _controllerGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            this.onDataError(e);
        }

        private void _pvcSettingGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            this.onDataError(e);
        }

        /// <summary>
        /// Because a DataError handler is attached, the grid does not show its default error
        /// dialog. The error is only written to Trace with its row, column, message and source, and
        /// the event arguments are left unchanged.
        /// </summary>
        private void onDataError(DataGridViewDataErrorEventArgs e)
        {
            int iColumn = e.ColumnIndex;
            int iRow = e.RowIndex;

            string msg = string.Format("Data error at row: {0}, column: {1}, {2}.", iRow, iColumn, e.Exception.Message);
            Trace.WriteLine(msg);
            Trace.WriteLine(e.Exception.Source);
        }

        /// <summary>
        /// Applies two independent rule sets to the channel grid. Choice rules run for DF1 and
        /// AB_MICRO800_SERIAL. Flow-control rules run when the connection is serial and
        /// encapsulation is unchecked. When both apply to a flagged row, the first block clears
        /// _settingDirtyUpdate, so the second block formats only cell col of that same row.
        /// </summary>
        private void _pvcSettingGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Example: the user picks a new FlowControl value in row 0. The dirty handler stores
            // row 0. The next formatting event, whichever cell triggered it, then walks every cell
            // of row 0 instead of only e.RowIndex.
            int row = _settingDirtyUpdate ? _settingDirtyRow : e.RowIndex;
            int col = e.ColumnIndex;

            if (_curProtocol == EnumCommProtocol.DF1 || _curProtocol == EnumCommProtocol.AB_MICRO800_SERIAL)
            {
                // Header cells report -1 for row or column, and no rules apply to them.
                if (row < 0 || col < 0)
                {
                    return;
                }

                DataGridViewRow rowData = _pvcSettingGridView.Rows[row];

                if (_settingDirtyUpdate)
                {
                    _settingDirtyUpdate = false;

                    foreach (DataGridViewCell curCell in rowData.Cells)
                    {
                        ApplyChoiceRulesToSettingCell(e, row, curCell);
                    }
                }
                else
                {
                    DataGridViewCell curCell = rowData.Cells[col];
                    this.ApplyChoiceRulesToSettingCell(e, row, curCell);
                }
            }

            // Serial rules apply only while the serial node is in use. With encapsulation checked,
            // ManualRTS is not formatted here.
            bool isSerialChoice = _curChoice.Contains(EnumChannelChoice.Serial.ToString()) && !_EncapsuCheckBox.Checked;
            if (isSerialChoice)
            {
                if (row < 0 || col < 0)
                {
                    return;
                }

                DataGridViewRow rowData = _pvcSettingGridView.Rows[row];

                if (_settingDirtyUpdate)
                {
                    _settingDirtyUpdate = false;

                    foreach (DataGridViewCell curCell in rowData.Cells)
                    {
                        this.ApplyServerMainRulesToSerial(curCell, e);
                    }
                }
                else
                {
                    DataGridViewCell curCell = rowData.Cells[col];
                    this.ApplyServerMainRulesToSerial(curCell, e);
                }
            }

        }

        /// <summary>
        /// For the controller grid, each cell gets the per-protocol model rules from
        /// ApplyRulesToControllerCell and then the Database choice rules. When the dirty flag is
        /// set, every cell in the stored row gets both.
        /// </summary>
        private void _controllerGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int row = _controllerDirtyUpdate ? _controllerDirtyRow : e.RowIndex;
            int col = e.ColumnIndex;

            // Bail out if the row or column is not set
            if (row < 0 || col < 0)
            {
                return;
            }

            DataGridViewRow rowData = _controllerGridView.Rows[row];

            if (_controllerDirtyUpdate)
            {              
                _controllerDirtyUpdate = false;

                foreach (DataGridViewCell curCell in rowData.Cells)
                {
                    this.ApplyRulesToControllerCell(curCell, e);

                    // Format rows for choice.
	                ApplyChoiceRulesToControllerCell(e,row, curCell);
                }
            }
            else
            {
                DataGridViewCell curCell = rowData.Cells[col];
                this.ApplyRulesToControllerCell(curCell, e);
                
                // Format rows for choice.
                ApplyChoiceRulesToControllerCell(e,row, curCell);
            }
        }

        /// <summary>
        /// Only the Protocol and FlowControl columns commit on every dirty change. CellValueChanged
        /// then fires straight away, and the stored row lets the next formatting pass refresh the
        /// cells that depend on these two columns.
        /// </summary>
        private void _pvcSettingGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.DataGridViewCell currentCell = _pvcSettingGridView.CurrentCell;
            int row = currentCell.RowIndex;
            int col = currentCell.ColumnIndex;
            if (_pvcSettingGridView.Columns[col].Name == "Protocol" || _pvcSettingGridView.Columns[col].Name == "FlowControl")
            {                
                if (_pvcSettingGridView.IsCurrentCellDirty)
                {
                    _pvcSettingGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);

                    _settingDirtyUpdate = true;
                    _settingDirtyRow = row;
                }
            }
        }

        /// <summary>
        /// Commits ModelInfo and Database edits at once and marks the row for reformatting. For
        /// ModelInfo it also shows the file-path panel when the new value is the one tested here.
        /// When another value is chosen, the panel is hidden only if no row still holds that value.
        /// Example: rows 0 and 1 both hold it; changing row 0 keeps the panel because row 1 still
        /// matches.
        /// </summary>
        private void _controllerGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            var currentCell = this._controllerGridView.CurrentCell;
            int row = currentCell.RowIndex;
            int col = currentCell.ColumnIndex;
            string colName = this._controllerGridView.Columns[col].Name;
            bool isModelInfo = colName == "ModelInfo";

            if (isModelInfo || this._controllerGridView.Columns[col].Name == "Database")
            {
                if (this._controllerGridView.IsCurrentCellDirty)
                {
                    this._controllerGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);

                    this._controllerDirtyUpdate = true;
                    this._controllerDirtyRow = row;

                    if (isModelInfo)
                    {
                        DataGridViewRow rowData = this._controllerGridView.Rows[currentCell.RowIndex];
                        string value = (string)rowData.Cells["ModelInfo"].Value;
                        if (value == "CompactLogix 5300")
                        {
                            this._L1Panel.Visible = true;
                            this._selectedFilePath.Visible = true;
                            this._showPathTextBox.Visible = true;
                        }
                        else if (this._L1Panel.Visible)
                        {
                            bool allDisable = true;
                            foreach (DataGridViewRow controllerRow in this._controllerGridView.Rows)
                            {
                                if ((string)controllerRow.Cells["ModelInfo"].Value == "CompactLogix 5300")
                                {
                                    allDisable = false;
                                    break;
                                }
                            }
                            if (allDisable)
                            {
                                this._L1Panel.Visible = false;
                                this._selectedFilePath.Visible = false;
                                this._showPathTextBox.Visible = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The Protocol cell's Tag holds a descriptor whose SubProperties are each tagged with the
        /// choice value they belong to. Each of the three dependent columns is enabled only when a
        /// sub-property has the same Name and a Tag equal to the current Protocol value. The
        /// dependent cell's Tag PropPath is then repointed to that sub-property's path, so later
        /// writes go to the branch for the selected choice.
        /// </summary>
        private void ApplyChoiceRulesToSettingCell(DataGridViewCellFormattingEventArgs e, int row, DataGridViewCell curCell)
        {
            if (IsNameExist(curCell.OwningColumn.DataGridView, "Protocol"))
            {
                DataGridViewCell cell1 = curCell.OwningColumn.DataGridView.Rows[row].Cells["Protocol"];
                string colName = curCell.OwningColumn.Name;

                if (cell1.Tag != null)
                {
                    // Get subitems of selected cell and decide if necessary to make it read only
                    CustPropDesc custPropDefOfSelectedCell = cell1.Tag as CustPropDesc;

                    if (colName == "OnlyAcceptResponsesForStationNum" ||
                        colName == "SlavePollDelay" ||
                        colName == "OnlyAcceptResponsesForStationId")
                    {
                        // Example: the Protocol value is "X", and SubProperties include
                        // SlavePollDelay with Tag "X". The SlavePollDelay cell is then enabled and
                        // takes that sub-property's PropPath. A column with no sub-property tagged
                        // "X" is greyed and made read-only.
                        string cell1Value = (string) cell1.Value;

                        // No items whose name matched, read only
                        bool isReadOnlyCell = true;

                        CustPropDesc custSubPropDef = custPropDefOfSelectedCell;
                        foreach (CustPropDesc curSubPropDef in custPropDefOfSelectedCell.SubProperties)
                        {
                            if (colName == curSubPropDef.Name 
                                && cell1Value == curSubPropDef.Tag.ToString())
                            {
                                isReadOnlyCell = false;
                                custSubPropDef = curSubPropDef;
                                
                                // Modify runtime JSON when dirty cell be clicked once.
                                if (curCell.Tag != null)
                                {
                                    var curCustPropDef = curCell.Tag as CustPropDesc;
                                    curCustPropDef.PropPath = curSubPropDef.PropPath;
                                }
                            }
                        }

                        // Init the value to default, if controller was switched.
                        if (curCell.Value == null)
                        {
                            curCell.Value = GetObjectValueOfString(custSubPropDef);
                        }

                        if (isReadOnlyCell)
                        {
                            DrawDisabledChoiceCellForSetting(curCell);                            
                            // FormattingApplied tells the grid this handler has handled the cell's
                            // display value for this pass.
                            e.FormattingApplied = true;
                        }
                        else
                        {
                            DrawEnabledChoiceCellForSetting(curCell);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as ApplyChoiceRulesToSettingCell, but keyed by the controller grid's
        /// Database column and applied to its six dependent columns. Only the colour and read-only
        /// state change here. Any JSON update comes from CellValueChanged when a value is set.
        /// </summary>
        private void ApplyChoiceRulesToControllerCell(DataGridViewCellFormattingEventArgs e, int row, DataGridViewCell curCell)
        {
            if (IsNameExist(curCell.OwningColumn.DataGridView, "Database"))
            {
                DataGridViewCell cell1 = curCell.OwningColumn.DataGridView.Rows[row].Cells["Database"];
                string colName = curCell.OwningColumn.Name;

                if (cell1.Tag != null)
                {
                    // Get subitems of selected cell and decide if necessary to make it read only
                    CustPropDesc custPropDefOfSelectedCell = cell1.Tag as CustPropDesc;

                    if (colName == "TagHierarchy" ||
                        colName == "ImposeArrayElementCountLimit" ||
                        colName == "ArrayElementCountLimit" ||
                        colName == "FileName" ||
                        colName == "DisplayDescriptions" ||
                        colName == "LimitNameLength")
                    {
                        string cell1Value = (string)cell1.Value;

                        // No items whose name matched, read only
                        bool isReadOnlyCell = true;

                        CustPropDesc custSubPropDef = custPropDefOfSelectedCell;
                        foreach (CustPropDesc curSubPropDef in custPropDefOfSelectedCell.SubProperties)
                        {
                            if (colName == curSubPropDef.Name
                                && cell1Value == curSubPropDef.Tag.ToString())
                            {
                                isReadOnlyCell = false;
                                custSubPropDef = curSubPropDef;

                                // Modify runtime JSON when dirty cell be clicked once.
                                if (curCell.Tag != null)
                                {
                                    var curCustPropDef = curCell.Tag as CustPropDesc;
                                    curCustPropDef.PropPath = curSubPropDef.PropPath;
                                }
                            }
                        }

                        // Init the value to default, if controller was switched.
                        if (curCell.Value == null)
                        {
                            curCell.Value = GetObjectValueOfString(custSubPropDef);
                        }

                        if (isReadOnlyCell)
                        {
                            DrawDisabledChoiceCellForSetting(curCell);                            
                            e.FormattingApplied = true;
                        }
                        else
                        {
                            DrawEnabledChoiceCellForSetting(curCell);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only four protocols have per-model controller rules. For every other value of
        /// _curProtocol, cells keep whatever state they already have.
        /// </summary>
        private void ApplyRulesToControllerCell(DataGridViewCell curCell, DataGridViewCellFormattingEventArgs e)
        {
            if (_curProtocol == EnumCommProtocol.DF1)
            {
                this.ApplyDF1RulesToControllerCell(curCell, e);
            }
            else if (_curProtocol == EnumCommProtocol.AB_DH485)
            {
                this.ApplyDH485RulesToControllerCell(curCell, e);
            }
            else if (_curProtocol == EnumCommProtocol.AB_ETHERNET)
            {
                this.ApplyAllenBradleySLCPLCRulesToControllerCell(curCell, e);
            }
            else if (_curProtocol == EnumCommProtocol.CONTROLLOGIX_ETHERNET)
            {
                this.ApplyAllenBradleyENIRulesToControllerCell(curCell, e);
            }
        }

        /// <summary>
        /// Each dependent column is enabled or disabled by an exact, case-sensitive comparison of
        /// the row's ModelInfo text with fixed literals. Some columns are enabled for one model
        /// only, others for all but one. Disabling goes through DrawDisabledCellForController,
        /// which may also delete the property from that device's JSON.
        /// </summary>
        private void ApplyDF1RulesToControllerCell(DataGridViewCell curCell, DataGridViewCellFormattingEventArgs e)
        {
            string colName = this._controllerGridView.Columns[curCell.ColumnIndex].Name;
            var rowData = this._controllerGridView.Rows[curCell.RowIndex];

            if (colName == "SwapPLC5FloatWords")
            {
                string value = (string)rowData.Cells["ModelInfo"].Value;
                if (value != "PLC-5")
                {
                    DrawDisabledCellForController(curCell, colName);
                    e.FormattingApplied = true;
                }
                else
                {
                    DrawEnabledCellForControllerGridView(curCell, colName);
                }
            }
            else if (colName == "SupportSLCNFileFloats")
            {
                string value = (string)rowData.Cells["ModelInfo"].Value;
                if (value == "PLC-5")
                {
                    DrawDisabledCellForController(curCell, colName);
                    e.FormattingApplied = true;
                }
                else
                {
                    DrawEnabledCellForControllerGridView(curCell, colName);
                }
            }
            else if (colName == "SLCModule")
            {
                string value = (string)rowData.Cells["ModelInfo"].Value;
                if (value == "PLC-5" || value == "Micrologix" || value == "SLC 500 Fixed I/O")
                {
                    // For SLCModule the token name passed is SLCModuleList, not the column name.
                    // The no-save token lookup and the POPUP_GRID branch in
                    // DrawEnabledCellForControllerGridView both rely on that name.
                    DrawDisabledCellForController(curCell, "SLCModuleList");
                    e.FormattingApplied = true;
                }
                else
                {
                    DrawEnabledCellForControllerGridView(curCell, "SLCModuleList");
                }
            }
            else if (colName == "SupportsFunctionFiles")
            {
                string value = (string)rowData.Cells["ModelInfo"].Value;
                if (value != "Micrologix")
                {
                    DrawDisabledCellForController(curCell, colName);
                    e.FormattingApplied = true;
                }
                else
                {
                    DrawEnabledCellForControllerGridView(curCell, colName);
                }
            }
        }

        /// <summary>
        /// The DH485 rules cover only SLCModule and BlockWriteFunctionFiles. The ModelInfo literals
        /// are compared exactly as written here.
        /// </summary>
        private void ApplyDH485RulesToControllerCell(DataGridViewCell curCell, DataGridViewCellFormattingEventArgs e)
        {
            string colName = this._controllerGridView.Columns[curCell.ColumnIndex].Name;
            var rowData = this._controllerGridView.Rows[curCell.RowIndex];

            if (colName == "SLCModule")
            {
                string value = (string)rowData.Cells["ModelInfo"].Value;
                if (value == "MicroLogix" || value == "SLC 500 Fixed I/O")
                {
                    DrawDisabledCellForController(curCell, "SLCModuleList");
                    e.FormattingApplied = true;
                }
                else
                {
                    DrawEnabledCellForControllerGridView(curCell, "SLCModuleList");
                }
            }
            else if (colName == "BlockWriteFunctionFiles")
            {
                string value = (string)rowData.Cells["ModelInfo"].Value;
                if (value != "MicroLogix")
                {
                    DrawDisabledCellForController(curCell, colName);
                    e.FormattingApplied = true;
                }
                else
                {
                    DrawEnabledCellForControllerGridView(curCell, colName);
                }
            }
        }

        /// <summary>
        /// Only the SLCModule column depends on the model for AB_ETHERNET. It is disabled for the
        /// single model-family value tested and enabled for all others.
        /// </summary>
        private void ApplyAllenBradleySLCPLCRulesToControllerCell(DataGridViewCell curCell, DataGridViewCellFormattingEventArgs e)
        {
            string colName = this._controllerGridView.Columns[curCell.ColumnIndex].Name;
            var rowData = this._controllerGridView.Rows[curCell.RowIndex];
            if (_curProtocol == EnumCommProtocol.AB_ETHERNET && colName == "SLCModule")
            {
                string value = (string)rowData.Cells["ModelInfo"].Value;
                if (value == "PLC-5 Family")
                {
                    DrawDisabledCellForController(curCell, "SLCModuleList");
                    e.FormattingApplied = true;
                }
                else
                {
                    DrawEnabledCellForControllerGridView(curCell, "SLCModuleList");
                }
            }
        }

        /// <summary>
        /// Two columns depend on the model under CONTROLLOGIX_ETHERNET. SLCModule is enabled for
        /// one value only, and BlockWriteFunctionFiles for either of two values.
        /// </summary>
        private void ApplyAllenBradleyENIRulesToControllerCell(DataGridViewCell curCell, DataGridViewCellFormattingEventArgs e)
        {
            string colName = this._controllerGridView.Columns[curCell.ColumnIndex].Name;
            var rowData = this._controllerGridView.Rows[curCell.RowIndex];
            if (_curProtocol == EnumCommProtocol.CONTROLLOGIX_ETHERNET)
            {
                if (colName == "SLCModule")
                {
                    string value = (string)rowData.Cells["ModelInfo"].Value;
                    if (value != "ENI: SLC 500 Modular I/O")
                    {
                        DrawDisabledCellForController(curCell, "SLCModuleList");
                        e.FormattingApplied = true;
                    }
                    else
                    {
                        DrawEnabledCellForControllerGridView(curCell, "SLCModuleList");
                    }
                }
                else if (colName == "BlockWriteFunctionFiles")
                {
                    string value = (string)rowData.Cells["ModelInfo"].Value;
                    if (value != "ENI: MicroLogix" && value != "MicroLogix 1100")
                    {
                        DrawDisabledCellForController(curCell, colName);
                        e.FormattingApplied = true;
                    }
                    else
                    {
                        DrawEnabledCellForControllerGridView(curCell, colName);
                    }
                }
            }
        }

        /// <summary>
        /// Makes the cell read-only and grey. If the schema lists the column among tokens that are
        /// not saved while disabled, and the cell has a descriptor Tag, the property is also
        /// removed from that device's JSON. Every call with a listed token parses and reserializes
        /// CurCommsconfig, even when nothing is removed, and this runs on every formatting pass of
        /// such a cell.
        /// </summary>
        private void DrawDisabledCellForController(DataGridViewCell cell, string colName)
        {
            cell.ReadOnly = true;
            cell.Style.BackColor = Color.LightGray;

            if (this.IsInTokensNoSaveIfDisabled(colName) && cell.Tag != null)
            {
                var cstPropDef = cell.Tag as CustPropDesc;
                string jsonCommsconfig = CommsConfigWriter.CurCommsconfig;
                JObject jsonReCommsconfig = JObject.Parse(jsonCommsconfig);

                // Example: a PropPath of "A;Device;B;C" gives a jsonPath of "B;C". The last
                // ";Device;" is used, so anything before it is ignored and the lookup starts
                // inside the device object.
                string path = cstPropDef.PropPath;
                string key = ";Device;";
                if (path.Contains(key))
                {
                    int row = cell.RowIndex;
                    JArray jsonDevices = CommsConfigReader.GetJArrayOfDevices(jsonReCommsconfig);
                    if (jsonDevices != null)
                    {
                        // Uses the cell's row index as the device index. SetupDevPropGrid adds
                        // grid rows in the order of the Devices array.
                        JToken jsonDevice = jsonDevices[row]["Device"];
                        if (jsonDevice != null)
                        {
                            int idx = path.LastIndexOf(key);
                            string jsonPath = path.Substring(idx + key.Length);

                            JToken jDelToken = CommsConfigReader.GetJTokenByPathNoJArray(jsonDevice, jsonPath);

                            if (jDelToken != null)
                            {
                                // The found token is a property value, so its Parent is the
                                // JProperty. Removing that parent takes both the name and the
                                // value out of the device object.
                                jDelToken.Parent.Remove();
                            }
                        }
                    }
                }

                CommsConfigWriter.CurCommsconfig = jsonReCommsconfig.ToString(Newtonsoft.Json.Formatting.None);
            }

        }

        /// <summary>
        /// Choice cells only change appearance and editability. The JSON is left untouched.
        /// </summary>
        private void DrawDisabledChoiceCellForSetting(DataGridViewCell cell)
        {
            cell.ReadOnly = true;
            cell.Style.BackColor = Color.LightGray;
        }

        private void DrawEnabledChoiceCellForSetting(DataGridViewCell cell)
        {
            cell.ReadOnly = false;
            // Color.Empty clears the cell's own back colour, so the inherited grid style shows
            // again.
            cell.Style.BackColor = Color.Empty;
        }

        /// <summary>
        /// Enables the cell, except that modal button columns stay read-only because they are
        /// edited through their dialog. When the column is a listed no-save token, this also
        /// restores the property that DrawDisabledCellForController removed. It adds a default to
        /// that device's JSON if the property is missing while its parent object exists.
        /// </summary>
        private void DrawEnabledCellForControllerGridView(DataGridViewCell cell, string colName)
        {
            cell.ReadOnly = false;

            int idx = cell.ColumnIndex;

            if (idx >= 0 && idx < this._controllerGridView.Columns.Count
                && this._controllerGridView.Columns[cell.ColumnIndex] is DataGridViewModalButtonColumn)
            {
                cell.ReadOnly = true;
            }

            cell.Style.BackColor = Color.Empty;

            if (this.IsInTokensNoSaveIfDisabled(colName) && cell.Tag != null)
            {
                var cstPropDef = cell.Tag as CustPropDesc;
                string jsonCommsconfig = CommsConfigWriter.CurCommsconfig;
                JObject jsonReCommsconfig = JObject.Parse(jsonCommsconfig);

                string path = cstPropDef.PropPath;
                string key = ";Device;";
                if (path.Contains(key))
                {
                    int row = cell.RowIndex;
                    JArray jsonDevices = CommsConfigReader.GetJArrayOfDevices(jsonReCommsconfig);
                    if (jsonDevices != null)
                    {
                        JToken jsonDevice = jsonDevices[row]["Device"];
                        if (jsonDevice != null)
                        {
                            // Unlike the disabled path, this one splits the PropPath and starts
                            // after the first segment exactly equal to Device. If Device is the
                            // last segment, the loop adds nothing and tokenPath stays empty, so
                            // nothing is added.
                            string[] jsonPath = path.Split(';');

                            int idxPos = -1;

                            for(var pos = 0; pos < jsonPath.Length; pos++)
                            {
                                if(jsonPath[pos] == "Device")
                                {
                                    idxPos = pos + 1;
                                    break;
                                }
                            }

                            if (idxPos >= 0)
                            {
                                string tokenPath = string.Empty;
                                string parentPath = string.Empty;

                                // tokenPath is the full device-relative path and parentPath is the same
                                // path without its last segment. For segments A;B;C after Device,
                                // tokenPath is "A;B;C" and parentPath is "A;B". When only one segment
                                // follows Device, parentPath stays empty and the device object itself
                                // is used as the parent.
                                int maxlen2 = jsonPath.Length - 2;

                                // Example: "P;Device;A;B" splits into four segments, so idxPos is
                                // 2 and maxlen2 is 2. At i=2, tokenPath becomes "A;" and
                                // parentPath becomes "A". At i=3, tokenPath becomes "A;B". So
                                // "A;B" is checked under the device, and "A" is the parent that
                                // receives it.
                                for (int i = idxPos; i < jsonPath.Length; i++)
                                {
                                    if (i == jsonPath.Length - 1)
                                    {
                                        tokenPath = tokenPath + jsonPath[i];
                                    }
                                    else
                                    {
                                        tokenPath = tokenPath + jsonPath[i] + ";";
                                    }

                                    if (i <= maxlen2)
                                    {
                                        if (i == jsonPath.Length - 2)
                                        {
                                            parentPath = parentPath + jsonPath[i];
                                        }
                                        else
                                        {
                                            parentPath = parentPath + jsonPath[i] + ";";
                                        }
                                    }
                                }

                                if (!string.IsNullOrEmpty(tokenPath))
                                {
                                    JToken jDelToken = CommsConfigReader.GetJTokenByPathNoJArray(jsonDevice, tokenPath);
                                    JToken jToken = !string.IsNullOrEmpty(parentPath) ? CommsConfigReader.GetJTokenByPathNoJArray(jsonDevice, parentPath) : jsonDevice;

                                    // A property is added only when it is absent and its parent
                                    // was found, so repeated formatting passes never add it twice.
                                    // The parent is cast to JObject, so it is expected to be an
                                    // object node.
                                    if (jDelToken == null && jToken != null)
                                    {
                                        JObject jObject = (JObject)jToken;

                                        JProperty jProp = null;
                                        // The new property is shaped by display style. A popup
                                        // grid gets an empty SLCModuleList, a popup panel gets an
                                        // object built by CommsConfigWriter from the descriptor,
                                        // and anything else gets its name with its DefaultValue.
                                        if (cstPropDef.DispStyle == EnumDisplayStyle.POPUP_GRID)
                                        {
                                            jProp = new JProperty("SLCModuleList", "");
                                        }
                                        else if (cstPropDef.DispStyle == EnumDisplayStyle.POPUP_PANEL)
                                        {
                                            jProp = CommsConfigWriter.GetJObjectByCustPropDesc(cstPropDef);
                                        }
                                        else
                                        {
                                            jProp = new JProperty(cstPropDef.Name, cstPropDef.DefaultValue);
                                        }

                                        if (jProp != null)
                                        {
                                            jObject.Add(jProp);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The configuration is written back whether or not a property was added, as long
                // as the column is a listed token with a Tag.
                CommsConfigWriter.CurCommsconfig = jsonReCommsconfig.ToString(Newtonsoft.Json.Formatting.None);
            }
        }

        /// <summary>
        /// ManualRTS is enabled only while the same row's FlowControl is exactly "RTS Manual". It
        /// reuses the controller drawing helpers, so their JSON token handling also runs when
        /// ManualRTS is a listed token and the cell has a Tag.
        /// </summary>
        private void ApplyServerMainRulesToSerial(DataGridViewCell curCell, DataGridViewCellFormattingEventArgs e)
        {
            string colName = this._pvcSettingGridView.Columns[curCell.ColumnIndex].Name;
            var rowData = this._pvcSettingGridView.Rows[curCell.RowIndex];

            if (colName == "ManualRTS")
            {
                string value = (string)rowData.Cells["FlowControl"].Value;
                if (value != "RTS Manual")
                {
                    DrawDisabledCellForController(curCell, colName);
                    e.FormattingApplied = true;
                }
                else
                {
                    DrawEnabledCellForControllerGridView(curCell, colName);
                }
            }
        }

        private void OnApplicationClosed(object sender, EventArgs args)
        {
            this.CleanupDirtyGridData();
        }

        private void OnApplicationSaved(object sender, EventArgs args)
        {
            this.CleanupDirtyGridData();
        }

        /// <summary>
        /// Called on project save and close. If a cell still holds an uncommitted edit, CancelEdit
        /// throws the typed text away and EndEdit leaves edit mode. The pending value therefore
        /// never reaches CellValueChanged or the JSON.
        /// </summary>
        private void CleanupDirtyGridData()
        {
            if (this._pvcSettingGridView.IsCurrentCellDirty)
            {
                this._pvcSettingGridView.CancelEdit();
                this._pvcSettingGridView.EndEdit();
            }

            if (this._controllerGridView.IsCurrentCellDirty)
            {
                this._controllerGridView.CancelEdit();
                this._controllerGridView.EndEdit();
            }
        }

        /// <summary>
        /// Uses a suffix match. A token such as "Device;SLCModuleList" matches the name
        /// SLCModuleList. Any token whose text merely ends with the name also matches, for example
        /// "XName" for Name. It reads _schemaParser, so it must run after ProtocolChanged.
        /// </summary>
        private bool IsInTokensNoSaveIfDisabled(string propName)
        {
            bool isFound = false;
            foreach(string token in _schemaParser.TokensNoSaveIfDisabled)
            {
                if(token.EndsWith(propName))
                {
                    isFound = true;
                    break;
                }
            }

            return isFound;
        }

        #endregion
        #region Private Methods

        // Reset the click flag then program can come to dummy click again
        private void ResetClickFlag()
        {
            _isSerialComboxDummyClick = false;
            _isEthernetComboxDummyClick = false;
            _isEECheckboxDummyClick = false;
        }

        // Get setting config from runtime
        private void GetSettingConfigFromRuntime()
        {
            if (CommsConfigReader.GetCommsConfigFromRuntime())
            {
                UpdateUIAccordingCommsConfigReader();
            }
        }

        /// <summary>
        /// To update UI by private field CommsConfigReader.CurCommsConfig.
        /// </summary>
        private void UpdateUIAccordingCommsConfigReader()
        {
            this.UpdateUIAccordingCommsConfig(CommsConfigReader.CurCommsConfig);
            CommsConfigWriter.IsConfigDirtyChanged = false;
        }

        /// <summary>
        /// To update JSON editor by parameter commsConfig.
        /// </summary>
        /// <param name="commsConfig">commsConfig to update UI</param>
        private void UpdateUIAccordingCommsConfig(string commsConfig)
        {
            if (!string.IsNullOrEmpty(commsConfig))
            {
                string driverKey = CommsConfigReader.GetValueByPropertyName("KepwareDriverKey", commsConfig);
                CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref driverKey);
                // For a key that is not recognized, both ref arguments are replaced. The key
                // becomes df1, and commsConfig becomes a freshly initialized configuration for it.
                SetCurProtocolByDriverKey(ref driverKey, ref commsConfig);

                SetCurChoiceByDriverKey(driverKey);
                // If any device's serialized JSON contains the model text tested here, anywhere in
                // its text, the protocol and local key switch to the COMPACTLOGIX_ETHERNET
                // variant. The combo box then selects that driver, while the driver key stored in
                // the JSON stays as it was.
                if(_curProtocol == EnumCommProtocol.CONTROLLOGIX_ETHERNET)
                {
                    JArray jsonDevices = CommsConfigReader.GetJArrayOfDevices(JObject.Parse(commsConfig));
                    foreach (JObject device in jsonDevices)
                    {
                        var strdevice = device.ToString();
                        if (strdevice.Contains("CompactLogix 5300"))
                        {
                            _curProtocol = EnumCommProtocol.COMPACTLOGIX_ETHERNET;
                            driverKey = "compactlogix_ethernet";
                            break;
                        }
                    }
                }

                if(_curProtocol == EnumCommProtocol.DF1 || _curProtocol == EnumCommProtocol.AB_DH485
                    || _curProtocol == EnumCommProtocol.MODBUS || _curProtocol == EnumCommProtocol.MODBUS_ASCII  
                    || _curProtocol == EnumCommProtocol.MODBUS_UNSOLICITED || _curProtocol == EnumCommProtocol.AB_MICRO800_SERIAL)
                {
                     // The dummy flag is raised before SelectedValue changes, so the resulting
                     // SelectionChanged does not reinitialize the configuration just loaded. This
                     // group covers every serial-style protocol, AB_DH485 included.
                     _isSerialComboxDummyClick = true;
                    m_driverComboBox.SelectedValue = driverKey;
                }
                else if(_curProtocol == EnumCommProtocol.AB_ETHERNET || _curProtocol == EnumCommProtocol.CONTROLLOGIX_ETHERNET 
                    || _curProtocol == EnumCommProtocol.COMPACTLOGIX_ETHERNET
                    || _curProtocol == EnumCommProtocol.MODBUS_ETHERNET || _curProtocol == EnumCommProtocol.AB_MICRO800_ETHERNET)
                {
                    _isEthernetComboxDummyClick = true;
                    m_driverComboBox.SelectedValue = driverKey;
                }

                // For the dirty config duo to compatible issue, Sync it to CommsConfigWriter.CurCommsconfig;
                CommsConfigWriter.CurCommsconfig = commsConfig;

                if(_curChoice.Contains(EnumChannelChoice.Serial.ToString()))
                {
                    _isEECheckboxDummyClick = true;
                    // Serial and encapsulation are treated as alternatives: the box ends up
                    // checked exactly when the JSON has no Serial node. The dummy flag matters
                    // because _EncapsuCheckBox_CheckedChanged itself calls this method. Without
                    // it, setting Checked here would run that handler again.
                    _EncapsuCheckBox.Checked = CommsConfigReader.SerialIsContainedInJson() ? false : true;
                }

                // Don't care about _curProtocol might be DH485
                ProtocolChanged();

                ResetClickFlag();
            }
        }

        /// <summary>
        /// Matches the key against fragments in order, so the order decides the result. "modbus"
        /// must match exactly, because Contains("modbus") would also catch "modbus_ascii" and the
        /// others. Example: "modbus_ethernet" fails the Equals test and reaches its own Contains
        /// branch.
        /// </summary>
        private void SetCurProtocolByDriverKey(ref string driverKey, ref string commsConfig)
        {
            if (driverKey.Contains("df1"))
            {
                _curProtocol = EnumCommProtocol.DF1;
            }
            else if (driverKey.Contains("allenbradley_dh485"))
            {
                _curProtocol = EnumCommProtocol.AB_DH485;
            }
            else if (driverKey.Contains("allenbradley_ethernet"))
            {
                _curProtocol = EnumCommProtocol.AB_ETHERNET;
            }
            else if (driverKey.Contains("controllogix_ethernet"))
            {
                _curProtocol = EnumCommProtocol.CONTROLLOGIX_ETHERNET;
            }
            else if (driverKey.Contains("compactlogix_ethernet"))
            {
                _curProtocol = EnumCommProtocol.COMPACTLOGIX_ETHERNET;
            }
            else if (driverKey.Equals("modbus"))
            {
                _curProtocol = EnumCommProtocol.MODBUS;
            }
            else if (driverKey.Contains("modbus_ascii"))
            {
                _curProtocol = EnumCommProtocol.MODBUS_ASCII;
            }
            else if (driverKey.Contains("modbus_unsolicited"))
            {
                _curProtocol = EnumCommProtocol.MODBUS_UNSOLICITED;
            }
            else if (driverKey.Contains("modbus_ethernet"))
            {
                _curProtocol = EnumCommProtocol.MODBUS_ETHERNET;
            }
            else if (driverKey.Contains("allenbradley_micro800_serial"))
            {
                _curProtocol = EnumCommProtocol.AB_MICRO800_SERIAL;
            }
            else if(driverKey.Contains("allenbradley_micro800_ethernet"))
            {
                _curProtocol = EnumCommProtocol.AB_MICRO800_ETHERNET;
            }
            else
            {
                // If not supported drivers, set it default df1.
                _curProtocol = EnumCommProtocol.DF1;

                driverKey = "df1";
                CommsConfigWriter.InitializeCommsConfig(driverKey);
                commsConfig = CommsConfigWriter.CurCommsconfig;
            }
        }

        /// <summary>
        /// Scans the Ethernet list and then the Serial list, and the last match wins. If the key
        /// appears in neither, _curChoice keeps its previous value. For the key tested first it is
        /// set to empty, regardless of the Connection value assigned to that driver in
        /// InitializeEditor.
        /// </summary>
        private void SetCurChoiceByDriverKey(string driverKey)
        {
            if (driverKey == "allenbradley_dh485")
            {
                _curChoice = "";
            }
            else
            {
                foreach (DriverPropDesc driver in _driverInfoExtractor.DriversEthernet)
                {
                    if (driverKey.Equals(driver.Key))
                    {
                        _curChoice = driver.Connection;
                    }
                }

                foreach (DriverPropDesc driver in _driverInfoExtractor.DriversSerial)
                {
                    if (driverKey.Equals(driver.Key))
                    {
                        _curChoice = driver.Connection;
                    }
                }
            }
        }

        /// <summary>
        /// Applies _curProtocol to the whole editor, in a fixed order. It first builds and
        /// processes a new schema, then sets labels and visibility from it. It refreshes descriptor
        /// values from the current JSON and sets the static connect-timeout flag, because column
        /// construction depends on these. Only then does it rebuild the grids, and it raises the
        /// protocol-changed event last.
        /// </summary>
        private void ProtocolChanged()
        {
            // Update _schemaParser
            _schemaParser = new SchemaParser(_curProtocol);

            _controllerLabel.Text = _curProtocol == EnumCommProtocol.MODBUS_UNSOLICITED ? PVcSettingsPkgStrRes.ControllerLabelModbusUnsolicited : PVcSettingsPkgStrRes.ControllerLabelNormal;

            _schemaParser.Process();

            // The unsolicited mode hides the add and delete controller buttons, together with the
            // file path box that shares their panel.
            _twoButtonPanel.Visible = _curProtocol != EnumCommProtocol.MODBUS_UNSOLICITED ? true : false;

            bool isChannelPropsNoConfig = _schemaParser.IsChannelPropsNoConfig;
            // A schema with no channel configuration shows the prompt text in place of the
            // settings grid.
            _promptMessageLabel.Visible = isChannelPropsNoConfig;
            _pvcSettingGridView.Visible = !isChannelPropsNoConfig;

            this.SetVisibilityOfPanelCheckEthernetEncap();

            // Refresh _servermainParser.WriteOptimizationsProps in case of navigating from Property Structure editor does not keep the RT values.
            CommsConfigReader.FillRTValuesInCustPropDesc(ref this._servermainParser.WriteOptimizationsProps, CommsConfigWriter.CurCommsconfig);

            // The unsolicited encapsulation descriptors are refreshed only when that node can be
            // present: the box is checked and the schema supports the unsolicited kind.
            if(this._EncapsuCheckBox.Checked && this._schemaParser.IsUeencaps)
            {
                CommsConfigReader.FillRTValuesInCustPropDesc(ref this._servermainParser.UnsolicitedEthernetEncapsulationProps, CommsConfigWriter.CurCommsconfig);
            }

            SetSchemaParserEnableConnectTimeOut();

            SetupGrid();

            // Fire event to update Communication tooltip after all database issue is done.
            ISettingsServicePrivate ss = Package.GetGlobalService(typeof(SSettingsService)) as ISettingsServicePrivate;
            // Without the settings service the grids are still rebuilt, but no protocol-changed
            // event is raised.
            if (ss == null) return;

            ss.FireCommProtocolChangedEvent();
        }

        /// <summary>
        /// When the schema has no channel configuration, the settings grid is not rebuilt.
        /// ProtocolChanged has already hidden it in that case. The controller grid is rebuilt every
        /// time.
        /// </summary>
        private void SetupGrid()
        {
            if (!_schemaParser.IsChannelPropsNoConfig)
            {
                SetupChannelPropGrid();
            }

            SetupDevPropGrid();
        }

        /// <summary>
        /// Rebuilds the controller grid from scratch. Columns come first from the fixed device
        /// properties, then from the schema's custom ones, and a repeated name is skipped. One row
        /// is added per device whose JSON string is not empty, and values and descriptor Tags are
        /// filled from that string. The file-path panel ends visible exactly when a row holds the
        /// tested ModelInfo value. Add and delete call this again after changing the JSON.
        /// </summary>
        private void SetupDevPropGrid()
        {
            _controllerGridView.Rows.Clear();
            _controllerGridView.Columns.Clear();

            _controllerGridView.AllowUserToAddRows = false;
            _controllerGridView.AllowUserToDeleteRows = false;

            // Collects, in column order, the fixed device descriptors that actually got a column,
            // so values are filled only for existing columns.
            List<CustPropDesc> listChannelFixedColumns = new List<CustPropDesc>();
            List<CustPropDesc> listDevPropDefFixedProps = _servermainParser.DeviceProps;
            this.PopulateCustomProperties(this._controllerGridView, listDevPropDefFixedProps, listChannelFixedColumns);
            
            List<CustPropDesc> listDevPropDefProps = new List<CustPropDesc>();
            List<CustPropDesc> listDevPropDefCustProp = _schemaParser.CustDevProperties;
            PopulateCustomProperties(this._controllerGridView, listDevPropDefCustProp, listDevPropDefProps);

            // Devices are read one at a time by index from the reader's current configuration. An
            // index whose JSON string is empty gets no grid row.
            int devicesNum = CommsConfigReader.GetDevicesNum();
            bool isCompact5300Exist = false;
            for (int i = 0; i < devicesNum; ++i)
            {
                string strDev = CommsConfigReader.GetJsonStrOfDeviceByIndex(i);
                if (!string.IsNullOrEmpty(strDev))
                {
                    int rowIdx = this._controllerGridView.Rows.Add();

                    DataGridViewRow curRow = this._controllerGridView.Rows[rowIdx];

                    foreach (CustPropDesc custProp in listChannelFixedColumns)
                    {
                        this.FillValueForDevProperties(strDev, curRow, custProp);
                    }

                    foreach (CustPropDesc custProp in listDevPropDefProps)
                    {
                        if (custProp.DispStyle == EnumDisplayStyle.PROTOCOL_CHOICE)
                        {
                            string colName = custProp.Name;

                            // The chosen branch name of a choice property is stored at
                            // PropPath;xs-choice;value inside the device JSON.
                            string jsonPath = custProp.PropPath + ";xs-choice;value";

                            // Get choice value
                            string choiceValue = CommsConfigReader.GetDevPropValueByPath(jsonPath, strDev);

                            // Add choice proper
                            foreach (EnumPropDef enumDef in custProp.EnumList)
                            {
                                // The first enum entry whose value text appears inside the choice
                                // value is used. Example: with the choice "AB" and enums listed as
                                // "A" then "AB", "A" is picked because "AB" contains "A".
                                if (choiceValue.Contains(enumDef.Value.ToString()))
                                {
                                    curRow.Cells[colName].Value = enumDef.Value;

                                    break;
                                }
                            }

                            // Disable and Add subitems of choice based on current value
                            List<CustPropDesc> curProps = new List<CustPropDesc>();
                            foreach (CustPropDesc custSubProp in custProp.SubProperties)
                            {
                                // added subitems you need
                                if (choiceValue.Contains(custSubProp.Tag.ToString()))
                                {
                                    // Sub-properties whose Tag text appears in the choice value
                                    // become editable and are filled from JSON afterwards. All
                                    // others are reset to their converted default value and
                                    // locked.
                                    curRow.Cells[custSubProp.Name].ReadOnly = false;
                                    curProps.Add(custSubProp);
                                }
                                else
                                {
                                    curRow.Cells[custSubProp.Name].Value = this.GetObjectValueOfString(custSubProp);
                                    curRow.Cells[custSubProp.Name].ReadOnly = true;
                                }
                            }

                            // Fill dirty cell's tag with this._servermainParser.DeviceProps
                            CustPropDesc tempCustPropDesc;
                            CommsConfigReader.InitializeCustPropDesc(custProp, out tempCustPropDesc);
                            // The choice cell's Tag is the descriptor that
                            // ApplyChoiceRulesToControllerCell later reads for SubProperties and
                            // PropPath.
                            curRow.Cells[colName].Tag = tempCustPropDesc;

                            // Add value for subitems of choice
                            foreach (CustPropDesc custSubProp in curProps)
                            {
                                this.FillValueForDevProperties(strDev, curRow, custSubProp);
                            }
                        }
                        else
                        {
                            this.FillValueForDevProperties(strDev, curRow, custProp);
                        }
                    }

                    // For compactlogix, we need L1 to show file path
                    if((string)curRow.Cells["ModelInfo"].Value == "CompactLogix 5300")
                    {
                        isCompact5300Exist = true;
                    }
                }
            }
            // The panel state is set after all rows are built, so the last device checked does not
            // hide a match found earlier.
            if (isCompact5300Exist)
            {
                this._L1Panel.Visible = true;
                this._selectedFilePath.Visible = true;
                this._showPathTextBox.Visible = true;
            }
            else
            {
                this._L1Panel.Visible = false;
                this._selectedFilePath.Visible = false;
                this._showPathTextBox.Visible = false;
            }
        }

        /// <summary>
        /// Turns descriptors into grid columns, recursing into group controls with the same output
        /// list. It skips any name that already has a column. Popup styles become read-only modal
        /// button columns, a protocol choice becomes a combo column plus one column per
        /// sub-property, and everything else goes to PopulateSimpleProperty. Each descriptor that
        /// gets a column is appended to displayProperties, which callers then use to fill values.
        /// </summary>
        protected void PopulateCustomProperties(DataGridView propGridView, List<CustPropDesc> custProperties, List<CustPropDesc> displayProperties)
        {
            foreach (CustPropDesc custProp in custProperties)
            {
                string colName = custProp.Name;

                // Because of this check, the first list passed wins. The fixed server-main
                // properties are populated before the schema's, so a schema property with the same
                // name adds no second column.
                if (this.IsNameExist(propGridView, colName))
                {
                    continue;
                }

                // Updated modelinfo property spacial enum list
                if(custProp.Name.Equals("ModelInfo"))
                {
                    // Replaces the enum list on the descriptor object passed in, so the ModelInfo
                    // drop-down offers the schema's valid types for the current protocol.
                    custProp.EnumList = _schemaParser.GetValidTypes();
                }

                if (custProp.IsGroupProperty)
                {
                    if (custProp.DispStyle == EnumDisplayStyle.GROUP_CONTROL)
                    {
                        // 1. DF1 channel:
                        // Add two group control property propterties: Timing and AutonDemotion from schema file.
                        // The fields in the two group control will be hardcode,
                        // The schema file defines the field attributes of those hardcodes: minVlaue, maxValue and etc.

                        // 2. ServerMain properties includes an unnessary property group: Channel Name Generation.
                        // Schema file needs add a Hide node to a CustPropDefDisplay node to hide those unnecessary properties.

                        List<CustPropDesc> subCustProperties = custProp.SubProperties;

                        bool isNeedPopulate = true;
                        // Don't populate EtherEncaps group property in ForceferenceGrid,it will be populated in a popup dialog
                        if(colName.Equals(ENETENCAPS) && !_isEtheEncapVisibleInControView)
                        {
                            isNeedPopulate = false;
                        }

                        if(isNeedPopulate)
                        {
                            this.PopulateCustomProperties(propGridView, subCustProperties, displayProperties);
                        }
                    }
                    else if (custProp.DispStyle == EnumDisplayStyle.POPUP_PANEL)
                    {
                        bool isGoodToGo = true;

                        // Do not show Timing columns in the grid if no Timing node in schema file DF1
                        if (custProp.Name.Equals("Timing") && !_schemaParser.HasTiming)
                        {
                            isGoodToGo = false;
                        }

                        // Do not show AutoDemotion columns in the grid if no AutoDemotion node in schema file DF1
                        if (custProp.Name.Equals("AutoDemotion") && !_schemaParser.HasAutoDem)
                        {
                            isGoodToGo = false;
                        }

                        if (isGoodToGo)
                        {
                            DataGridViewModalButtonColumn column = new DataGridViewModalButtonColumn();
                            column.Name = colName;
                            column.HeaderText = custProp.DispName;
                            column.Width = 80;
                            column.MinimumWidth = 80;

                            int idx = propGridView.Columns.Add(column);

                            // Button columns are read-only because they are edited through a modal
                            // dialog. DrawEnabledCellForControllerGridView keeps such cells
                            // read-only for the same reason.
                            propGridView.Columns[idx].ReadOnly = true;

                            // The column Tag keeps the descriptor for the popup. For the
                            // POPUP_GRID style below, FillValueForDevProperties copies the column
                            // Tag to each SLCModule cell.
                            column.Tag = custProp; //unsolicited, solicited, failover, etheren data encapsulation etc.

                            // Keep the property infomation in preparation for saving IDs' setting
                            displayProperties.Add(custProp);
                        }
                    }
                    else if(custProp.DispStyle == EnumDisplayStyle.POPUP_GRID)
                    {
                        // Currently only for Device SLCModuleList
                        DataGridViewModalButtonColumn column = new DataGridViewModalButtonColumn();
                        column.Name = colName;
                        column.HeaderText = custProp.DispName;
                        column.Width = 80;
                        column.MinimumWidth = 80;

                        int idx = propGridView.Columns.Add(column);

                        propGridView.Columns[idx].ReadOnly = true;

                        CustPropDesc tempCustPropDesc;
                        CommsConfigReader.InitializeCustPropDesc(custProp, out tempCustPropDesc);
                        column.Tag = tempCustPropDesc;

                        // Keep the property infomation in preparation for saving IDs' setting
                        displayProperties.Add(custProp);
                    }
                    else if (custProp.DispStyle == EnumDisplayStyle.PROTOCOL_CHOICE)
                    {
                        // There are two kinds of choice:
                        // 1. <ProtocolChoice DispStyle="Choice"> + "<xs:choice tag="Tag" + <PropDef> 
                        // 2. <ProtocolChoice DispStyle="CheckBox"> + "<xs:choice tag="Tag" + <PropDef>

                        var enums = custProp.EnumList;
                        var dropDownListColumn = new DataGridViewComboBoxColumn();
                        // The drop-down arrow is shown only on the current cell. Values match on
                        // Value and display DisplayName. A cell value not found in the enum list
                        // raises DataError, which onDataError only traces.
                        dropDownListColumn.DisplayStyleForCurrentCellOnly = true;
                        dropDownListColumn.DataSource = enums;
                        dropDownListColumn.DisplayMember = "DisplayName";
                        dropDownListColumn.ValueMember = "Value";

                        dropDownListColumn.Name = colName;
                        dropDownListColumn.HeaderText = custProp.DispName;
                        dropDownListColumn.Width = 120;
                        dropDownListColumn.MinimumWidth = 120;
                        propGridView.Columns.Add(dropDownListColumn);

                        displayProperties.Add(custProp);

                        // Fill subitems of choice property, will disable them later
                        List<CustPropDesc> subCustProperties = custProp.SubProperties;
                        // Columns are created for every sub-property of the choice, whatever the
                        // current selection. SetupDevPropGrid and SetupChannelPropGrid later lock
                        // the ones that do not belong to the chosen branch.
                        foreach (CustPropDesc subProp in subCustProperties)
                        {
                            string refColName = subProp.Name;
                            // It is simple property
                            if (!this.IsNameExist(propGridView, refColName))
                            {
                                PopulateSimpleProperty(propGridView, subProp, refColName);
                                displayProperties.Add(subProp);
                            }
                        }

                    }
                }
                else
                {
                    PopulateSimpleProperty(propGridView, custProp, colName);
                    displayProperties.Add(custProp);
                }

            }
        }
        /// <summary>
        /// Picks the column type from the descriptor. A non-empty enum list gives a combo box, an
        /// XS_BOOLEAN value type gives a checkbox, and anything else gives a text box. Names
        /// containing the three fragments tested get 180 pixels; others get 120. Sorting is turned
        /// off so row order stays aligned with the device array.
        /// </summary>
        private static void PopulateSimpleProperty(DataGridView propGridView, CustPropDesc custProp, string colName)
        {
            int columnWidth = 120;
            if (colName.Contains("OnlyAcceptResponsesForStation")
                    || colName.Contains("SlavePollDelay")
                    || colName.Contains("BlockWriteFunctionFiles"))
            {
                columnWidth = 180;
            }

            if (custProp.EnumList.Count != 0)
            {
                var enums = custProp.EnumList;
                var dropDownListColumn = new DataGridViewComboBoxColumn();
                dropDownListColumn.DisplayStyleForCurrentCellOnly = true;
                dropDownListColumn.DataSource = enums;
                dropDownListColumn.DisplayMember = "DisplayName";
                dropDownListColumn.ValueMember = "Value";

                dropDownListColumn.Name = colName;
                dropDownListColumn.HeaderText = custProp.DispName;
                dropDownListColumn.Width = columnWidth;
                dropDownListColumn.MinimumWidth = columnWidth;
                propGridView.Columns.Add(dropDownListColumn);
                dropDownListColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            else if (custProp.ValueType == EnumValueType.XS_BOOLEAN)
            {
                var checkBoxColumn = new DataGridViewCheckBoxColumn();
                checkBoxColumn.CellTemplate = new DataGridViewCheckBoxCell();

                checkBoxColumn.Name = colName;
                checkBoxColumn.HeaderText = custProp.DispName;
                checkBoxColumn.Width = columnWidth;
                checkBoxColumn.MinimumWidth = columnWidth;
                propGridView.Columns.Add(checkBoxColumn);
                checkBoxColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            else
            {
                var textColumn = new DataGridViewTextBoxColumn();

                textColumn.Name = colName;
                textColumn.HeaderText = custProp.DispName;
                textColumn.Width = columnWidth;
                textColumn.MinimumWidth = columnWidth;
                propGridView.Columns.Add(textColumn);
                textColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }
        /// <summary>
        /// Linear, case-sensitive search by column Name. Several methods call it before indexing
        /// cells by name, to avoid missing-column errors.
        /// </summary>
        private bool IsNameExist(DataGridView propGridView, string colName)
        {
            bool isColNameExist = false;
            foreach (DataGridViewColumn dgvc in propGridView.Columns)
            {
                if (dgvc.Name == colName)
                {
                    isColNameExist = true;
                    break;
                }
            }

            return isColNameExist;
        }

        /// <summary>
        /// Fills one device cell from the device's JSON string. SEQUENCE properties have no value
        /// of their own: the cell shows an empty string and its Tag carries the descriptor, filled
        /// from the device JSON, for the popup. SLCModule instead shares its column's Tag. Other
        /// properties are read by PropPath and converted for display, and the cell always receives
        /// a Tag, even when no value is found.
        /// </summary>
        private void FillValueForDevProperties(string devStr, DataGridViewRow defRow, CustPropDesc custProp)
        {
            string colName = custProp.Name;

            // No PropPath in <PropDef ValueType="Sequence">, fill up the item member
            if (custProp.ValueType == EnumValueType.SEQUENCE)
            {
                // SLCModule keeps the tag of its column
                if (!colName.Equals("SLCModule"))
                {
                    defRow.Cells[colName].Value = "";

                    // Fill up with runtime value
                    CustPropDesc custPropWithRTValue = CommsConfigReader.FillDevRTValuesInCustPropDesc(custProp, devStr);
                    defRow.Cells[custProp.Name].Tag = custPropWithRTValue;
                }
                else
                {
                    defRow.Cells[custProp.Name].Tag = this._controllerGridView.Columns[custProp.Name].Tag;
                }
            }
            else
            {
                // Get value of column by PropPath from devStr.
                string result = CommsConfigReader.GetDevPropValueByPath(custProp.PropPath, devStr);

                // Fill up value if found
                if (!string.IsNullOrEmpty(result))
                {
                    // The same descriptor serves every row, so its Value ends up holding the last
                    // filled device's value. Each cell's Tag comes from InitializeCustPropDesc as
                    // called at that moment.
                    defRow.Cells[colName].Value = this.GetObjectValueOfString(result, custProp);

                    CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref result);
                    custProp.Value = result; // Update the value in  custProp with the runtime value 
                }

                // Fill TAG item  member of cell which constrols JsonViewer->LastNode
                CustPropDesc tempCustPropDesc;
                CommsConfigReader.InitializeCustPropDesc(custProp, out tempCustPropDesc);
                defRow.Cells[colName].Tag = tempCustPropDesc;
            }
        }

        /// <summary>
        /// Rebuilds the settings grid with at most one row. With a serial connection and
        /// encapsulation unchecked, the fixed serial properties come first. The schema's channel
        /// properties follow, using the same choice handling as the controller grid. Values are
        /// read from the whole CurCommsconfig by full property path.
        /// </summary>
        private void SetupChannelPropGrid()
        {
            _pvcSettingGridView.Rows.Clear();
            _pvcSettingGridView.Columns.Clear();

            _pvcSettingGridView.AllowUserToAddRows = false;
            _pvcSettingGridView.AllowUserToDeleteRows = false;

            // 1. Serial Mode is enabled or Ethernet Unsolicited Mode is enabled -> Show Server Mian properties, else hide it.
            List<CustPropDesc> listChannelFixedColumns = new List<CustPropDesc>();
            List<CustPropDesc> listSerialProp = _servermainParser.SerialProps;
            bool isSerialChoice = _curChoice.Contains(EnumChannelChoice.Serial.ToString()) && !_EncapsuCheckBox.Checked;
            if (isSerialChoice)
            {
                PopulateCustomProperties(this._pvcSettingGridView, listSerialProp, listChannelFixedColumns);
            }

            List<CustPropDesc> listChannelProps = new List<CustPropDesc>(); // Both <PropDef> and <PropDefDisplay> will be saved in it.

            // 2. Driver Specific
            List<CustPropDesc> listCustChannelprops = _schemaParser.CustChannelProperties;
            PopulateCustomProperties(this._pvcSettingGridView, listCustChannelprops, listChannelProps);

            DataGridViewRow curRow = null;
            // A row exists only when at least one column set was populated. When no row is added,
            // curRow stays null, but both fill loops below then have nothing to iterate.
            if (isSerialChoice || listChannelProps.Count > 0)
            {
                int rowIdx = this._pvcSettingGridView.Rows.Add(); //Add one row and fill in the values
                curRow = this._pvcSettingGridView.Rows[rowIdx];
            }
            else
            {
                // unsolicited etheren model,disable the prompt message
                this._promptMessageLabel.Visible = true;
                this._pvcSettingGridView.Visible = false;
            }

            if (isSerialChoice)
            {
                foreach (CustPropDesc custProp in listChannelFixedColumns)
                {
                    this.FillValueForChannelProperties(curRow, custProp);
                }
            }

            // Add choice and choice subitems into datagridview
            foreach (CustPropDesc custProp in listChannelProps)
            {
                if (custProp.DispStyle == EnumDisplayStyle.PROTOCOL_CHOICE)
                {
                    string colName = custProp.Name;

                    string jsonPath = custProp.PropPath + ";xs-choice;value";
                    // Get choice value
                    string choiceValue = CommsConfigReader.GetValueByPropertyPath(jsonPath, CommsConfigWriter.CurCommsconfig);

                    // Add choice proper
                    foreach (EnumPropDef enumDef in custProp.EnumList)
                    {
                        if (choiceValue.Contains(enumDef.Value.ToString()))
                        {
                            curRow.Cells[colName].Value = enumDef.Value;

                            break;
                        }
                    }

                    // Disable and Add subitems of choice based on current value
                    List<CustPropDesc> curProps = new List<CustPropDesc>();
                    foreach (CustPropDesc custSubProp in custProp.SubProperties)
                    {
                        // added subitems you need
                        if (choiceValue.Contains(custSubProp.Tag.ToString()))
                        {
                            curRow.Cells[custSubProp.Name].ReadOnly = false;
                            curProps.Add(custSubProp);
                        }
                        else
                        {
                            curRow.Cells[custSubProp.Name].Value = this.GetObjectValueOfString(custSubProp);
                            curRow.Cells[custSubProp.Name].ReadOnly = true;
                        }
                    }

                    // Fill dirty cell's tag with this._servermainParser.DeviceProps
                    CustPropDesc tempCustPropDesc;
                    CommsConfigReader.InitializeCustPropDesc(custProp, out tempCustPropDesc);
                    curRow.Cells[colName].Tag = tempCustPropDesc;

                    // Add value for subitems of choice
                    foreach (CustPropDesc custSubProp in curProps)
                    {
                        this.FillValueForChannelProperties(curRow, custSubProp);
                    }
                }
                else
                {
                    this.FillValueForChannelProperties(curRow, custProp);
                }
            }

        }

        /// <summary>
        /// Converts a descriptor's DefaultValue to the cell's value type. Boolean is true only if
        /// the text contains "true" or "True", so "TRUE" gives false. Unsigned integers go through
        /// Convert.ChangeType, which throws for text that is not a whole number or is outside the
        /// uint range. String and NONE return the text unchanged, and null or empty is returned as
        /// it is.
        /// </summary>
        private object GetObjectValueOfString(CustPropDesc custProp)
        {
            object convertedRet = custProp.DefaultValue;
            if (!string.IsNullOrEmpty(custProp.DefaultValue))
            {
                Type type = null;
                switch (custProp.ValueType)
                {
                    case EnumValueType.NONE:
                        break;
                    case EnumValueType.XS_STRING:
                        type = typeof(string);
                        break;
                    case EnumValueType.XS_BOOLEAN:
                        type = typeof(bool);
                        break;
                    case EnumValueType.XS_UNSIGNEDINT:
                        type = typeof(uint);
                        break;
                }

                if (type != null)
                {
                    if (type.Equals(typeof(bool)))
                    {
                        bool bol = custProp.DefaultValue.Contains("true") || custProp.DefaultValue.Contains("True");
                        convertedRet = bol;
                    }
                    else
                    {
                        convertedRet = Convert.ChangeType(custProp.DefaultValue, type);
                    }
                }
            }

            return convertedRet;
        }

        /// <summary>
        /// Channel counterpart of FillValueForDevProperties. A SEQUENCE property has its descriptor
        /// filled from the whole configuration through a ref call, and the cell Tag gets that
        /// descriptor directly. Other properties are converted for display and then get a Tag from
        /// InitializeCustPropDesc.
        /// </summary>
        private void FillValueForChannelProperties(DataGridViewRow defRow, CustPropDesc custProp)
        {
            string colName = custProp.Name;

            // No PropPath in <PropDef ValueType="Sequence">, fill up the item member
            if (custProp.ValueType == EnumValueType.SEQUENCE)
            {
                defRow.Cells[colName].Value = "";

                // Fill up with runtime value
                CommsConfigReader.FillRTValuesInCustPropDesc(ref custProp, CommsConfigWriter.CurCommsconfig);
                defRow.Cells[custProp.Name].Tag = custProp;
            }
            else
            {
                // Get value of column by PropPath from ChannelJToken.
                string result = CommsConfigReader.GetValueByPropertyPath(custProp.PropPath, CommsConfigWriter.CurCommsconfig);

                // Fill up value if found
                if (!string.IsNullOrEmpty(result))
                {
                    defRow.Cells[colName].Value = this.GetObjectValueOfString(result, custProp);

                    // update the value of custProp with the runtime value.
                    CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref result);
                    custProp.Value = result;
                }

                // Fill TAG item  member of cell which constrols JsonViewer->LastNode
                CustPropDesc tempCustPropDesc;
                CommsConfigReader.InitializeCustPropDesc(custProp, out tempCustPropDesc);
                defRow.Cells[colName].Tag = tempCustPropDesc;
            }
        }

        /// <summary>
        /// Same conversion rules as the default-value overload, applied to text read from the JSON
        /// after RemoveDoubleQuotationFromJsonValue. Example: a value read for an XS_UNSIGNEDINT
        /// property, once reduced to 5, becomes the uint 5. For XS_BOOLEAN, false is any text
        /// without "true" or "True".
        /// </summary>
        private object GetObjectValueOfString(string str, CustPropDesc custProp)
        {
            // Remove double quotations from runtime value.
            CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref str);
            object convertedRet = str;

            if (!string.IsNullOrEmpty(str))
            {
                Type type = null;
                switch (custProp.ValueType)
                {
                    case EnumValueType.NONE:
                        break;
                    case EnumValueType.XS_STRING:
                        type = typeof(string);
                        break;
                    case EnumValueType.XS_BOOLEAN:
                        type = typeof(bool);
                        break;
                    case EnumValueType.XS_UNSIGNEDINT:
                        type = typeof(uint);
                        break;
                }

                if (type != null)
                {
                    if (type.Equals(typeof(bool)))
                    {
                        bool bol = str.Contains("true") || str.Contains("True");
                        convertedRet = bol;
                    }
                    else
                    {
                        convertedRet = Convert.ChangeType(str, type);
                    }
                }
            }

            return convertedRet;
        }

        /// <summary>
        /// Sets a static flag on SchemaParser, shared by every instance. When the schema supports
        /// either encapsulation kind and the box is checked, the encapsulation flag value is used;
        /// in every other case the normal one is used. ProtocolChanged calls this before SetupGrid,
        /// and the checkbox handler calls it before rewriting the JSON.
        /// </summary>
        private void SetSchemaParserEnableConnectTimeOut()
        {
            // Add Ethernet Encapsulation enableConnectTimeOut schema exception!
            bool result = false;
            if (_schemaParser.IsEencaps || _schemaParser.IsUeencaps)
            {
                if (this._EncapsuCheckBox.Checked)
                {
                    result = _schemaParser.EnableConnectTimeOutInEEFlags;
                }
                else
                {
                    result = _schemaParser.EnableConnectTimeOutInFlags;
                }
            }
            else
            {
                result = _schemaParser.EnableConnectTimeOutInFlags;
            }

            SchemaParser.EnableConnectTimeOut = result;
        }

        /// <summary>
        /// The checkbox row appears when the schema supports either encapsulation kind. The
        /// unsolicited dialog button needs the box checked and the unsolicited kind supported. The
        /// grid-column flag needs the box checked and the other kind supported.
        /// </summary>
        private void SetVisibilityOfPanelCheckEthernetEncap()
        {
            this._panelCheckEthernetEncap.Visible = _schemaParser.IsEencaps || _schemaParser.IsUeencaps;
            this._buttonEtherEncaps.Visible = this._EncapsuCheckBox.Checked && _schemaParser.IsUeencaps;
            this._isEtheEncapVisibleInControView = this._EncapsuCheckBox.Checked && _schemaParser.IsEencaps;
        }
        #endregion

        #region Buttons OnClick
        /// <summary>
        /// Only after the user confirms with OK is the last saved configuration reloaded,
        /// discarding the current edits.
        /// </summary>
        private void m_LoadDriverConfig_Click(object sender, RoutedEventArgs e)
        {
            string strMsg = PVcSettingsPkgStrRes.ConfirmToLoadLastCommsConfigMessage;
            string strCapt = PVcSettingsPkgStrRes.ConfirmLoadingSavedConfiguration;

            MessageBoxResult msgBoxResult = System.Windows.MessageBox.Show(strMsg, strCapt, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
            if (msgBoxResult == System.Windows.MessageBoxResult.OK)
            {
                this.LoadLastSavedCommsConfig();
            }
        }

        /// <summary>
        /// Rebuilds the UI only when the reader reports a successful load. The rebuild then clears
        /// the writer's dirty flag.
        /// </summary>
        private void LoadLastSavedCommsConfig()
        {
            if (CommsConfigReader.LoadLastSavedCommsConfig())
            {
                UpdateUIAccordingCommsConfigReader();
            }
        }

        /// <summary>
        /// Runs when the user picks a serial driver. It unchecks encapsulation under the dummy
        /// flag, so the checkbox handler does not rewrite the old JSON. It initializes a fresh
        /// configuration for the trimmed key, which replaces the previous one, and then derives
        /// protocol and connection and rebuilds the editor.
        /// </summary>
        private void SerialProtocolChanged()
        {
            _isEECheckboxDummyClick = true;
            _EncapsuCheckBox.Checked = false;
            object selectedItem = m_driverComboBox.SelectedValue;
            string driverKey = GetDriverKeyBySlectedValue(selectedItem);
            CommsConfigWriter.InitializeCommsConfig(driverKey.Trim());
            string CommsConfigWriterCommsconfig = CommsConfigWriter.CurCommsconfig;

            this.SetCurProtocolByDriverKey(ref driverKey, ref CommsConfigWriterCommsconfig);

            SetCurChoiceByDriverKey(driverKey);

            this.ProtocolChanged();

            this.ResetClickFlag();
        }

        /// <summary>
        /// Because of SelectedValuePath, SelectedValue is normally the Key string. A DriverPropDesc
        /// is also accepted and its Key is returned.
        /// </summary>
        private string GetDriverKeyBySlectedValue(object selection)
        {
            string driverKey;
            if (selection.GetType() == typeof(DriverPropDesc))
            {
                DriverPropDesc driverPropDesc = (DriverPropDesc)selection;
                driverKey = driverPropDesc.Key;
            }
            else
            {
                driverKey = selection.ToString();
            }
            return driverKey;
        }

        /// <summary>
        /// Ethernet counterpart of SerialProtocolChanged, with the same order of steps: uncheck
        /// quietly, initialize a fresh configuration, derive protocol and connection, rebuild, and
        /// clear the flags.
        /// </summary>
        private void EthernetProtocolChanged()
        {
            _isEECheckboxDummyClick = true;
            _EncapsuCheckBox.Checked = false;
            object selectedItem = m_driverComboBox.SelectedValue;
            string driverKey = GetDriverKeyBySlectedValue(selectedItem);
            CommsConfigWriter.InitializeCommsConfig(driverKey.Trim());
            string CommsConfigWriterCommsconfig = CommsConfigWriter.CurCommsconfig;

            this.SetCurProtocolByDriverKey(ref driverKey, ref CommsConfigWriterCommsconfig);

            this.SetCurChoiceByDriverKey(driverKey);

            this.ProtocolChanged();

            this.ResetClickFlag();
        }

        #region Controllers Grid

        /// <summary>
        /// Appends a device copied from the last one in the JSON array. For an Ethernet connection,
        /// adding is refused with a warning when any existing device's ID is missing or empty. The
        /// new entry's ID is blanked and its Name is set to the first free generated name. The JSON
        /// is then written back and the grid rebuilt from it.
        /// </summary>
        private void _addControllerButton_Click(object sender, EventArgs e)
        {
            JObject curCommsconfig = JObject.Parse(CommsConfigWriter.CurCommsconfig);
            JArray jDevs = CommsConfigReader.GetJArrayOfDevices(curCommsconfig);

            bool isContinue = true;
            if (jDevs != null)
            {
                // cnt is the count before adding, so after Add it is also the index of the new
                // element.
                int cnt = jDevs.Count; //After adding operation, cnt means the index of new added controller element
                // Check last controllers address while selected tcp/ip
                if (_curChoice.Contains(EnumChannelChoice.Ethernet.ToString()))
                {
                    for (int i = 0; i < cnt; ++i)
                    {
                        JToken jcurDev = jDevs[i];
                        JToken jcurDevAddr = jcurDev["Device"]["ID"];

                        if (jcurDevAddr == null)
                        {
                            isContinue = false;
                            break;
                        }

                        string curDevAddr = jcurDevAddr.ToString(Newtonsoft.Json.Formatting.None);
                        // Serializing a string token keeps its JSON quotes, so an empty ID reads
                        // as two quote characters. The third test catches exactly that form.
                        if (string.IsNullOrEmpty(curDevAddr) || curDevAddr == "" || curDevAddr == "\"\"")
                        {
                            isContinue = false;
                            break;
                        }
                    }

                    if (!isContinue)
                    {
                        string strMsg = PVcSettingsPkgStrRes.BlankerEthernetControllerAddressMessage;

                        System.Windows.MessageBox.Show(strMsg, PVcSettingsPkgStrRes.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }

                if (isContinue)
                {
                    var lastDev = jDevs[cnt - 1];

                    if (lastDev != null)
                    {
                        // The new element is fetched back by index cnt, and its Name and ID are
                        // changed on that stored element.
                        jDevs.Add(lastDev);
                        JToken newDev = jDevs[cnt];

                        JToken newDevName = newDev["Device"]["Name"];
                        JToken newDevAddr = newDev["Device"]["ID"];
                        // Replace swaps the value inside its JProperty, leaving an ID property
                        // whose value is an empty string.
                        newDevAddr.Replace(string.Empty);  // Set the controller address to empty

                        var name = string.Empty;

                        List<string> nameList = new List<string>();
                        foreach (DataGridViewRow curRow in this._controllerGridView.Rows)
                        {
                            string curDevName = curRow.Cells["Name"].Value.ToString();
                            nameList.Add(curDevName);
                        }

                        // Tries suffix numbers 1, 2, 3 and so on against the names currently in
                        // the grid, stopping at the first number not used. Example: with suffixes
                        // 1 and 3 taken, 2 is chosen. The name list is finite, so the loop always
                        // ends.
                        for (int j = 1; ; j++)
                        {
                            string tempName = "PLC-" + j;
                            bool isDup = false;
                            foreach (string d in nameList)
                            {
                                if (d.Equals(tempName))
                                {
                                    isDup = true;
                                    break;
                                }
                            }
                            if (!isDup)
                            {
                                name = tempName;
                                break;
                            }
                        }
                        newDevName.Replace(name);
                    }

                    CommsConfigWriter.CurCommsconfig = curCommsconfig.ToString(Newtonsoft.Json.Formatting.None); //Save to Commons configuration string

                    this.SetupDevPropGrid();
                }
            }
        }

        /// <summary>
        /// Deletes the selected controllers after confirmation, as long as at least one row would
        /// remain. Example: with 3 rows, deleting 2 leaves 1 and is allowed, while selecting all 3
        /// shows the minimum-one warning. Grid row indexes are used as indexes into the device
        /// array.
        /// </summary>
        private void _deleteControllersButton_Click(object sender, EventArgs e)
        {
            // Can't delete rows when there's at least one controller;
            int count = this._controllerGridView.SelectedRows.Count;
            if (count > 0)
            {
                int curRealRowCount = this._controllerGridView.Rows.Count - count;
                if (curRealRowCount >= 1)
                {
                    string strMsg = PVcSettingsPkgStrRes.GeneralDeleteControllersMessage;
                    string strCapt = PVcSettingsPkgStrRes.ConfirmDeleteControllers;
                    MessageBoxResult msgBoxResult = System.Windows.MessageBox.Show(strMsg, strCapt, MessageBoxButton.OKCancel, MessageBoxImage.Question);
                    if (msgBoxResult == System.Windows.MessageBoxResult.OK)
                    {
                        List<int> arrSelectedRowsIndex = new List<int>();

                        foreach (DataGridViewRow curRow in this._controllerGridView.SelectedRows)
                        {
                            int rowIndex = curRow.Index;
                            arrSelectedRowsIndex.Add(rowIndex);
                        }
                        // Sorting ascending and removing from the end means earlier removals do
                        // not shift the later indexes. Example: for rows [0, 2], index 2 is
                        // removed first and then index 0.
                        arrSelectedRowsIndex.Sort();

                        JObject curCommsconfig = JObject.Parse(CommsConfigWriter.CurCommsconfig);

                        var jDevs = CommsConfigReader.GetJArrayOfDevices(curCommsconfig);

                        if (jDevs != null)
                        {
                            // Make sure the list sort by ascending order, remove device from back to front
                            for (int i = arrSelectedRowsIndex.Count - 1; i >= 0; --i)
                            {
                                jDevs.RemoveAt(arrSelectedRowsIndex[i]);
                            }

                            CommsConfigWriter.CurCommsconfig = curCommsconfig.ToString(Newtonsoft.Json.Formatting.None); //Save to Commons configuration string
                            this.SetupDevPropGrid();
                        }
                    }
                    else
                    {
                        return;//do nothing
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show(PVcSettingsPkgStrRes.MinimumOneControllerMessage, PVcSettingsPkgStrRes.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        /// <summary>
        /// To get tag file app location.
        /// </summary>
        /// <returns>To get tag file app location.</returns>
        private string GetAppLocation()
        {
            IPVcPrjOrgService service = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (service == null)
            {
                return "";
            }

            CommonLibrary.Runtime.ApplicationManager.PVcApplication curApp = service.GetCurrentApplicationInfo();
            if (curApp == null)
            {
                return "";
            }

            string tagFileName = curApp.Name;
            if (string.IsNullOrEmpty(curApp.Path))
            {
                return "";
            }

            return System.IO.Path.Combine(curApp.Path, tagFileName);
        }

        /// <summary>
        /// A path picked in the dialog is trimmed, shown, kept in selectedtagfilePath and saved
        /// under the current application location. Cancelling changes nothing.
        /// </summary>
        private void _selectFileButton_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.Filter = PVcSettingsPkgStrRes.CMXFileExtension;
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var selectPath = dlg.FileName.Trim();
                this._showPathTextBox.Text = selectPath;
                selectedtagfilePath = selectPath;
                ApplicationSettingUtil.SaveOfflinePath(GetAppLocation(), selectPath);
            }
        }
        #endregion

        #region PVC SettingGrid Button

        /// <summary>
        /// Opens a dialog over the unsolicited encapsulation descriptors. ProtocolChanged refreshes
        /// that list from the JSON whenever the box is checked and the schema supports it.
        /// </summary>
        private void _buttonEtherEncaps_Click(object sender, EventArgs e)
        {
            var propertyDlg = new CustPropertyDlg(_servermainParser.UnsolicitedEthernetEncapsulationProps);
            propertyDlg.ShowDialog();
        }
        #endregion

        #endregion

        #region Combo Item Changed

        /// <summary>
        /// Moves the channel between its serial node and an encapsulation node, then rebuilds the
        /// whole editor from the result. Nothing happens while the dummy flag is set.
        /// </summary>
        private void _EncapsuCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!_isEECheckboxDummyClick)
            {
                // The connect-timeout flag and the visibility of the button and columns are
                // updated first, because the branches below depend on _buttonEtherEncaps.Visible
                // and _isEtheEncapVisibleInControView.
                SetSchemaParserEnableConnectTimeOut();

                this._buttonEtherEncaps.Visible = this._EncapsuCheckBox.Checked && _schemaParser.IsUeencaps;
                this._isEtheEncapVisibleInControView = this._EncapsuCheckBox.Checked && _schemaParser.IsEencaps;
                JObject curCommsconfig = JObject.Parse(CommsConfigWriter.CurCommsconfig);
                if (curCommsconfig != null)
                {
                    JToken jToken = CommsConfigReader.GetJTokenByPathNoJArray(curCommsconfig, CHANNEL_PATH);
                    JObject jChannel = (JObject)jToken;

                    // Remove Serial node from Channel node
                    JToken jSerial = CommsConfigReader.GetJTokenByPathNoJArray(curCommsconfig, SERIAL_PATH);
                    // When the box is checked, the serial node is replaced only if it currently
                    // exists. With grid-visible encapsulation, the channel gets an
                    // EthernetEncapsulation object with NetworkAdapter Default, and each device
                    // lacking one gets an object built from the server-main descriptors. With only
                    // the unsolicited kind, the channel gets that node instead.
                    if (this._EncapsuCheckBox.Checked)
                    {
                        // Ethernet Encapsulation property will be kept even it's disavlible in grid view,
                        // update it based on the schema setting.
                        if (this._isEtheEncapVisibleInControView)
                        {
                            // EtherEncaps will be remained in both channel and devices, delete Serial and doubly ensure that EtherEncaps was set on devices
                            if (jSerial != null && jSerial.Parent != null)
                            {
                                jSerial.Parent.Remove();

                                // add EtherEncaps to Channel tag
                                JToken jEthEncaps = CommsConfigReader.GetJTokenByPathNoJArray(curCommsconfig, ENETENCAPS_PATH);
                                if (jEthEncaps == null)
                                {
                                    jChannel.Add(new JProperty(ENETENCAPS, new JObject(new JProperty("NetworkAdapter", "Default"))));
                                }

                                // add EtherEncaps to Dev tag
                                JArray jDevices = CommsConfigReader.GetJArrayOfDevices(curCommsconfig);
                                var jObjProp = CommsConfigWriter.GetJObjectByCustPropDesc(ENETENCAPS, _servermainParser.EthernetEncapsulationProps);

                                for (int i = 0; i < jDevices.Count; i++)
                                {
                                    JToken jDev = jDevices[i]["Device"];
                                    JToken jDevEthEncaps = CommsConfigReader.GetJTokenByPathNoJArray(jDev, ENETENCAPS);
                                    if (jDevEthEncaps == null)
                                    {
                                        JObject jDevObj = (JObject)jDev;
                                        jDevObj.Add(jObjProp);
                                    }
                                }

                            }
                        }
                        else
                        {
                            // Replace Serial node by UnsolicitedEthernetEncapsulation node in Channel node
                            if (this._buttonEtherEncaps.Visible)
                            {
                                if (jSerial != null && jSerial.Parent != null)
                                {
                                    jSerial.Parent.Remove();
                                    JToken jNewEncaps2 = CommsConfigReader.GetJTokenByPathNoJArray(curCommsconfig, UENETENCAPS_PATH);
                                    if (jNewEncaps2 == null)
                                    {
                                        // add UnsolicitedEthernetEncapsulation into Channel, show it in grid
                                        var newUnsolicitedEthernetEncapsulationProp = CommsConfigWriter.GetJObjectByCustPropDesc(_servermainParser.UnsolicitedEthernetEncapsulationProps);
                                        jChannel.Add(newUnsolicitedEthernetEncapsulationProp);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Back to serial: remove encapsulation nodes and restore the Serial node
                        if (_curChoice.Contains(EnumChannelChoice.Serial.ToString()))
                        {
                            JToken jTokenEthencaps = CommsConfigReader.GetJTokenByPathNoJArray(curCommsconfig, ENETENCAPS_PATH);
                            JToken jTokenUeencaps = CommsConfigReader.GetJTokenByPathNoJArray(curCommsconfig, UENETENCAPS_PATH);
                            // Remove those 2 nodes when selected the combi item
                            if (jTokenEthencaps != null)
                            {
                                if (jTokenEthencaps.Parent != null)
                                {
                                    jTokenEthencaps.Parent.Remove();
                                }

                                JArray jDevices = CommsConfigReader.GetJArrayOfDevices(curCommsconfig);

                                for (int i = 0; i < jDevices.Count; i++)
                                {
                                    JToken jDev = jDevices[i]["Device"];
                                    JToken jDevEthEncaps = CommsConfigReader.GetJTokenByPathNoJArray(jDev, ENETENCAPS);
                                    if (jDevEthEncaps != null && jDevEthEncaps.Parent != null)
                                    {
                                        jDevEthEncaps.Parent.Remove();
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            }

                            if (jTokenUeencaps != null && jTokenUeencaps.Parent != null)
                            {
                                jTokenUeencaps.Parent.Remove();
                            }

                            // Add Serial node to Channel node if it is missing
                            if (jSerial == null)
                            {
                                var serialProp = CommsConfigWriter.GetJObjectByCustPropDesc("Serial", _servermainParser.SerialProps);
                                jChannel.Add(serialProp);
                            }
                        }
                    }

                    // Rebuilding from the changed JSON also sets the checkbox again from whether a
                    // Serial node exists. The box therefore ends up reflecting what the JSON
                    // actually holds after this handler.
                    this.UpdateUIAccordingCommsConfig(curCommsconfig.ToString(Newtonsoft.Json.Formatting.None));
                }
            }
        }

        /// <summary>
        /// Opens a dialog over the write-optimization descriptors, which ProtocolChanged refreshes
        /// from the current JSON.
        /// </summary>
        private void _writeOptiButton_Click(object sender, EventArgs e)
        {
            CustPropertyDlg Propertyised = new CustPropertyDlg(_servermainParser.WriteOptimizationsProps);
            Propertyised.ShowDialog();
        }
        #endregion

        #region Grid Event

        /// <summary>
        /// Writes a committed controller cell into its device's JSON entry, found by row index.
        /// Cells with no Tag are ignored. While SetupDevPropGrid fills a new row, values are
        /// assigned before that cell's Tag, so those assignments return here. A choice column
        /// rebuilds its JSON branch; any other column is written by PropPath.
        /// </summary>
        private void _controllerGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewRow curRow = _controllerGridView.Rows[e.RowIndex];
            DataGridViewCell curCell = curRow.Cells[e.ColumnIndex];
            object tag = curCell.Tag;

            if (tag != null)
            {
                CustPropDesc custPropCurCell = tag as CustPropDesc;

                // A null value is stored as an empty string, and text cells are trimmed, so both
                // the descriptor and the JSON receive the same normalized text.
                curCell.Value = (curCell.Value != null) ? curCell.Value : string.Empty;

                if (curCell.OwningColumn is DataGridViewTextBoxColumn)
                {
                    curCell.Value = curCell.Value.ToString().Trim();
                }

                // Sync new Value(Modified by the user) to runtime data in custPropDef.
                custPropCurCell.Value = CommsConfigWriter.GetStringValueByObj(curCell.Value);

                // Update JsonObject accorading custPropCurCell
                string cmConfig = CommsConfigWriter.CurCommsconfig;
                JObject jObj = JObject.Parse(cmConfig);
                JArray jDevices = CommsConfigReader.GetJArrayOfDevices(jObj);
                JToken jCurDev = jDevices[e.RowIndex];
                if (jCurDev != null)
                {
                    JToken jDev = jCurDev["Device"];

                    if (custPropCurCell.DispStyle == EnumDisplayStyle.PROTOCOL_CHOICE)
                    {
                        // Update JSON if choice changed

                        // For the sake of tag name chaos, just use subitems of custom device properties
                        object curValue = curCell.Value;
                        string curPropPath = custPropCurCell.PropPath;
                        // The path is cut to start at CustomDeviceProperties, so it can be
                        // resolved inside the Device object rather than from the root.
                        int searchIndex = custPropCurCell.PropPath.IndexOf("CustomDeviceProperties");
                        curPropPath = curPropPath.Substring(searchIndex);

                        // Get choice value default can't be null, it was saved when grid view was first generated;
                        string jsonPathOfChoice = curPropPath + ";xs-choice;value";

                        // We should delete the whole original custom property and re-generate it based on new choice and its substitueses
                        JToken jLastDeletedChoiceProp = CommsConfigReader.GetJTokenByPathNoJArray(jDev, curPropPath);

                        // Remove the leave sub choice node json property
                        JToken jChoiceProp = CommsConfigReader.GetJTokenByPathNoJArray(jDev, jsonPathOfChoice);
                        // Example: the old value is "A" and the new one "B". The JSON node X,
                        // which holds xs-choice value "A" and a branch A, loses branch A. It gains
                        // branch B, holding the default values of the sub-properties tagged "B",
                        // and its xs-choice value becomes "B". All four tokens must be found
                        // before anything is changed.
                        var choiceVal = jChoiceProp.ToString(Newtonsoft.Json.Formatting.None);
                        CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref choiceVal);
                        string propPathOfLastDel = curPropPath + ";" + choiceVal;
                        JToken jlastDeletedSubChoiceProp = CommsConfigReader.GetJTokenByPathNoJArray(jDev, propPathOfLastDel);
                        if (jLastDeletedChoiceProp != null && jChoiceProp != null && jlastDeletedSubChoiceProp != null && jlastDeletedSubChoiceProp.Parent != null)
                        {
                            jlastDeletedSubChoiceProp.Parent.Remove();

                            // Repopulate custom choice property from choice and enum list in custPropCurCell, only update json if choice happened.
                            JObject newChoicePropJObj = new JObject();
                            foreach (CustPropDesc subCustPropDesc in custPropCurCell.SubProperties)
                            {
                                if (subCustPropDesc.Tag.ToString() == curValue.ToString())
                                {
                                    var jProp = new JProperty(subCustPropDesc.Name, subCustPropDesc.DefaultValue);
                                    newChoicePropJObj.Add(jProp);
                                }
                            }
                            JObject jLastDeletedChoicePropObj = (JObject)jLastDeletedChoiceProp;
                            jLastDeletedChoicePropObj.Add(new JProperty(curValue.ToString(), newChoicePropJObj));

                            jChoiceProp.Replace(curValue.ToString());
                        }


                    }
                    else
                    {
                        // Update JSON on controller grid
                        this.SetValueForDevProperties(curRow, custPropCurCell, ref jDev);
                    }

                }

                CommsConfigWriter.CurCommsconfig = jObj.ToString(Newtonsoft.Json.Formatting.None);
            }
        }

        /// <summary>
        /// Checks a controller edit before commit and cancels it by setting e.Cancel. The range
        /// check from the schema runs first, and the name and ID checks still run after it even if
        /// it cancelled. Whenever a check rejects the edit, it puts the old text back into the
        /// editor when the old value is not empty.
        /// </summary>
        private void _controllerGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            var grid = this._controllerGridView;
            var editingControl = grid.EditingControl;
            // In DataGridView, editing text box will be set to null after pressed the hot key F1 to cancel edit mode. 
            if (editingControl == null) return;

            DataGridViewCell curCell = this._controllerGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];

            // Check if the data is fit  ranged
            this.CellValidatingAccordingXMLFile(e, curCell);

            if (e.FormattedValue != null)
            {
                string colName = this._controllerGridView.Columns[e.ColumnIndex].Name;
                string strFormatValue = e.FormattedValue.ToString();

                // Check changed name is Duplicated
                if (colName == "Name")
                {
                    // Names must be unique across rows, compared exactly and case-sensitively.
                    // Example: row 1 typing a name already used by row 0 is rejected with a
                    // warning.
                    List<string> originNameList = new List<string>();
                    foreach (DataGridViewRow row in this._controllerGridView.Rows)
                    {
                        if (row.Index != e.RowIndex)
                        {
                            string originName = row.Cells["Name"].Value.ToString();

                            originNameList.Add(originName);
                        }
                    }

                    foreach (string currName in originNameList)
                    {
                        if (strFormatValue.Equals(currName))
                        {
                            string strMsg = string.Format(PVcSettingsPkgStrRes.ControllerNameExistedMessage, currName);
                            System.Windows.MessageBox.Show(strMsg, PVcSettingsPkgStrRes.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                            if (curCell.Value != null)
                            {
                                string tempstr = curCell.Value.ToString();
                                if (!string.IsNullOrEmpty(tempstr))
                                {
                                    curCell.OwningColumn.DataGridView.EditingControl.Text = tempstr;
                                }
                            }
                            e.Cancel = true;
                            return;
                        }
                    }
                }
                // Check changed controller address and the PVC station address if any conflict
                // Check if changed controller address is out of range
                else if (e.ColumnIndex >= 0 && colName == "ID")
                {
                    // For Ethernet, the only ID check is that a cell which previously had a value
                    // may not be cleared: an empty entry is rejected and the old text restored.
                    if (_curChoice.Contains(EnumChannelChoice.Ethernet.ToString()))
                    {
                        if (curCell.Value != null)
                        {
                            string originIP = curCell.Value.ToString().Trim();
                            if (!string.IsNullOrEmpty(originIP))
                            {
                                // Get full formatted value
                                object fovalue = e.FormattedValue;

                                int length = fovalue != null ? fovalue.ToString().Length : 0;
                                if (length <= 0)
                                {
                                    string strWarning = string.Format(PVcSettingsPkgStrRes.AddressMinimumLength1Message);
                                    System.Windows.MessageBox.Show(strWarning, PVcSettingsPkgStrRes.ValidationWarning, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                                    this._controllerGridView.EditingControl.Text = originIP;
                                    e.Cancel = true;
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        // For other connections, a whole-number ID must not exceed MaxNode from
                        // settings row 0, and must not equal any station address, number or ID
                        // column present in the settings grid. Example: with MaxNode 31, entering
                        // 40 is rejected.
                        if (!string.IsNullOrEmpty(strFormatValue))
                        {
                            int controllerAddrInteger;
                            bool controllerTryParseFlag = int.TryParse(strFormatValue, out controllerAddrInteger);

                            if (controllerTryParseFlag)
                            {
                                // Start check if controller address is out of maxnode
                                bool maxNodeExists = IsNameExist(this._pvcSettingGridView, "MaxNode");
                                if (maxNodeExists)
                                {
                                    int maxNodeInteger;
                                    bool maxNodeTryParseFlag = int.TryParse(this._pvcSettingGridView.Rows[0].Cells["MaxNode"].Value.ToString(), out maxNodeInteger);
                                    if (maxNodeTryParseFlag)
                                    {
                                        if (controllerAddrInteger > maxNodeInteger)
                                        {
                                            string strMsg = string.Format(PVcSettingsPkgStrRes.ControllerAddressLargerThanMaxNodeMessage, maxNodeInteger);
                                            System.Windows.MessageBox.Show(strMsg, PVcSettingsPkgStrRes.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                                            if (curCell.Value != null)
                                            {
                                                string tempstr = curCell.Value.ToString();
                                                if (!string.IsNullOrEmpty(tempstr))
                                                {
                                                    curCell.OwningColumn.DataGridView.EditingControl.Text = tempstr;
                                                }
                                            }

                                            e.Cancel = true;
                                        }
                                    }
                                }

                                // Comparing with StationAddress column of pvcSettingGridView in ES211;
                                if (IsNameExist(this._pvcSettingGridView, "StationAddress"))
                                {
                                    this.ValidatingByCompareCtrllerAddrToPVcStationAddr(e, curCell, controllerAddrInteger, "StationAddress");
                                }


                                // Comparing with StationNumber column of pvcSettingGridView in  Model
                                if (IsNameExist(this._pvcSettingGridView, "StationNumber"))
                                {
                                    // Start check if controller address duplicated with StationNumber in pvcSettingGridView of the modal protocol
                                    this.ValidatingByCompareCtrllerAddrToPVcStationAddr(e, curCell, controllerAddrInteger, "StationNumber");
                                }

                                // Comparing with StationID column of pvcSettingGridView in DH485
                                if (IsNameExist(this._pvcSettingGridView, "StationId"))
                                {
                                    // Start check if controller address duplicated with StationId in pvcSettingGridView of the DH485 protocol
                                    this.ValidatingByCompareCtrllerAddrToPVcStationAddr(e, curCell, controllerAddrInteger, "StationId");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Channel counterpart of the controller value handler, working on the whole configuration
        /// rather than one device. Choice columns swap their JSON branch with the same remove,
        /// rebuild and replace steps. Other columns are written by PropPath through
        /// SetValueForChannelProperties.
        /// </summary>
        private void _pvcSettingGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewRow curRow = _pvcSettingGridView.Rows[e.RowIndex];
            DataGridViewCell curCell = curRow.Cells[e.ColumnIndex];
            object tag = curCell.Tag;

            if (tag != null)
            {
                CustPropDesc custPropCurCell = tag as CustPropDesc;

                curCell.Value = (curCell.Value != null) ? curCell.Value : string.Empty;

                if (curCell.OwningColumn is DataGridViewTextBoxColumn)
                {
                    curCell.Value = curCell.Value.ToString().Trim();
                }

                // Sync new Value(Modified by the user) to runtime data in custPropDef.
                custPropCurCell.Value = CommsConfigWriter.GetStringValueByObj(curCell.Value);

                // Update JSON on setting grid
                string cmConfig = CommsConfigWriter.CurCommsconfig;
                JObject jObj = JObject.Parse(cmConfig);

                // for Property the choice and sub of choice
                string colName = custPropCurCell.Name;
                if (custPropCurCell.DispStyle == EnumDisplayStyle.PROTOCOL_CHOICE)
                {
                    string jsonPathOfChoice = custPropCurCell.PropPath + ";xs-choice;value";

                    object curValue = curCell.Value;
                    // We should delete the whole original custom property and re-generate it based on new choice and its substitueses
                    JToken jLastDeletedProp = CommsConfigReader.GetJTokenByPathNoJArray(jObj, custPropCurCell.PropPath);

                    // Remove the leave sub choice node json property
                    JToken jLastDeletedSubChoiceProp = CommsConfigReader.GetJTokenByPathNoJArray(jObj, jsonPathOfChoice);
                    var choiceVal = jLastDeletedSubChoiceProp.ToString(Newtonsoft.Json.Formatting.None);

                    CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref choiceVal);
                    string propPathOfLastDel = custPropCurCell.PropPath + ";" + choiceVal;
                    JToken jlastDeletedSubChoiceProp = CommsConfigReader.GetJTokenByPathNoJArray(jObj, propPathOfLastDel);
                    if (jLastDeletedProp != null && jLastDeletedSubChoiceProp != null && jlastDeletedSubChoiceProp != null && jlastDeletedSubChoiceProp.Parent != null)
                    {
                        jlastDeletedSubChoiceProp.Parent.Remove();

                        // Repopulate custom choice property from choice and enum list in custPropCurCell, only update json if choice happened.
                        JObject newChoicePropJObj = new JObject();
                        foreach (CustPropDesc subCustPropDesc in custPropCurCell.SubProperties)
                        {
                            if (subCustPropDesc.Tag.ToString() == curValue.ToString())
                            {
                                var jProp = new JProperty(subCustPropDesc.Name, subCustPropDesc.DefaultValue);
                                newChoicePropJObj.Add(jProp);
                            }
                        }
                        JObject jLastDeletedChoicePropObj = (JObject)jLastDeletedProp;
                        jLastDeletedChoicePropObj.Add(new JProperty(curValue.ToString(), newChoicePropJObj));

                        jLastDeletedSubChoiceProp.Replace(curValue.ToString());


                    }

                }
                else
                {
                    this.SetValueForChannelProperties(custPropCurCell, ref jObj);
                }

                CommsConfigWriter.CurCommsconfig = jObj.ToString(Newtonsoft.Json.Formatting.None);
            }
        }

        /// <summary>
        /// SEQUENCE descriptors have no PropPath value of their own, so they are skipped.
        /// Everything else is written at its PropPath, using the descriptor's Value already synced
        /// from the cell.
        /// </summary>
        private void SetValueForChannelProperties(CustPropDesc custPropCurCell, ref JObject curJsonObj)
        {
            // No PropPath in <PropDef ValueType="Sequence">, skip it no need to update grid cell value
            if (custPropCurCell.ValueType != EnumValueType.SEQUENCE)
            {
                // Update JsonObject accorading custPropCurCell
                CommsConfigWriter.SetValueByPropertyPath(custPropCurCell.PropPath, ref curJsonObj, custPropCurCell.Value);
            }
        }

        /// <summary>
        /// Applies the descriptor's MinValue and MaxValue to an editable cell being edited. For
        /// strings the limits apply to the trimmed length; for unsigned integers they apply to the
        /// number. A missing bound defaults to the int range. Example: with min 1 and max 31, "32"
        /// and "abc" are both rejected and the old text is restored. MinValue and MaxValue are read
        /// with int.Parse.
        /// </summary>
        private void CellValidatingAccordingXMLFile(DataGridViewCellValidatingEventArgs e, DataGridViewCell curCell)
        {
            // In DataGridView, editing text box will be set to null after pressed the hot key F1 to cancel edit mode. 
            if (curCell.OwningColumn.DataGridView.EditingControl == null) return;

            if (curCell.Tag != null)
            {
                object visualValue = e.FormattedValue; // User entered.

                CustPropDesc custPropCurCell = curCell.Tag as CustPropDesc;
                int minValue = int.MinValue;
                int maxValue = int.MaxValue;

                if (!string.IsNullOrEmpty(custPropCurCell.MinValue) || !string.IsNullOrEmpty(custPropCurCell.MaxValue))
                {
                    // Read-only item not need to check min & max value from XML
                    if (!curCell.ReadOnly)
                    {
                        if (!string.IsNullOrEmpty(custPropCurCell.MinValue))
                        {
                            minValue = int.Parse(custPropCurCell.MinValue);
                        }

                        if (!string.IsNullOrEmpty(custPropCurCell.MaxValue))
                        {
                            maxValue = int.Parse(custPropCurCell.MaxValue);
                        }

                        if (custPropCurCell.ValueType == EnumValueType.XS_STRING)
                        {
                            if (visualValue == null)
                            {
                                visualValue = string.Empty;
                            }

                            visualValue = visualValue.ToString().Trim();
                            // Example: with MinValue 1 and no MaxValue, an entry of spaces trims
                            // to length 0 and gets the too-short warning.
                            int length = visualValue.ToString().Length;

                            if (length < minValue)
                            {
                                string strWarning = string.Format(PVcSettingsPkgStrRes.InvalidStringLengthSmallerThanMinMessage, custPropCurCell.DispName, minValue, maxValue);
                                System.Windows.MessageBox.Show(strWarning, PVcSettingsPkgStrRes.ValidationWarning, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                                if (curCell.Value != null)
                                {
                                    string strValue = curCell.Value.ToString();
                                    if (!string.IsNullOrEmpty(strValue))
                                    {
                                        curCell.OwningColumn.DataGridView.EditingControl.Text = strValue;
                                    }
                                }
                                e.Cancel = true;
                                return;
                            }
                            else if (length > maxValue)
                            {
                                string strWarning = string.Format(PVcSettingsPkgStrRes.InvalidStringLengthLargerThanMaxMessage, custPropCurCell.DispName, minValue, maxValue);
                                System.Windows.MessageBox.Show(strWarning, PVcSettingsPkgStrRes.ValidationWarning, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                                if (curCell.Value != null)
                                {
                                    string strValue = curCell.Value.ToString();
                                    if (!string.IsNullOrEmpty(strValue))
                                    {
                                        curCell.OwningColumn.DataGridView.EditingControl.Text = strValue;
                                    }
                                }
                                e.Cancel = true;
                                return;
                            }
                        }
                        else if (custPropCurCell.ValueType == EnumValueType.XS_UNSIGNEDINT)
                        {
                            int fomattedValuedInt;

                            string msg = string.Empty;
                            if (visualValue != null)
                            {
                                string formatedValue = visualValue.ToString();
                                bool tryParseFlag = int.TryParse(formatedValue, out fomattedValuedInt);

                                // Here valid ends up true when the text fails to parse or falls
                                // outside the range, and true triggers the rejection.
                                bool valid = true;
                                if (tryParseFlag && fomattedValuedInt >= minValue && fomattedValuedInt <= maxValue)
                                {
                                    valid = false;
                                }

                                if (valid)
                                {
                                    msg = string.Format(PVcSettingsPkgStrRes.InvlidWholeNumberMessage, custPropCurCell.DispName, visualValue, minValue, maxValue);
                                    System.Windows.MessageBox.Show(msg, PVcSettingsPkgStrRes.ValidationWarning, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                                    if (curCell.Value != null)
                                    {
                                        string strValue = curCell.Value.ToString();
                                        if (!string.IsNullOrEmpty(strValue))
                                        {
                                            curCell.OwningColumn.DataGridView.EditingControl.Text = strValue;
                                        }
                                    }
                                    e.Cancel = true;
                                    return;
                                }

                            }
                            else
                            {
                                // A null formatted value is rejected with an empty value in the
                                // message, and the edit is cancelled.
                                msg = string.Format(PVcSettingsPkgStrRes.InvlidWholeNumberMessage, custPropCurCell.DispName, string.Empty, minValue, maxValue);

                                System.Windows.MessageBox.Show(msg, PVcSettingsPkgStrRes.ValidationWarning, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                                if (curCell.Value != null)
                                {
                                    string strValue = curCell.Value.ToString();
                                    if (!string.IsNullOrEmpty(strValue))
                                    {
                                        curCell.OwningColumn.DataGridView.EditingControl.Text = strValue;
                                    }
                                }
                                e.Cancel = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// SEQUENCE descriptors are skipped. Others are written at their PropPath inside the given
        /// device token, with the value already synced from the cell.
        /// </summary>
        private void SetValueForDevProperties(DataGridViewRow curRow, CustPropDesc custPropCurCell, ref JToken devJToken)
        {
            // No PropPath in <PropDef ValueType="Sequence">, skip it no need to update grid cell value
            if (custPropCurCell.ValueType != EnumValueType.SEQUENCE)
            {
                CommsConfigWriter.SetDevPropValueByPath(custPropCurCell.PropPath, devJToken, custPropCurCell.Value);
            }
        }

        /// <summary>
        /// To validating by compare controller address to PVc station address
        /// </summary>
        /// <param name="e">Origin event arguments.</param>
        /// <param name="curCell">Current data grid view cell.</param>
        /// <param name="inputInt">New input controller address.</param>
        /// <param name="pvcAddressColName">Column name of the PVc station address.</param>
        private void ValidatingByCompareCtrllerAddrToPVcStationAddr(DataGridViewCellValidatingEventArgs e, DataGridViewCell curCell, int inputInt, string pvcAddressColName)
        {
            DataGridView dgv = curCell.OwningColumn.DataGridView;
            if (dgv.EditingControl == null) return;

            if (IsNameExist(this._pvcSettingGridView, pvcAddressColName))
            {
                int PVcAddrInt;
                bool PVcIntTryParseFlag = int.TryParse(this._pvcSettingGridView.Rows[0].Cells[pvcAddressColName].Value.ToString(), out PVcAddrInt);
                if (PVcIntTryParseFlag && inputInt == PVcAddrInt)
                {
                    string strMsg = string.Format(PVcSettingsPkgStrRes.ControllerAddressConflictStationAddressMessage, PVcAddrInt);
                    System.Windows.MessageBox.Show(strMsg, PVcSettingsPkgStrRes.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                    if (curCell.Value != null)
                    {
                        string tempstr = curCell.Value.ToString();
                        if (!string.IsNullOrEmpty(tempstr))
                        {
                            curCell.OwningColumn.DataGridView.EditingControl.Text = tempstr;
                        }
                    }
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Validates channel edits. It returns straight away if the range check cancelled. MaxNode
        /// must be at least StationAddress and at least the smallest numeric controller ID. A
        /// station column must not exceed MaxNode and must not equal any controller ID.
        /// </summary>
        private void _pvcSettingGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (this._pvcSettingGridView.EditingControl == null) return;

            DataGridViewCell curCell = this._pvcSettingGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];

            // Check if the modified value is fit range
            this.CellValidatingAccordingXMLFile(e, curCell);
            if (e.Cancel)
            {
                return;
            }

            if (e.RowIndex >= 0 && e.ColumnIndex >= 0) //rowIndex >= 0 is necessary,due to Controller RtuAddr was validated
            {
                string colName = this._pvcSettingGridView.Columns[e.ColumnIndex].Name;

                if (colName.Equals("MaxNode")) // After changing MaxNode
                {
                    string strFormatValue = e.FormattedValue.ToString();

                    bool validateStationAddrExists = IsNameExist(this._pvcSettingGridView, "StationAddress");
                    // Without a StationAddress column, a MaxNode edit is not compared with
                    // anything, not even the controller IDs.
                    if (!validateStationAddrExists) return;

                    string validateStationNum = this._pvcSettingGridView.Rows[e.RowIndex].Cells["StationAddress"].Value.ToString();
                    uint nValidateStationNum = uint.Parse(validateStationNum);

                    uint curMaxNodeVal;
                    bool curMaxNodeTryParseFlag = uint.TryParse(strFormatValue, out curMaxNodeVal);
                    if (curMaxNodeTryParseFlag)
                    {
                        if (curMaxNodeVal < nValidateStationNum)
                        {
                            System.Windows.MessageBox.Show(PVcSettingsPkgStrRes.MaxNodeSmallerThanStationAddresMessages, PVcSettingsPkgStrRes.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                            if (curCell.Value != null)
                            {
                                string originIP = curCell.Value.ToString();
                                if (!string.IsNullOrEmpty(originIP))
                                {
                                    this._pvcSettingGridView.EditingControl.Text = originIP;
                                }
                            }
                            e.Cancel = true;
                            return;

                        }
                    }
                    else
                    {
                        // A MaxNode entry that is not an unsigned number skips both comparisons
                        // here.
                        return;
                    }

                    // Check if max node is smaller than controller address.
                    bool controllerAddrColumnExists = IsNameExist(this._controllerGridView, "ID");
                    if (!controllerAddrColumnExists) return;

                    List<int> ctrllersIdList = new List<int>();

                    foreach (DataGridViewRow curRow in this._controllerGridView.Rows)
                    {
                        object cctrllerId = curRow.Cells["ID"].Value;
                        if (cctrllerId != null)
                        {
                            int ctrllerId;
                            bool iCtrllerIdtryParseFlag = int.TryParse(cctrllerId.ToString(), out ctrllerId);
                            if (iCtrllerIdtryParseFlag)
                            {
                                ctrllersIdList.Add(ctrllerId);
                            }
                        }
                    }
                    if (ctrllersIdList.Count > 0)
                    {
                        // After sorting, only the smallest ID is compared. Example: with IDs [5,
                        // 12], a MaxNode of 4 is rejected because 4 < 5.
                        ctrllersIdList.Sort();
                        if (curMaxNodeVal < ctrllersIdList[0])
                        {
                            string strWarning = PVcSettingsPkgStrRes.MaxNodeSmallerThanControllerAddressMessage;
                            System.Windows.MessageBox.Show(strWarning, PVcSettingsPkgStrRes.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                            if (curCell.Value != null)
                            {
                                string originIP = curCell.Value.ToString();
                                if (!string.IsNullOrEmpty(originIP))
                                {
                                    this._pvcSettingGridView.EditingControl.Text = originIP;
                                }
                            }
                            e.Cancel = true;
                            return;
                        }
                    }

                }
                else if (colName.Equals("StationAddress") || colName.Equals("StationNumber")  || colName.Equals("StationId"))
                {
                    // Example: with MaxNode 31, StationAddress 40 is rejected. Even then the
                    // controller comparison below still runs, and a station value equal to
                    // controller ID 3 is rejected with that controller's name.
                    string strFormatValue = e.FormattedValue.ToString();
                    uint stationValInteger;
                    bool stationAddrTryParseFlag = uint.TryParse(strFormatValue, out stationValInteger);

                    if (stationAddrTryParseFlag)
                    {
                        //Check if station addrss is big than max node
                        bool MaxNodeExists = IsNameExist(this._pvcSettingGridView, "MaxNode");

                        if (MaxNodeExists)
                        {
                            string rmaxNode = this._pvcSettingGridView.Rows[e.RowIndex].Cells["MaxNode"].Value.ToString();
                            uint maxNodeInteger = uint.Parse(rmaxNode);
                            if (stationValInteger > maxNodeInteger)
                            {
                                System.Windows.MessageBox.Show(PVcSettingsPkgStrRes.StationAddressLargerThanMaxNodeMessage, PVcSettingsPkgStrRes.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                                if (curCell.Value != null)
                                {
                                    string tempstr = curCell.Value.ToString();
                                    if (!string.IsNullOrEmpty(tempstr))
                                    {
                                        this._pvcSettingGridView.EditingControl.Text = tempstr;
                                    }
                                }
                                e.Cancel = true;
                            }
                        }

                        // Check if station address duplicated with one of controller address
                        // ES211 -> Address; Modbus -> StationNumber; DH485 -> StationId
                        bool controllerAddrColumnExists = IsNameExist(this._controllerGridView, "ID");
                        if (!controllerAddrColumnExists) return;

                        foreach (DataGridViewRow curRow in this._controllerGridView.Rows)
                        {
                            object controllerAddress = curRow.Cells["ID"].Value;
                            if (controllerAddress != null)
                            {
                                int controllerAddr;
                                bool tryParseFlag = int.TryParse(controllerAddress.ToString(), out controllerAddr);

                                if (tryParseFlag)
                                {
                                    if (controllerAddr == stationValInteger)
                                    {
                                        string controllerName = curRow.Cells["Name"].Value.ToString(); //In this case, The Name column implicit exists.
                                        string strMsg = string.Format(PVcSettingsPkgStrRes.StationAddressConflictControllerAddressMessage, stationValInteger, controllerName);
                                        System.Windows.MessageBox.Show(strMsg, PVcSettingsPkgStrRes.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                                        if (curCell.Value != null)
                                        {
                                            string tempstr = curCell.Value.ToString();
                                            if (!string.IsNullOrEmpty(tempstr))
                                            {
                                                this._pvcSettingGridView.EditingControl.Text = tempstr;
                                            }

                                        }
                                        e.Cancel = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Size Changed

        /// <summary>
        /// Keeps the WinForms content sized to the WPF grid. The panel is made 30 pixels taller
        /// than the grid, and the table 20 pixels narrower, with a minimum width of 900. Example:
        /// at an ActualWidth of 800 the table stays 900, the settings grid becomes 775 and the
        /// controller grid 895.
        /// </summary>
        private void Grid_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            this.windowsFormsHost1.Width = this.HostGrid.ActualWidth;
            this.windowsFormsHost1.Height = this.HostGrid.ActualHeight;
            this.WinformPanel.Height = (int)this.HostGrid.ActualHeight + 30;
            this.tableLayoutPanel2.Width = (int)this.HostGrid.ActualWidth - 20;
            if (this.tableLayoutPanel2.Width < 900)
            {
                this.tableLayoutPanel2.Width = 900;
            }
            this._pvcSettingGridView.Width = (int)this.HostGrid.ActualWidth - 25;
            this._controllerGridView.Width = this.tableLayoutPanel2.Width - 5;
        }

        #endregion

        #region Report Print util
        /// <summary>
        /// To get datasets for pvc grid view and controller grid view and other attributes for pvcSettingReportViewer and controllerReportViewer
        /// </summary>
        /// <param name="pvcCommSettingsDS"></param>
        /// <param name="controllerSettingsDS"></param>
        /// <param name="protocol"></param>
        /// <param name="connection"></param>
        /// <param name="pvcReportSettings"></param>
        /// <param name="contReportSettings"></param>
        public void GetCommDataSets(out DataTable pvcCommSettingsDS,
            out DataTable controllerSettingsDS,
            out string protocol,
            out string connection,
            ref ReportSettings pvcReportSettings,
            ref ReportSettings contReportSettings)
        {
            protocol = string.Empty;
            connection = string.Empty;

            #region Get Column data for PVC setting grid view

            pvcCommSettingsDS = new DataTable();

            // Skip the hiden column to avoid exception in pvcReportrViewer.LocalReport.DataSource
            if (_pvcSettingGridView.Visible)
            {
                foreach (DataGridViewColumn col in _pvcSettingGridView.Columns)
                {
                    if (col.Visible)
                    {
                        pvcCommSettingsDS.Columns.Add(col.Name, typeof(string));
                        pvcReportSettings.HeaderText.Add(col.HeaderText);
                        pvcReportSettings.ColumnWidths.Add("1.125in");
                        pvcReportSettings.TextAlign.Add("Left");
                    }
                }

                foreach (DataGridViewRow row in _pvcSettingGridView.Rows)
                {
                    if (!row.IsNewRow)
                    {
                        DataRow newRow = pvcCommSettingsDS.NewRow();
                        for (int i = 0; i < _pvcSettingGridView.Columns.Count; ++i)
                        {
                            if (_pvcSettingGridView.Columns[i].Visible)
                            {
                                // FormattedValue gives what the grid displays, so combo cells give
                                // their display name rather than the stored Value.
                                newRow[i] = row.Cells[i].FormattedValue == null ? string.Empty : row.Cells[i].FormattedValue.ToString();
                                if (newRow[i].ToString().ToUpperInvariant() == "TRUE")
                                {
                                    newRow[i] = PVcSettingsPkgStrRes.True;
                                }
                                if (newRow[i].ToString().ToUpperInvariant() == "FALSE")
                                {
                                    newRow[i] = PVcSettingsPkgStrRes.False;
                                }
                            }
                        }
                        pvcCommSettingsDS.Rows.Add(newRow);
                    }
                }
            }
            else
            {
                pvcCommSettingsDS.Columns.Add("Dummy", typeof(string));
                pvcReportSettings.HeaderText.Add("Dummy");
                pvcReportSettings.ColumnWidths.Add("1.125in");
                pvcReportSettings.TextAlign.Add("Left");
            }

            #endregion

            #region Get Column data for controller grid view

            controllerSettingsDS = new DataTable();

            foreach (DataGridViewColumn col in _controllerGridView.Columns)
            {
                if (col.Visible)
                {
                    controllerSettingsDS.Columns.Add(col.Name, typeof(string));
                    contReportSettings.HeaderText.Add(col.HeaderText);
                    contReportSettings.ColumnWidths.Add("1.125in");
                    contReportSettings.TextAlign.Add("Left");
                }
            }
            foreach (DataGridViewRow row in _controllerGridView.Rows)
            {
                if (!row.IsNewRow)
                {
                    DataRow newRow = controllerSettingsDS.NewRow();
                    for (int i = 0; i < _controllerGridView.Columns.Count; ++i)
                    {
                        if (_controllerGridView.Columns[i].Visible)
                        {
                            newRow[i] = row.Cells[i].FormattedValue == null ? string.Empty : row.Cells[i].FormattedValue.ToString();
                            if (newRow[i].ToString().ToUpper() == "TRUE")
                            {
                                newRow[i] = PVcSettingsPkgStrRes.True;
                            }
                            if (newRow[i].ToString().ToUpper() == "FALSE")
                            {
                                newRow[i] = PVcSettingsPkgStrRes.False;
                            }
                        }
                    }
                    controllerSettingsDS.Rows.Add(newRow);
                }
            }

            #endregion

            // connection starts as the raw choice text. It is replaced by the localized word when
            // the selected driver's Connection is exactly Serial or Ethernet. protocol is the
            // driver's display text, or stays empty when nothing is selected.
            connection = _curChoice;
            DriverPropDesc curDriver = (DriverPropDesc)m_driverComboBox.SelectedItem;
            if (curDriver != null)
            {
                protocol = curDriver.Text;
                if (curDriver.Connection == "Serial")
                {
                    connection = PVcSettingsPkgStrRes.Serial;
                }
                else if (curDriver.Connection == "Ethernet")
                {
                    connection = PVcSettingsPkgStrRes.Ethernet;
                }
            }
        }
        #endregion

        /// <summary>
        /// Force the end edit when selection changed for the case: although grid data may be wrong, there are no validations for the selection.
        /// </summary>

        private void m_driverComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Ending the controller edit first makes a pending cell value commit before the
            // configuration may be replaced.
            this._controllerGridView.EndEdit();

            DriverPropDesc curSelectDriver = (DriverPropDesc)m_driverComboBox.SelectedItem;
            if (curSelectDriver != null)
            {
                // An empty Connection is treated as serial. When the change is not a dummy one,
                // the settings grid is shown before SerialProtocolChanged rebuilds everything.
                if (curSelectDriver.Connection == "Serial" || curSelectDriver.Connection == "")
                {
                    if (!_isSerialComboxDummyClick)
                    {
                        this._pvcSettingGridView.Visible = true;
                        this._promptMessageLabel.Visible = false;


                        SerialProtocolChanged();
                    }
                }
                else if (curSelectDriver.Connection == "Ethernet")
                {
                    // Switching to the driver with this display text, after initialization, asks
                    // for confirmation, with No as the default answer. On No, the removed item is
                    // selected again with both dummy flags raised, so that nested SelectionChanged
                    // does nothing. The flags are then lowered and the handler stops.
                    if (curSelectDriver.Text == "Allen-Bradley CompactLogix" 
                        && m_driverComboBoxInited)
                    {
                        if (System.Windows.MessageBox.Show(PVcSettingsPkgStrRes.CompactLogixSwitchConfirm, 
                            SystemInfo.CurrentApplicationName, 
                            System.Windows.MessageBoxButton.YesNo, 
                            System.Windows.MessageBoxImage.Warning, 
                            System.Windows.MessageBoxResult.No) == System.Windows.MessageBoxResult.No)
                        {
                            _isSerialComboxDummyClick = true;
                            _isEthernetComboxDummyClick = true;
                            m_driverComboBox.SelectedItem = e.RemovedItems[0];
                            _isSerialComboxDummyClick = false;
                            _isEthernetComboxDummyClick = false;
                            return;
                        }
                    }

                    if (!_isEthernetComboxDummyClick)
                    {
                        this.EthernetProtocolChanged();
                    }
                }
            }
        }

        #region Disposing

        /// <summary>
        /// Releases the font and every WinForms control created by this class, plus the host and
        /// panel from the XAML, each one only when it is not null. With disposing false it releases
        /// nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            if (font != null) font.Dispose();
            if (tableLayoutPanel2 != null) tableLayoutPanel2.Dispose();
            if (_promptMessagePanel != null) _promptMessagePanel.Dispose();
            if (_SettingTitlePanel != null) _SettingTitlePanel.Dispose();
            if (_pvcSettingGridView != null) _pvcSettingGridView.Dispose();
            if (_twoButtonPanel != null) _twoButtonPanel.Dispose();
            if (_labelLinePanel != null) _labelLinePanel.Dispose();
            if (_controllerGridView != null) _controllerGridView.Dispose();
            if (_promptMessageLabel != null) _promptMessageLabel.Dispose();
            if (_controllerLabel != null) _controllerLabel.Dispose();
            if (_panelCheckEthernetEncap != null) _panelCheckEthernetEncap.Dispose();
            if (_writeOptiButton != null) _writeOptiButton.Dispose();
            if (_settingTitleLabel != null) _settingTitleLabel.Dispose();
            if (_buttonEtherEncaps != null) _buttonEtherEncaps.Dispose();
            if (label1 != null) label1.Dispose();
            if (_EncapsuCheckBox != null) _EncapsuCheckBox.Dispose();
            if (_addControllerButton != null) _addControllerButton.Dispose();
            if (_deleteControllersButton != null) _deleteControllersButton.Dispose();
            if (line != null) line.Dispose();
            if (line2 != null) line2.Dispose();
            if (_selectedFilePath != null) _selectedFilePath.Dispose();
            if (_showPathTextBox != null) _showPathTextBox.Dispose();
            if (_L1label != null) _L1label.Dispose();
            if (_InfopictureBox != null) _InfopictureBox.Dispose();
            if (_L1Panel != null) _L1Panel.Dispose();
            if (windowsFormsHost1 != null) windowsFormsHost1.Dispose();
            if (WinformPanel != null) WinformPanel.Dispose();
        }

        /// <summary>
        /// Standard dispose pattern: managed cleanup runs through Dispose(true), and finalization
        /// is suppressed for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

    }
}
