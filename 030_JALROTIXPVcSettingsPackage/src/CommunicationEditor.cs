/*
 * A WinForms user control that lets the user pick a serial or Ethernet communication driver and
 * edit that driver's channel and controller settings, keeping a JSON comms configuration in step
 * with two grids. Loading runs InitializeEditor, then the runtime config, then
 * UpdateUIAccordingCommsConfig, then ProtocolChanged and SetupGrid, which build columns from the
 * schema and server-main parsers and fill cells from CommsConfigWriter.CurCommsconfig. Each cell's
 * Tag holds a CustPropDesc carrying its JSON path: CellValueChanged writes edits back through that
 * path, CellFormatting enables or greys cells by model and choice rules, and CellValidating checks
 * ranges and address conflicts. Programmatic control changes raise "dummy click" flags so their
 * event handlers return early, and ResetClickFlag lowers them all afterwards. The add and delete
 * buttons edit the device array and rebuild the controller grid, and GetCommDataSets turns both
 * grids into report tables.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Microsoft.VisualStudio.Shell;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.CommonLibrary.Runtime.SettingsManager;
using JALROTIX.CommonLibrary.Runtime.SystemInfo;
using JALROTIX.PVcReportViewerLibrary;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcSettingsPackage.Communication;
using JALROTIX.PVcSettingsPackage.Communication.CommXmlParser;
using System.Diagnostics;

namespace JALROTIX.PVcSettingsPackage
{
    public partial class CommunicationEditor : System.Windows.Forms.UserControl
    {
        #region fields

        private SchemaParser _schemaParser;
        /// <summary>
        /// Derived from the driver key by SetCurProtocolByDriverKey. It selects which radio button
        /// is checked and which model-dependent rule set CellFormatting applies to the controller
        /// grid.
        /// </summary>
        private EnumCommProtocol _curProtocol;
        /// <summary>
        /// Connection text copied from the DriverPropDesc whose Key matches the driver key. The
        /// code tests it with Contains against the Serial and Ethernet names of EnumChannelChoice
        /// rather than with equality.
        /// </summary>
        private string _curChoice = string.Empty;
        /// <summary>
        /// Created once in the constructor and hosted on the USB/Ethernet tab.
        /// UpdateUSBEthernetSettingUI and InitializeEditor forward to it.
        /// </summary>
        private readonly USBEthernetSettingEditor m_USBEthernetEditor;
        /// <summary>
        /// Created and processed in InitializeEditor and null until then. The combo handlers and
        /// SetCurChoiceByDriverKey depend on InitializeEditor having run first.
        /// </summary>
        private DriverInfoExtractor _driverInfoExtractor;
        /// <summary>
        /// Also created in InitializeEditor. It supplies the serial, device, write-optimization and
        /// encapsulation description lists, and several of those lists are filled with runtime
        /// values in place, so the dialogs opened later see the same objects.
        /// </summary>
        private ServermainParser _servermainParser;
        /// <summary>
        /// True only when the encapsulation box is checked and the schema supports Ethernet
        /// encapsulation. PopulateCustomProperties reads it to hide the flattened
        /// EthernetEncapsulation group, so it must be set before the grids are rebuilt.
        /// </summary>
        private bool _isEtheEncapVisibleInControView;

        /// <summary>
        /// Semicolon-separated paths into the comms JSON, as walked by
        /// CommsConfigReader.GetJTokenByPathNoJArray. The channel path is the parent under which
        /// Serial and the two encapsulation objects are swapped when the checkbox changes.
        /// </summary>
        private const string CHANNEL_PATH = "Project;ChannelList;Channel";
        private const string SERIAL_PATH = "Project;ChannelList;Channel;Serial";
        private const string ENETENCAPS_PATH = "Project;ChannelList;Channel;EthernetEncapsulation";
        private const string UENETENCAPS_PATH = "Project;ChannelList;Channel;UnsolicitedEthernetEncapsulation";
        /// <summary>
        /// Property names as they appear under Channel and under each Device. ENETENCAPS is also
        /// compared with a group property's name in PopulateCustomProperties.
        /// </summary>
        private const string ENETENCAPS = "EthernetEncapsulation";
        private const string UENETENCAPS = "UnsolicitedEthernetEncapsulation";
        /// <summary>
        /// JSON object inserted as the channel's EthernetEncapsulation value when encapsulation is
        /// switched on and the channel has none yet.
        /// </summary>
        private const string SAVE_NETWORKADAPTER_DEFAULT = "{\"NetworkAdapter\":\"Default\"}";

        /// <summary>
        /// Each flag is raised just before the code itself changes the matching control, so that
        /// control's change handler returns without touching the config. ResetClickFlag lowers all
        /// five together once the programmatic update is done.
        /// </summary>
        private bool _isEECheckboxDummyClick = false;
        private bool _isSerialComboxDummyClick = false;
        private bool _isEthernetComboxDummyClick = false;
        private bool _isSerialRdoBtnDummyClick = false;
        private bool _isEthernetRdoBtnDummyClick = false;

        /// <summary>
        /// Set by the CurrentCellDirtyStateChanged handlers when a Protocol or FlowControl combo
        /// (settings grid) or a ModelInfo or Database combo (controller grid) commits. The next
        /// CellFormatting event then re-applies the rules to every cell of the remembered row
        /// instead of only the formatted cell, and clears the update flag.
        /// </summary>
        private int _settingDirtyRow = 0;
        private bool _settingDirtyUpdate = false;
        private int _controllerDirtyRow = 0;
        private bool _controllerDirtyUpdate = false;
        #endregion
        #region constructor

        /// <summary>
        /// The service reference is passed on to the USB/Ethernet editor. InitializeComponent must
        /// run first, because every step below uses controls the designer creates.
        /// </summary>
        public CommunicationEditor(ref ApplicationConfigService appConfigService)
        {
            InitializeComponent();

            //disable dragging rows
            _pvcSettingGridView.AllowUserToResizeRows = false;
            // Row heights stay fixed in both grids; the grids are rebuilt often and keep a single
            // row height.
            _controllerGridView.AllowUserToResizeRows = false;

            // The nested editor is docked to fill its tab page so it resizes with the tab.
            m_USBEthernetEditor = new USBEthernetSettingEditor(ref appConfigService);
            m_USBEthernetEditor.Dock = DockStyle.Fill;
            m_USBEthernetTabPage.Controls.Add(m_USBEthernetEditor);

            // Register Events
            HandleDataGridViewEvents();

            //Subscribe PVcProjectOrganizer Events  
            IPVcPrjOrgService pvcPrjOrgSvcProvider = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            // When the project-organizer service is unavailable, no close or save handlers are
            // subscribed and pending grid edits are left as they are on those events.
            if (pvcPrjOrgSvcProvider != null)
            {
                EventHandler<System.EventArgs> appClosedEventHandler = new EventHandler<EventArgs>(OnApplicationClosed);
                EventHandler<System.EventArgs> appSavedEventHandler = new EventHandler<EventArgs>(OnApplicationSaved);
                pvcPrjOrgSvcProvider.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcApplicationClosed, appClosedEventHandler);
                pvcPrjOrgSvcProvider.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcApplicationSaved, appSavedEventHandler);
            }
        }

        /// <summary>
        /// Close and save both funnel into CleanupDirtyGridData, so an edit in progress does not
        /// survive either event.
        /// </summary>
        private void OnApplicationClosed(object sender, EventArgs args)
        {
            CleanupDirtyGridData();
        }

        private void OnApplicationSaved(object sender, EventArgs args)
        {
            CleanupDirtyGridData();
        }

        /// <summary>
        /// CancelEdit discards the typed but uncommitted text and EndEdit then leaves edit mode, so
        /// the abandoned text is neither validated nor written into the JSON later. Only the
        /// current cell of a grid can be dirty, so one check per grid is enough.
        /// </summary>
        private void CleanupDirtyGridData()
        {
            //Cancel any dirty state before releasing
            if (_pvcSettingGridView.IsCurrentCellDirty)
            {
                _pvcSettingGridView.CancelEdit();
                _pvcSettingGridView.EndEdit();
            }

            if (_controllerGridView.IsCurrentCellDirty)
            {
                _controllerGridView.CancelEdit();
                _controllerGridView.EndEdit();
            }
        }

        /// <summary>
        /// Must run after _schemaParser.Process because it reads the parser's encapsulation flags.
        /// The panel is shown when either kind of encapsulation is supported. The
        /// unsolicited-settings button and the flag that shows EthernetEncapsulation columns also
        /// need the box checked. Example: IsEencaps true, IsUeencaps false and the box checked give
        /// a visible panel, a hidden button and the flag set to true.
        /// </summary>
        private void SetVisibilityOfPanelCheckEthernetEncap() {
            //update ethernet encapsulation checkbox
            _panelCheckEthernetEncap.Visible = _schemaParser.IsEencaps || _schemaParser.IsUeencaps;

            //update view
            _buttonEtherEncaps.Visible = _EncapsuCheckBox.Checked && _schemaParser.IsUeencaps;
            _isEtheEncapVisibleInControView = _EncapsuCheckBox.Checked && _schemaParser.IsEencaps;
        }

        /// <summary>
        /// Wires the handlers the designer does not: formatting rules, data-error logging and the
        /// early commit of combo edits. It is called once from the constructor; a second call would
        /// attach every handler twice.
        /// </summary>
        private void HandleDataGridViewEvents()
        {
            _pvcSettingGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(_pvcSettingGridView_CellFormatting);
            _controllerGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(_controllerGridView_CellFormatting);
            _controllerGridView.DataError += new DataGridViewDataErrorEventHandler(_controllerGridView_DataError);
            _pvcSettingGridView.DataError += new DataGridViewDataErrorEventHandler(_pvcSettingGridView_DataError);
            _pvcSettingGridView.CurrentCellDirtyStateChanged += new EventHandler(_pvcSettingGridView_CurrentCellDirtyStateChanged);
            _controllerGridView.CurrentCellDirtyStateChanged += new EventHandler(_controllerGridView_CurrentCellDirtyStateChanged);
        }
        #endregion

        #region public methods

        /// <summary>
        /// Forwards to the nested USB/Ethernet editor.
        /// </summary>
        public void UpdateUSBEthernetSettingUI()
        {
            m_USBEthernetEditor.UpdateUI();
        }

        /// <summary>
        /// Loads everything, and does nothing when the project-organizer service is unavailable.
        /// Order matters here. The XML parsers must run before the combo boxes are bound, because
        /// their driver lists are the data sources. Both combos must be bound before the runtime
        /// config selects a driver by key.
        /// </summary>
        public void InitializeEditor()
        {
            PlatformTypeEnum plaformType = PlatformTypeEnum.UNKNOWN;
            IPVcPrjOrgService pvcPrjOrgSvcProvider = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (pvcPrjOrgSvcProvider != null)
            {
                ApplicationInfo appInfo;
                pvcPrjOrgSvcProvider.GetCurrentApplicationInfo(out appInfo);
                plaformType = appInfo.PlatformInfo.PlatformType;
                m_TerminalImage.Image = appInfo.PlatformInfo.PlatformImageLarge;
                // The tab caption shows Ethernet only when the platform reports Ethernet support.
                m_USBEthernetTabPage.Text = appInfo.PlatformInfo.SupportsEthernet ?
                                            string.Concat("USB/", PVcSettingsPkgStrRes.Ethernet) :
                                            "USB";
                m_USBEthernetEditor.InitializeEditor();

                //load servermain.xml content
                _servermainParser = new ServermainParser();
                _servermainParser.Process();

                //load drivers.xml content
                _driverInfoExtractor = new DriverInfoExtractor();
                _driverInfoExtractor.Process();

                // Binding a data source and setting SelectedIndex raise SelectedIndexChanged. The
                // flag makes that handler return, so binding does not reset the comms config to
                // the first driver's defaults. SelectedIndex 0 needs a non-empty driver list.
                _isSerialComboxDummyClick = true;
                _serialComboBox.DataSource = _driverInfoExtractor.DriversSerial;
                _serialComboBox.DisplayMember = "Text";	// the Text to be displayed
                _serialComboBox.ValueMember = "Key";	// the value to be used as the selected value
                _serialComboBox.SelectedIndex = 0;

                _isEthernetComboxDummyClick = true;
                _ethernetComboBox.DataSource = _driverInfoExtractor.DriversEthernet;
                _ethernetComboBox.DisplayMember = "Text";	// the Text to be displayed
                _ethernetComboBox.ValueMember = "Key";	// the value to be used as the selected value
                _ethernetComboBox.SelectedIndex = 0;

                // Loads the config from the runtime and, on success, rebuilds the UI from it.
                GetSettingConfigFromRuntime();

                // The rebuild path lowers the flags itself, but a failed runtime load skips it, so
                // the flags are lowered here in every case.
                ResetClickFlag();
            }
        }

        /// <summary>
        /// Reads the runtime config through CommsConfigReader. On failure the UI keeps the drivers
        /// the combos were bound to.
        /// </summary>
        private void GetSettingConfigFromRuntime()
        {
            bool ret = CommsConfigReader.GetCommsConfigFromRuntime();
            if (ret)
            {
                UpdateUIAccordingCommsConfigReader();
            }
        }

        /// <summary>
        /// Used by the load button after confirmation. It follows the same path as the runtime load
        /// but reads the last saved config.
        /// </summary>
        private void LoadLastSavedCommsConfig()
        {
            bool ret = CommsConfigReader.LoadLastSavedCommsConfig();
            if (ret)
            {
                UpdateUIAccordingCommsConfigReader();
            }
        }

        /// <summary>
        /// Refreshes the UI from the reader's current config, then marks the writer as not dirty,
        /// because loading a config is not a user edit.
        /// </summary>
        private void UpdateUIAccordingCommsConfigReader()
        {
            UpdateUIAccordingCommsConfig(CommsConfigReader.CurCommsConfig);
            CommsConfigWriter.IsConfigDirtyChanged = false;
        }

        /// <summary>
        /// Central rebuild from a JSON config string; a null or empty string changes nothing. The
        /// steps run in order: read the driver key, derive the protocol (possibly falling back to a
        /// default config), derive the connection choice, check the matching radio button and
        /// select the combo entry, store the config in the writer, sync the encapsulation box, and
        /// finally let ProtocolChanged rebuild the grids from the stored config.
        /// </summary>
        private void UpdateUIAccordingCommsConfig(string commsConfig)
        {
            if (!string.IsNullOrEmpty(commsConfig))
            {
                // The value is read as JSON text. Stripping the quotes turns a key written as
                // "\"df1\"" into df1, which is the form the Contains tests and the combo's
                // SelectedValue expect.
                string driverKey = CommsConfigReader.GetValueByPropertyName("KepwareDriverKey", commsConfig);
                //remove double quotation from the driver key
                CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref driverKey);

                // Both arguments are passed by reference because an unrecognised key is replaced
                // with the df1 key and with a freshly initialised config for that key.
                SetCurProtocolByDriverKey(ref driverKey, ref commsConfig);

                SetCurChoiceByDriverKey(driverKey);

                // The six serial protocols check the Serial radio button and select the driver in
                // the serial combo. The flags are raised first, so neither the radio handler nor
                // the combo handler starts a protocol change that would reinitialise the config.
                if (_curProtocol == EnumCommProtocol.DF1 ||
                    _curProtocol == EnumCommProtocol.AB_DH485 ||
                    _curProtocol == EnumCommProtocol.MODBUS ||
                    _curProtocol == EnumCommProtocol.MODBUS_ASCII ||
                    _curProtocol == EnumCommProtocol.MODBUS_UNSOLICITED ||
                    _curProtocol == EnumCommProtocol.AB_MICRO800_SERIAL)
                {
                    _isSerialRdoBtnDummyClick = true;
                    m_SerialRdoBtn.Checked = true;
                    _serialComboBox.Enabled = true;
                    _ethernetComboBox.Enabled = false;
                    _isSerialComboxDummyClick = true;
                    _serialComboBox.SelectedValue = driverKey;
                }

                else if (_curProtocol == EnumCommProtocol.AB_ETHERNET ||
                         _curProtocol == EnumCommProtocol.CONTROLLOGIX_ETHERNET ||
                         _curProtocol == EnumCommProtocol.COMPACTLOGIX_ETHERNET ||
                         _curProtocol == EnumCommProtocol.MODBUS_ETHERNET ||
                         _curProtocol == EnumCommProtocol.AB_MICRO800_ETHERNET)
                {
                    // The Ethernet protocols mirror the serial branch. A protocol in neither list
                    // leaves the radio buttons and combos as they were.
                    _isEthernetRdoBtnDummyClick = true;
                    m_EthernetRdoBtn.Checked = true;
                    _serialComboBox.Enabled = false;
                    _ethernetComboBox.Enabled = true;
                    _isEthernetComboxDummyClick = true;
                    _ethernetComboBox.SelectedValue = driverKey;
                }

                //update current comms config
                CommsConfigWriter.CurCommsconfig = commsConfig;

                // Only serial drivers can be encapsulated. The box is checked when the JSON has no
                // Serial section, and the dummy flag stops the box's handler from editing the JSON
                // again.
                if (_curChoice.Contains(EnumChannelChoice.Serial.ToString()))
                {
                    _isEECheckboxDummyClick = true;
                    _EncapsuCheckBox.Checked = !CommsConfigReader.SerialIsContainedInJson();
                }

                // ProtocolChanged reads CommsConfigWriter.CurCommsconfig, which was assigned just
                // above, so the grids show this config.
                ProtocolChanged();
                ResetClickFlag();
            }
        }

        /// <summary>
        /// Lowers every dummy-click flag. It is called after each programmatic batch of control
        /// changes, so later user clicks are handled normally.
        /// </summary>
        private void ResetClickFlag()
        {
            _isSerialComboxDummyClick = false;
            _isEthernetComboxDummyClick = false;
            _isEECheckboxDummyClick = false;
            _isSerialRdoBtnDummyClick = false;
            _isEthernetRdoBtnDummyClick = false;
        }

        /// <summary>
        /// Maps a driver key to a protocol with substring tests in a fixed order, and that order
        /// settles overlaps. Plain MODBUS needs an exact match, so longer modbus keys fall through
        /// to later branches. Example: "modbus_ethernet" fails Equals("modbus"), fails the ascii
        /// and unsolicited tests, and becomes MODBUS_ETHERNET. Any key containing "df1" becomes DF1
        /// before anything else is tried.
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
            else if (driverKey.Contains("allenbradley_micro800_ethernet"))
            {
                _curProtocol = EnumCommProtocol.AB_MICRO800_ETHERNET;
            }
            else
            {
                // Unknown or empty keys fall back to DF1. Through the ref parameters, the key is
                // rewritten and the caller's config is replaced with a default df1 config.
                _curProtocol = EnumCommProtocol.DF1;
                driverKey = "df1";
                CommsConfigWriter.InitializeCommsConfig(driverKey);
                commsConfig = CommsConfigWriter.CurCommsconfig;
            }
        }

        /// <summary>
        /// Sets _curChoice to the Connection of the driver whose Key equals driverKey exactly.
        /// Serial drivers are scanned after Ethernet ones, so a key found in both lists ends with
        /// the serial connection. A key found in neither leaves the previous choice in place.
        /// </summary>
        private void SetCurChoiceByDriverKey(string driverKey)
        {
            // set curChoice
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

        /// <summary>
        /// Forces a repaint of the driver tab page whenever it is resized.
        /// </summary>
        private void m_DriverTabPage_Resize(object sender, System.EventArgs e)
        {
            m_DriverTabPage.Refresh();
        }

        /// <summary>
        /// Same repaint on resize for the USB/Ethernet tab page.
        /// </summary>
        private void m_USBEthernetTabPage_Resize(object sender, System.EventArgs e)
        {
            m_USBEthernetTabPage.Refresh();
        }

        /// <summary>
        /// Handles a user selection of a serial driver and ignores selections the code makes
        /// itself.
        /// </summary>
        private void _serialComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (_isSerialComboxDummyClick)
                return;

            SerialProtocolChanged();
        }

        /// <summary>
        /// Switching the serial driver always starts from that driver's default config. The
        /// encapsulation box is cleared under its dummy flag, so its handler does not edit the
        /// JSON. The writer is then reinitialised with the new key, and protocol, choice and grids
        /// are rebuilt from it. Edits made for the previous driver are discarded.
        /// </summary>
        private void SerialProtocolChanged()
        {
            _isEECheckboxDummyClick = true;
            _EncapsuCheckBox.Checked = false;

            object selection = _serialComboBox.SelectedValue;
            string driverKey = GetDriverKeyBySlectedValue(selection);

            CommsConfigWriter.InitializeCommsConfig(driverKey.Trim());
            string commConfig = CommsConfigWriter.CurCommsconfig;

            SetCurProtocolByDriverKey(ref driverKey, ref commConfig);

            SetCurChoiceByDriverKey(driverKey);

            ProtocolChanged();
            ResetClickFlag();
        }

        /// <summary>
        /// SelectedValue is either the bound DriverPropDesc item itself or the value of its Key
        /// member, depending on whether ValueMember is in effect. Both forms yield the key string.
        /// </summary>
        private string GetDriverKeyBySlectedValue(object selection)
        {
            string driverKey;
            if (selection.GetType() == typeof(DriverPropDesc))
            {
                DriverPropDesc driver = (DriverPropDesc)selection;
                driverKey = driver.Key;
            }
			else
			{
                driverKey = selection.ToString();
			}
            return driverKey;
        }

        /// <summary>
        /// Rebuilds everything that depends on the protocol. The schema parser is recreated and
        /// processed first, because visibility, the connect-timeout setting and column setup all
        /// read its flags. Write-optimization values are refreshed in place from the current config
        /// so their dialog shows them. Unsolicited encapsulation values are refreshed only while
        /// that mode is active. SetupGrid runs last, after every flag it reads has been set.
        /// </summary>
        private void ProtocolChanged()
        {
            _schemaParser = new SchemaParser(_curProtocol);

            _controllerLabel.Text = (_curProtocol == EnumCommProtocol.MODBUS_UNSOLICITED) ?
                                            PVcSettingsPkgStrRes.ControllerLabelModbusUnsolicited :
                                            PVcSettingsPkgStrRes.ControllerLabelNormal;

            _schemaParser.Process();

            // The add and delete buttons are hidden only for MODBUS_UNSOLICITED, which also gets
            // its own controller label above.
            _twoButtonPanel.Visible = !(_curProtocol == EnumCommProtocol.MODBUS_UNSOLICITED);

            bool channelPropsNoConfig = _schemaParser.IsChannelPropsNoConfig;
            // When the schema says channel properties need no configuration, the settings grid is
            // replaced by the prompt label. SetupChannelPropGrid can also switch to the prompt
            // when no columns result.
            _promptMessageLabel.Visible = channelPropsNoConfig;
            _pvcSettingGridView.Visible = !channelPropsNoConfig;

            SetVisibilityOfPanelCheckEthernetEncap();

            CommsConfigReader.FillRTValuesInCustPropDesc(ref _servermainParser.WriteOptimizationsProps, CommsConfigWriter.CurCommsconfig);
            if (_EncapsuCheckBox.Checked && _schemaParser.IsUeencaps)
            {
                CommsConfigReader.FillRTValuesInCustPropDesc(ref _servermainParser.UnsolicitedEthernetEncapsulationProps, CommsConfigWriter.CurCommsconfig);
            }

            SetSchemaParserEnableConnectTimeOut();
            SetupGrid();
        }

        /// <summary>
        /// Sets the static SchemaParser.EnableConnectTimeOut, which is shared by every parser
        /// instance. For protocols that support any encapsulation the value follows the checkbox:
        /// the EE flags when it is checked, the normal flags otherwise. Protocols without
        /// encapsulation always use the normal flags. It is called from ProtocolChanged and from
        /// the checkbox handler so it tracks the box.
        /// </summary>
        private void SetSchemaParserEnableConnectTimeOut()
        {
            bool targetValue = false;
            if (_schemaParser.IsEencaps || _schemaParser.IsUeencaps)
            {
                if (_EncapsuCheckBox.Checked)
                {
                    targetValue =_schemaParser.EnableConnectTimeOutInEEFlags;
                }
                else
                {
                    targetValue = _schemaParser.EnableConnectTimeOutInFlags;
                }
            }
            else
            {
                targetValue = _schemaParser.EnableConnectTimeOutInFlags;
            }
            SchemaParser.EnableConnectTimeOut = targetValue;
        }

        /// <summary>
        /// Handles a user selection of an Ethernet driver and ignores selections the code makes
        /// itself.
        /// </summary>
        private void _ethernetComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (_isEthernetComboxDummyClick)
                return;

            EthernetProtocolChanged();
        }

        /// <summary>
        /// Same steps as SerialProtocolChanged, for the Ethernet combo. The encapsulation box is
        /// cleared because only serial choices use it.
        /// </summary>
        private void EthernetProtocolChanged()
        {
            _isEECheckboxDummyClick = true;
            _EncapsuCheckBox.Checked = false;

            object selection = _ethernetComboBox.SelectedValue;
            string driverKey = GetDriverKeyBySlectedValue(selection);

            CommsConfigWriter.InitializeCommsConfig(driverKey.Trim());

            string commConfig = CommsConfigWriter.CurCommsconfig;
            SetCurProtocolByDriverKey(ref driverKey, ref commConfig);
            SetCurChoiceByDriverKey(driverKey);

            ProtocolChanged();
            ResetClickFlag();
        }

        /// <summary>
        /// The channel grid is rebuilt only when the schema needs channel settings; the controller
        /// grid is always rebuilt.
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
        /// A combo cell normally commits only when the user leaves it. Committing on the
        /// dirty-state change makes CellValueChanged fire as soon as a Protocol or FlowControl
        /// entry is picked. The row is remembered so the next CellFormatting re-applies the rules
        /// to the whole row, because other cells in it depend on these two values.
        /// </summary>
        private void _pvcSettingGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridViewCell curCell = _pvcSettingGridView.CurrentCell;
            int row = curCell.RowIndex;

            if ((_pvcSettingGridView.Columns[curCell.ColumnIndex].Name == "Protocol" ||
                _pvcSettingGridView.Columns[curCell.ColumnIndex].Name == "FlowControl") &&
                (_pvcSettingGridView.IsCurrentCellDirty))
            {
                _pvcSettingGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
                _settingDirtyUpdate = true;
                _settingDirtyRow = row;
            }
        }

        /// <summary>
        /// Same early commit for ModelInfo and Database, whose values decide which controller cells
        /// are enabled.
        /// </summary>
        private void _controllerGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridViewCell curCell = _controllerGridView.CurrentCell;
            int row = curCell.RowIndex;

            if ((_controllerGridView.Columns[curCell.ColumnIndex].Name == "ModelInfo" ||
                _controllerGridView.Columns[curCell.ColumnIndex].Name == "Database") &&
                (_controllerGridView.IsCurrentCellDirty))
            {
                _controllerGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
                _controllerDirtyUpdate = true;
                _controllerDirtyRow = row;
            }
        }

        /// <summary>
        /// Builds the single-row channel grid. Serial columns come first, but only for a serial
        /// choice without encapsulation. The schema's channel columns follow, and then the row is
        /// filled. PopulateCustomProperties skips names that already have a column, so a name
        /// present in both lists gets one column described by the serial entry.
        /// </summary>
        private void SetupChannelPropGrid()
        {
            _pvcSettingGridView.Rows.Clear();
            _pvcSettingGridView.Columns.Clear();
            _pvcSettingGridView.AllowUserToAddRows = false;
            _pvcSettingGridView.AllowUserToDeleteRows = false;

            //get DriverProperties
            List<CustPropDesc> customSerialProperties = new List<CustPropDesc>();
            List<CustPropDesc> serialProp = _servermainParser.SerialProps;
            bool hasSerial = _curChoice.Contains(EnumChannelChoice.Serial.ToString()) && !_EncapsuCheckBox.Checked;
            if (hasSerial)
                PopulateCustomProperties(_pvcSettingGridView, serialProp, customSerialProperties);
            
            //get ChannelPorperty
            List<CustPropDesc> customChannelProperties = new List<CustPropDesc>();
            List<CustPropDesc> channelProps = _schemaParser.CustChannelProperties;
            PopulateCustomProperties(_pvcSettingGridView, channelProps, customChannelProperties);
                        
            // The row exists only when some column was added; otherwise defRow stays null and the
            // grid gives way to the prompt. Both fill loops below are then empty, because
            // hasSerial is false and customChannelProperties has no items.
            DataGridViewRow defRow = null;
            if (hasSerial ||  customChannelProperties.Count > 0)
            {
                int rowIndex = _pvcSettingGridView.Rows.Add();
                defRow = _pvcSettingGridView.Rows[rowIndex];
            }
            else
            {
                _promptMessageLabel.Visible = true;
                _pvcSettingGridView.Visible = false;
            }
            
            //populate Values
            if (hasSerial)
            {
                foreach (CustPropDesc custProp in customSerialProperties)
                {
                    FillValueForChannelProperties(defRow, custProp);
                }
            }            

            foreach (CustPropDesc custProp in customChannelProperties)
            {
                // A protocol-choice property stores its active branch name at
                // PropPath;xs-choice;value. The first enum entry whose Value text occurs in that
                // string sets the combo. Sub-properties whose Tag occurs in it become editable and
                // get their JSON values; the others show their defaults read-only. Example: a
                // choice string containing B selects enum value B and enables the sub-properties
                // tagged B. Matching is by substring, so list order decides when one value is
                // contained in another.
                if (custProp.DispStyle == EnumDisplayStyle.PROTOCOL_CHOICE)
                {
                    string key = custProp.Name;
                    string pp = custProp.PropPath + ";xs-choice;value";
                    string choice = CommsConfigReader.GetValueByPropertyPath(pp, CommsConfigWriter.CurCommsconfig);

                    foreach (EnumPropDef eenp in custProp.EnumList)
                    {
                        if (choice.Contains(eenp.Value.ToString()))
                        {
                            defRow.Cells[key].Value = eenp.Value;
                            break;
                        }
                    }
                    List<CustPropDesc> displayProperties = new List<CustPropDesc>();
                    foreach (CustPropDesc sub in custProp.SubProperties)
                    {
                        if (choice.Contains(sub.Tag.ToString()))
                        {
                            defRow.Cells[sub.Name].ReadOnly = false;
                            displayProperties.Add(sub);
                        }
                        else
                        {
                            defRow.Cells[sub.Name].Value = GetObjectValueOfString(sub);
                            defRow.Cells[sub.Name].ReadOnly = true;
                        }
                    }

                    // The combo cell's Tag gets the description from InitializeCustPropDesc, so
                    // CellValueChanged and the choice rules can reach PropPath and SubProperties.
                    CustPropDesc custPropTag;
                    CommsConfigReader.InitializeCustPropDesc(custProp, out custPropTag);
                    defRow.Cells[key].Tag = custPropTag;

                    foreach (CustPropDesc custPropCurCell in displayProperties)
                    {
                        FillValueForChannelProperties(defRow, custPropCurCell);
                    }
                }
                else
                {
                    FillValueForChannelProperties(defRow, custProp);
                }
            }
        }

        /// <summary>
        /// Fills one cell and sets its Tag. SEQUENCE properties show an empty cell, and their
        /// description is filled with runtime values instead. Other properties read the value at
        /// PropPath. When a value is present, it is converted for display by value type and stored
        /// without quotes in custProp.Value. When it is absent, the cell keeps its value but still
        /// gets a Tag, so a later edit can be written back.
        /// </summary>
        private void FillValueForChannelProperties(DataGridViewRow defRow, CustPropDesc custProp)
        {
            String key = custProp.Name;

            if (custProp.ValueType == EnumValueType.SEQUENCE)
            {
                defRow.Cells[key].Value = "";
                CommsConfigReader.FillRTValuesInCustPropDesc(ref custProp, CommsConfigWriter.CurCommsconfig);
                defRow.Cells[custProp.Name].Tag = custProp;
            }
            else
            {
                // propPath is no prefix Project;ChannelList;Channel;

                string tempJsonValuePC = CommsConfigReader.GetValueByPropertyPath(custProp.PropPath, CommsConfigWriter.CurCommsconfig);
                if (!string.IsNullOrEmpty(tempJsonValuePC))
                {
                    defRow.Cells[key].Value = GetObjectValueOfString(tempJsonValuePC, custProp);
                    CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref tempJsonValuePC);
                    // store the value
                    custProp.Value = tempJsonValuePC;
                }
                CustPropDesc custPropTag;
                CommsConfigReader.InitializeCustPropDesc(custProp, out custPropTag);
                defRow.Cells[key].Tag = custPropTag;
            }
        }

        /// <summary>
        /// Rebuilds the controller grid from scratch: standard device columns first, then the
        /// schema's custom ones, then one row per device in the config. It is called after every
        /// add, delete and protocol change.
        /// </summary>
        private void SetupDevPropGrid()
        {
            _controllerGridView.Rows.Clear();
            _controllerGridView.Columns.Clear();
            _controllerGridView.AllowUserToAddRows = false;
            _controllerGridView.AllowUserToDeleteRows = false;

            //get DeviceProperties
            List<CustPropDesc> customDevProperties = new List<CustPropDesc>();
            List<CustPropDesc> deviceProps = _servermainParser.DeviceProps;
            PopulateCustomProperties(_controllerGridView, deviceProps, customDevProperties);
            
            //get CustomDeviceProperties
            List<CustPropDesc> customCustomDevProperties = new List<CustPropDesc>();
            List<CustPropDesc> customDeviceProps = _schemaParser.CustDevProperties;
            PopulateCustomProperties(_controllerGridView, customDeviceProps, customCustomDevProperties);           

            // Row i is filled from device i. CellValueChanged, the draw helpers and the delete
            // button index the device array by grid row, which lines up only while every device
            // yields a row; a device whose JSON string is empty gets none.
            int devicesNum = CommsConfigReader.GetDevicesNum();
            for (int i = 0; i < devicesNum; ++i)
            {
                string jsonStrDevice = CommsConfigReader.GetJsonStrOfDeviceByIndex(i);
                if (!string.IsNullOrEmpty(jsonStrDevice))
                {
                    // create a row
                    int rowIndex = _controllerGridView.Rows.Add();
                    DataGridViewRow defRow = _controllerGridView.Rows[rowIndex];

                    foreach (CustPropDesc custProp in customDevProperties)
                    {
                        FillValueForDevProperties(jsonStrDevice, defRow, custProp);
                    }

                    foreach (CustPropDesc custProp in customCustomDevProperties)
                    {
                        // Same protocol-choice handling as in the channel grid, but reading this
                        // device's JSON string.
                        if (custProp.DispStyle == EnumDisplayStyle.PROTOCOL_CHOICE)
                        {
                            string key = custProp.Name;
                            string pp = custProp.PropPath + ";xs-choice;value";
                            string choice = CommsConfigReader.GetDevPropValueByPath(pp, jsonStrDevice);

                            foreach (EnumPropDef eenp in custProp.EnumList)
                            {
                                if (choice.Contains(eenp.Value.ToString()))
                                {
                                    defRow.Cells[key].Value = eenp.Value;
                                    break;
                                }
                            }
                            List<CustPropDesc> displayProperties = new List<CustPropDesc>();
                            foreach (CustPropDesc sub in custProp.SubProperties)
                            {
                                if (choice.Contains(sub.Tag.ToString()))
                                {
                                    defRow.Cells[sub.Name].ReadOnly = false;
                                    displayProperties.Add(sub);
                                }
                                else
                                {
                                    defRow.Cells[sub.Name].Value = GetObjectValueOfString(sub);
                                    defRow.Cells[sub.Name].ReadOnly = true;
                                }
                            }

                            CustPropDesc custPropTag;
                            CommsConfigReader.InitializeCustPropDesc(custProp, out custPropTag);
                            defRow.Cells[key].Tag = custPropTag;

                            foreach (CustPropDesc custPropCurCell in displayProperties)
                            {
                                FillValueForDevProperties(jsonStrDevice, defRow, custPropCurCell);
                            }
                        }
                        else
                        {
                            FillValueForDevProperties(jsonStrDevice, defRow, custProp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Device counterpart of FillValueForChannelProperties, reading from the device's JSON
        /// string. A SEQUENCE named SLCModule does not read per-device values: its cell shares the
        /// description stored on the column's Tag when the column was created. Other sequences get
        /// a description filled from this device.
        /// </summary>
        private void FillValueForDevProperties(string devStr, DataGridViewRow defRow, CustPropDesc custProp)
        {
            String key = custProp.Name;

            if (custProp.ValueType == EnumValueType.SEQUENCE)
            {
                if (!key.Equals("SLCModule"))
                {
                    defRow.Cells[key].Value = "";
                    CustPropDesc custPropTag = CommsConfigReader.FillDevRTValuesInCustPropDesc(custProp, devStr);
                    defRow.Cells[custProp.Name].Tag = custPropTag;
                }
                else
                {
                    defRow.Cells[custProp.Name].Tag = _controllerGridView.Columns[custProp.Name].Tag;
                }
            }
            else
            {
                // propPath is no prefix Project;ChannelList;Channel;Device;
                string tempJsonValuePC = CommsConfigReader.GetDevPropValueByPath(custProp.PropPath, devStr);
                if (!string.IsNullOrEmpty(tempJsonValuePC))
                {
                    defRow.Cells[key].Value = GetObjectValueOfString(tempJsonValuePC, custProp);
                    CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref tempJsonValuePC);
                    // store the value
                    custProp.Value = tempJsonValuePC;
                }
                CustPropDesc custPropTag;
                CommsConfigReader.InitializeCustPropDesc(custProp, out custPropTag);
                defRow.Cells[key].Tag = custPropTag;
            }
        }

        /// <summary>
        /// Converts the description's DefaultValue for display. Booleans become true when the text
        /// contains "true" or "True". Unsigned ints go through Convert.ChangeType. Strings and
        /// other types keep the raw text, and an empty default is returned unchanged. Examples:
        /// "True" gives true, "TRUE" gives false, "12" gives 12u, and "-1" or "abc" makes
        /// Convert.ChangeType throw.
        /// </summary>
        private object GetObjectValueOfString(CustPropDesc custProp)
        {
            object obj = custProp.DefaultValue;
            if (!string.IsNullOrEmpty(custProp.DefaultValue))
            {
                Type valueType = null;
                var en = custProp.ValueType;
                if (!en.Equals(EnumValueType.NONE))
                {
                    if (en == EnumValueType.XS_STRING)
                    {
                        valueType = typeof(string);
                    }
                    else if (en == EnumValueType.XS_BOOLEAN)
                    {
                        valueType = typeof(bool);
                    }
                    else if (en == EnumValueType.XS_UNSIGNEDINT)
                    {
                        valueType = typeof(uint);
                    }
                }
                if (valueType != null)
                {
                    if (valueType.Equals(typeof(bool)))
                    {
                        bool boolValue = (custProp.DefaultValue.Contains("true") || custProp.DefaultValue.Contains("True"));
                        obj = boolValue;
                    }
                    else
                    {
                        obj = Convert.ChangeType(custProp.DefaultValue, valueType);
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Same conversion for a value read from the JSON, applied after its quotes are stripped;
        /// for example, a quoted 1 with XS_UNSIGNEDINT becomes 1u.
        /// </summary>
        private object GetObjectValueOfString(string str, CustPropDesc custProp)
        {
            CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref str);
            object obj = str;
            if (!string.IsNullOrEmpty(str))
            {
                Type valueType = null;
                var en = custProp.ValueType;
                if (!en.Equals(EnumValueType.NONE))
                {
                    if (en == EnumValueType.XS_STRING)
                    {
                        valueType = typeof(string);
                    }
                    else if (en == EnumValueType.XS_BOOLEAN)
                    {
                        valueType = typeof(bool);
                    }
                    else if (en == EnumValueType.XS_UNSIGNEDINT)
                    {
                        valueType = typeof(uint);
                    }
                }
                if (valueType != null)
                {
                    if (valueType.Equals(typeof(bool)))
                    {
                        bool boolValue = (str.Contains("true") || str.Contains("True"));
                        obj = boolValue;
                    }
                    else
                    {
                        obj = Convert.ChangeType(str, valueType);
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Recursively turns property descriptions into grid columns and appends, in column order,
        /// the descriptions whose values the caller must fill. A name that already has a column is
        /// skipped, which keeps duplicates out and lets the first list that mentions a name win.
        /// FLATTEN groups inline their sub-properties. POPUP_PANEL and POPUP_GRID groups become
        /// read-only button columns. PROTOCOL_CHOICE groups become a combo column plus one column
        /// per sub-property. Non-group properties become simple columns.
        /// </summary>
        protected void PopulateCustomProperties(DataGridView propGridView, List<CustPropDesc> custProperties, List<CustPropDesc> displayProperties)
        {
            foreach (CustPropDesc custProp in custProperties)
            {
                String custName = custProp.Name;
                if (IsNameExist(propGridView, custName))
                {
                    continue;
                }
                // Replaces the list on the shared description itself, so ModelInfo keeps the
                // schema's valid types for every later grid as well.
                if (custProp.Name.Equals("ModelInfo"))
                {    
                    custProp.EnumList = _schemaParser.GetValidTypes();
                }

                if (custProp.IsGroupProperty)
                {
                    // The group gets no column and is not added to displayProperties; only its
                    // sub-properties are. The EthernetEncapsulation group is inlined only while
                    // encapsulation columns are shown.
                    if (custProp.DispStyle == EnumDisplayStyle.FLATTEN)
                    {
                        List<CustPropDesc> subProperties = custProp.SubProperties;
                        bool visible = true;
                        if (custName.Equals(ENETENCAPS) && (!_isEtheEncapVisibleInControView))
                        {
                            visible = false;
                        }
                        if (visible)
                        {
                            PopulateCustomProperties(propGridView, subProperties, displayProperties);
                        }
                    }
                    else if (custProp.DispStyle == EnumDisplayStyle.POPUP_PANEL)
                    {
                        // The Timing and AutoDemotion panels appear only when the schema reports
                        // them. These columns carry the description itself as their Tag.
                        bool visible = true;
                        if (custProp.Name.Equals("Timing") && !_schemaParser.HasTiming)
                        {
                            visible = false;
                        }
                        if (custProp.Name.Equals("AutoDemotion") && !_schemaParser.HasAutoDem)
                        {
                            visible = false;
                        }

                        if (visible)
                        {
                            DataGridViewModalButtonColumn buttonColumn = new DataGridViewModalButtonColumn();
                            buttonColumn.Name = custName;
                            buttonColumn.HeaderText = custProp.DispName;
                            buttonColumn.Width = 80;
                            buttonColumn.MinimumWidth = 80;
                            int nameIndex = propGridView.Columns.Add(buttonColumn);
                            // Button columns are made read-only so their cells cannot be typed
                            // into.
                            propGridView.Columns[nameIndex].ReadOnly = true;
                            buttonColumn.Tag = custProp;

                            displayProperties.Add(custProp);
                        }
                    }
                    else if (custProp.DispStyle == EnumDisplayStyle.POPUP_GRID)
                    {
                        // POPUP_GRID columns are always shown. Their Tag is the description from
                        // InitializeCustPropDesc, which FillValueForDevProperties reuses for
                        // SLCModule cells.
                        DataGridViewModalButtonColumn buttonColumn = new DataGridViewModalButtonColumn();
                        buttonColumn.Name = custName;
                        buttonColumn.HeaderText = custProp.DispName;
                        buttonColumn.Width = 80;
                        buttonColumn.MinimumWidth = 80;
                        int nameIndex = propGridView.Columns.Add(buttonColumn);
                        propGridView.Columns[nameIndex].ReadOnly = true;

                        CustPropDesc custPropTag;
                        CommsConfigReader.InitializeCustPropDesc(custProp, out custPropTag);
                        buttonColumn.Tag = custPropTag;

                        displayProperties.Add(custProp);
                    }
                    else if (custProp.DispStyle == EnumDisplayStyle.PROTOCOL_CHOICE)
                    {
                        // The choice itself becomes a combo over its enum list. The sub-properties
                        // follow as ordinary columns, so the choice rules can enable or disable
                        // them cell by cell.
                        List<EnumPropDef> enumList = custProp.EnumList;
                        DataGridViewComboBoxColumn combox = new DataGridViewComboBoxColumn();
                        combox.DisplayStyleForCurrentCellOnly = true;
                        combox.DataSource = enumList;
                        combox.DisplayMember = "DisplayName";
                        combox.ValueMember = "Value";
                        combox.Name = custName;
                        combox.HeaderText = custProp.DispName;
                        combox.Width = 120;
                        combox.MinimumWidth = 120;
                        propGridView.Columns.Add(combox);

                        displayProperties.Add(custProp);

                        // add subprops
                        List<CustPropDesc> subProperties = custProp.SubProperties;
                        foreach (CustPropDesc customProp in subProperties)
                        {
                            string subName = customProp.Name;
                            if (IsNameExist(propGridView, subName))
                            {
                                continue;
                            }
                            PopulateSimpleProperty(propGridView, customProp, subName);
                            displayProperties.Add(customProp);
                        }
                    }
                }
                else
                {
                    PopulateSimpleProperty(propGridView, custProp, custName);
                    displayProperties.Add(custProp);
                }
            }
        }

        /// <summary>
        /// Picks the column type from the description: an enum list gives a combo box, a boolean
        /// without an enum gives a checkbox, and anything else gives a text box. The width is 120,
        /// or 180 for names containing one of three substrings, such as SlavePollDelay. Sorting is
        /// switched off for every type, because the handlers index the device array by row
        /// position.
        /// </summary>
        private static void PopulateSimpleProperty(DataGridView propGridView, CustPropDesc custProp, string colName)
        {
            int width = 120;
            if (colName.Contains("OnlyAcceptResponsesForStation") || colName.Contains("SlavePollDelay") || colName.Contains("BlockWriteFunctionFiles"))
            {    // Override the 120 width for this narrow column
                width = 180;
            }
            
            if (custProp.EnumList.Count != 0)
            {    // If there is an enum list, add COMBO-box column with the list members
                List<EnumPropDef> enumList = custProp.EnumList;
                DataGridViewComboBoxColumn combox = new DataGridViewComboBoxColumn();
                combox.DisplayStyleForCurrentCellOnly = true;
                combox.DataSource = enumList;
                combox.DisplayMember = "DisplayName";
                combox.ValueMember = "Value";
                combox.Name = colName;
                combox.HeaderText = custProp.DispName;
                combox.Width = width;
                combox.MinimumWidth = width;
                propGridView.Columns.Add(combox);
                combox.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            else if (custProp.ValueType == EnumValueType.XS_BOOLEAN)
            {    // If there is NO enum list, but valuetype is xs_Boolean, create checkbox column
                DataGridViewCheckBoxColumn check = new DataGridViewCheckBoxColumn();
                check.CellTemplate = new DataGridViewCheckBoxCell();
                check.Name = colName;
                check.HeaderText = custProp.DispName;
                check.Width = width;
                check.MinimumWidth = width;
                propGridView.Columns.Add(check);
                check.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            else
            {    // If neither of the above, create text column
                DataGridViewTextBoxColumn textBox = new DataGridViewTextBoxColumn();
                textBox.Name = colName;
                textBox.HeaderText = custProp.DispName;
                textBox.Width = width;
                textBox.MinimumWidth = width;
                propGridView.Columns.Add(textBox);
                textBox.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Linear search of the grid's columns by exact, case-sensitive name.
        /// </summary>
        private bool IsNameExist(DataGridView propGridView, string colName)
        {
            bool ret = false;
            foreach (DataGridViewColumn column in propGridView.Columns)
            {
                if (column.Name == colName)
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Both grids send data errors to the same logger.
        /// </summary>
        private void _controllerGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            onDataError(e);
        }

        private void _pvcSettingGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            onDataError(e);
        }

        /// <summary>
        /// Writes the failing row, column, message and exception source to Trace. Because a
        /// DataError handler is attached, the grid does not show its default error dialog.
        /// </summary>
        private void onDataError(DataGridViewDataErrorEventArgs e)
        {
            int colIndex = e.ColumnIndex;
            int rowIndex = e.RowIndex;
            var errorString = String.Format("Data error at row: {0}, column: {1}, {2}.", rowIndex, colIndex, e.Exception.Message);
            Trace.WriteLine(errorString);
            Trace.WriteLine(e.Exception.Source);
        }

        /// <summary>
        /// Applies rules in the single-row settings grid. Choice rules apply for DF1 and
        /// AB_MICRO800_SERIAL, and serial rules for a serial choice without encapsulation. After a
        /// combo commit the dirty row replaces the event's row and every cell in it is re-evaluated
        /// once; otherwise only the formatted cell is. The first block clears the dirty flag, so
        /// when both blocks apply the second one formats only the current column.
        /// </summary>
        private void _pvcSettingGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int row = _settingDirtyUpdate ? _settingDirtyRow : e.RowIndex;
            int col = e.ColumnIndex;

            //apply choice rules
            if (_curProtocol.Equals(EnumCommProtocol.DF1) ||
                _curProtocol.Equals(EnumCommProtocol.AB_MICRO800_SERIAL))
            {
                // Header cells report negative indexes and get no rules.
                if (row < 0 || col < 0)
                {
                    return;
                }

                DataGridViewRow rowInGrid = _pvcSettingGridView.Rows[row];
                if (_settingDirtyUpdate)
                {
                    _settingDirtyUpdate = false;
                    foreach (DataGridViewCell curCel in rowInGrid.Cells)
                    {
                        ApplyChoiceRulesToSettingCell(e, row, curCel);
                    }
                }
                else
                {
                    DataGridViewCell curCel = rowInGrid.Cells[col];
                    ApplyChoiceRulesToSettingCell(e, row, curCel);
                }
            }

            // apply server main rules
            bool visObj = _curChoice.Contains(EnumChannelChoice.Serial.ToString()) && !_EncapsuCheckBox.Checked;
            if (visObj)
            {
                if (row < 0 || col < 0)
                {
                    return;
                }
                DataGridViewRow rowInGrid = _pvcSettingGridView.Rows[row];
                if (_settingDirtyUpdate)
                {
                    _settingDirtyUpdate = false;
                    foreach (DataGridViewCell curCel in rowInGrid.Cells)
                    {
                        ApplyServerMainRulesToSerial(curCel, e);
                    }
                }
                else
                {
                    DataGridViewCell curCel = rowInGrid.Cells[col];
                    ApplyServerMainRulesToSerial(curCel, e);
                }
            }
        }

        /// <summary>
        /// Controls three station and poll-delay columns through the row's Protocol choice. A
        /// column is enabled only if a Protocol sub-property has its name and a Tag equal to the
        /// current Protocol value. The cell's own description then takes that sub-property's
        /// PropPath, so later edits land in the chosen branch of the JSON. An empty cell gets the
        /// default of the matching sub-property, or of the Protocol description when none matches.
        /// Grids without a Protocol column, or with an untagged Protocol cell, are left alone.
        /// </summary>
        private void ApplyChoiceRulesToSettingCell(DataGridViewCellFormattingEventArgs e, int row, DataGridViewCell curCell)
        {
            if (IsNameExist(curCell.OwningColumn.DataGridView, "Protocol"))
            {
                DataGridViewCell cellOfProtocol = curCell.OwningColumn.DataGridView.Rows[row].Cells["Protocol"];
                var curColName = curCell.OwningColumn.Name;
                if (cellOfProtocol.Tag != null)
                {
                    CustPropDesc cellPropCeOfProtocol = cellOfProtocol.Tag as CustPropDesc;
                    if (curColName == "OnlyAcceptResponsesForStationNum" ||
                        curColName == "SlavePollDelay" ||
                        curColName == "OnlyAcceptResponsesForStationId")
                    {

                        string protocolChoise = (string)cellOfProtocol.Value;
                        bool visObj = true;
                        CustPropDesc curCustProp = cellPropCeOfProtocol;
                        foreach (CustPropDesc sp in cellPropCeOfProtocol.SubProperties)
                        {
                            if (curColName == sp.Name && protocolChoise == sp.Tag.ToString())
                            {
                                visObj = false;
                                curCustProp = sp;
                                if (curCell.Tag != null)
                                {
                                    CustPropDesc curCustPropDesc = curCell.Tag as CustPropDesc;
                                    curCustPropDesc.PropPath = sp.PropPath;
                                }
                            }
                        }
                        if (curCell.Value == null)
                        {
                            curCell.Value = GetObjectValueOfString(curCustProp);
                        }
                        // visObj stays true when no sub-property matched, so the cell is greyed
                        // and read-only, and FormattingApplied tells the grid the value needs no
                        // further formatting.
                        if (visObj)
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
        /// Controller counterpart. After a ModelInfo or Database commit, every cell of the dirty
        /// row passes through both the protocol model rules and the Database choice rules. The flag
        /// is cleared, so only that one event walks the whole row.
        /// </summary>
        private void _controllerGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int row = _controllerDirtyUpdate ? _controllerDirtyRow : e.RowIndex;
            int col = e.ColumnIndex;
            if (row < 0 || col < 0)
            {
                return;
            }

            DataGridViewRow rowInGrid = _controllerGridView.Rows[row];
            if (_controllerDirtyUpdate)
            {
                _controllerDirtyUpdate = false;
                foreach (DataGridViewCell curCel in rowInGrid.Cells)
                {
                    ApplyRulesToControllerCell(curCel, e);
                    ApplyChoiceRulesToControllerCell(e, row, curCel);
                }
            }
            else
            {
                DataGridViewCell curCel = rowInGrid.Cells[col];
                ApplyRulesToControllerCell(curCel, e);
                ApplyChoiceRulesToControllerCell(e, row, curCel);
            }
        }

        /// <summary>
        /// Same scheme as ApplyChoiceRulesToSettingCell, keyed on the Database column and five
        /// database-related columns.
        /// </summary>
        private void ApplyChoiceRulesToControllerCell(DataGridViewCellFormattingEventArgs e, int row, DataGridViewCell curCell)
        {
            if (IsNameExist(curCell.OwningColumn.DataGridView, "Database"))
            {
                DataGridViewCell cellOfDatabase = curCell.OwningColumn.DataGridView.Rows[row].Cells["Database"];
                var curColName = curCell.OwningColumn.Name;
                if (cellOfDatabase.Tag != null)
                {
                    CustPropDesc cellPropCeOfProtocol = cellOfDatabase.Tag as CustPropDesc;
                    if (curColName == "TagHierarchy" ||
                        curColName == "ImposeArrayElementCountLimit" ||
                        curColName == "ArrayElementCountLimit" ||
                        curColName == "FileName" ||
                        curColName == "DisplayDescriptions")
                    {
                        string protocolChoise = (string)cellOfDatabase.Value;
                        bool visObj = true;
                        CustPropDesc curCustProp = cellPropCeOfProtocol;
                        foreach (CustPropDesc sp in cellPropCeOfProtocol.SubProperties)
                        {
                            if (curColName == sp.Name && protocolChoise == sp.Tag.ToString())
                            {
                                visObj = false;
                                curCustProp = sp;
                                if (curCell.Tag != null)
                                {
                                    CustPropDesc curCustPropDesc = curCell.Tag as CustPropDesc;
                                    curCustPropDesc.PropPath = sp.PropPath;
                                }
                            }
                        }
                        if (curCell.Value == null)
                        {
                            curCell.Value = GetObjectValueOfString(curCustProp);
                        }
                        if (visObj)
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
        /// Only DF1, AB_DH485, AB_ETHERNET and CONTROLLOGIX_ETHERNET have model-dependent rules;
        /// for other protocols the cells stay as built.
        /// </summary>
        private void ApplyRulesToControllerCell(DataGridViewCell curCell, DataGridViewCellFormattingEventArgs e)
        {
            if (_curProtocol == EnumCommProtocol.DF1)
            {
                ApplyDF1RulesToControllerCell(curCell, e);
            }
            else if (_curProtocol == EnumCommProtocol.AB_DH485)
            {
                ApplyDH485RulesToControllerCell(curCell, e);
            }
            else if (_curProtocol == EnumCommProtocol.AB_ETHERNET)
            {
                ApplyAllenBradleySLCPLCRulesToControllerCell(curCell, e);
            }
            else if (_curProtocol == EnumCommProtocol.CONTROLLOGIX_ETHERNET)
            {
                ApplyAllenBradleyENIRulesToControllerCell(curCell, e);
            }
        }

        /// <summary>
        /// DF1 enables or disables four columns from the row's ModelInfo text, which is compared
        /// exactly and case-sensitively. The float-word swap column is enabled for one model only,
        /// and the N-file float column for every model but that one, so exactly one of the pair is
        /// editable in each row. SLCModule is disabled for three models, and its token lookup uses
        /// the name SLCModuleList rather than the column name. SupportsFunctionFiles is enabled for
        /// one model only.
        /// </summary>
        private void ApplyDF1RulesToControllerCell(DataGridViewCell curCell, DataGridViewCellFormattingEventArgs e)
        {
            string curCellName = _controllerGridView.Columns[curCell.ColumnIndex].Name;
            DataGridViewRow curRow = _controllerGridView.Rows[curCell.RowIndex];

            if (curCellName == "SwapPLC5FloatWords")
            {
                string curModelInfo = (string)curRow.Cells["ModelInfo"].Value;
                if (curModelInfo != "PLC-5")
                {
                    DrawDisabledCellForController(curCell, curCellName);
                    e.FormattingApplied = true;
                }
                else
                {
                    DrawEnabledCellForControllerGridView(curCell, curCellName);
                }
            }
            else if (curCellName == "SupportSLCNFileFloats")
            {
                string curModelInfo = (string)curRow.Cells["ModelInfo"].Value;
                if (curModelInfo == "PLC-5")
                {
                    DrawDisabledCellForController(curCell, curCellName);
                    e.FormattingApplied = true;
                }
                else
                {
                    DrawEnabledCellForControllerGridView(curCell, curCellName);
                }
            }
            else if (curCellName == "SLCModule")
            {
                string curModelInfo = (string)curRow.Cells["ModelInfo"].Value;
                if (curModelInfo == "PLC-5" || curModelInfo == "Micrologix" || curModelInfo == "SLC 500 Fixed I/O")
                {
                    DrawDisabledCellForController(curCell, "SLCModuleList");
                    e.FormattingApplied = true;
                }
                else
                {
                    DrawEnabledCellForControllerGridView(curCell, "SLCModuleList");
                }
            }
            else if (curCellName == "SupportsFunctionFiles")
            {
                string curModelInfo = (string)curRow.Cells["ModelInfo"].Value;
                if (curModelInfo != "Micrologix")
                {
                    DrawDisabledCellForController(curCell, curCellName);
                    e.FormattingApplied = true;
                }
                else
                {
                    DrawEnabledCellForControllerGridView(curCell, curCellName);
                }
            }
        }

        /// <summary>
        /// DH485 disables SLCModule for two models and enables BlockWriteFunctionFiles for one. The
        /// comparisons are exact, so the capitalisation of these model strings must match the
        /// schema's valid types.
        /// </summary>
        private void ApplyDH485RulesToControllerCell(DataGridViewCell curCell, DataGridViewCellFormattingEventArgs e)
        {
            String curCellName = _controllerGridView.Columns[curCell.ColumnIndex].Name;
            DataGridViewRow curRow = _controllerGridView.Rows[curCell.RowIndex];

            if (curCellName == "SLCModule")
            {
                String curModelInfo = (String)curRow.Cells["ModelInfo"].Value;
                if (curModelInfo == "MicroLogix" || curModelInfo == "SLC 500 Fixed I/O")
                {
                    DrawDisabledCellForController(curCell, "SLCModuleList");
                    e.FormattingApplied = true;
                }
                else
                {
                    DrawEnabledCellForControllerGridView(curCell, "SLCModuleList");
                }
            }
            else if (curCellName == "BlockWriteFunctionFiles")
            {
                String curModelInfo = (String)curRow.Cells["ModelInfo"].Value;
                if (curModelInfo != "MicroLogix")
                {
                    DrawDisabledCellForController(curCell, curCellName);
                    e.FormattingApplied = true;
                }
                else
                {
                    DrawEnabledCellForControllerGridView(curCell, curCellName);
                }

            }
        }

        /// <summary>
        /// For AB_ETHERNET only SLCModule has a rule: it is disabled for one model-family value and
        /// enabled otherwise.
        /// </summary>
        private void ApplyAllenBradleySLCPLCRulesToControllerCell(DataGridViewCell curCell, DataGridViewCellFormattingEventArgs e)
        {
            String curCellName = _controllerGridView.Columns[curCell.ColumnIndex].Name;
            DataGridViewRow curRow = _controllerGridView.Rows[curCell.RowIndex];
            if (_curProtocol == EnumCommProtocol.AB_ETHERNET)
            {
                if (curCellName == "SLCModule")
                {
                    String curModelInfo = (String)curRow.Cells["ModelInfo"].Value;
                    if (curModelInfo == "PLC-5 Family")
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
        }

        /// <summary>
        /// For CONTROLLOGIX_ETHERNET, SLCModule is enabled for one model only, and
        /// BlockWriteFunctionFiles for two.
        /// </summary>
        private void ApplyAllenBradleyENIRulesToControllerCell(DataGridViewCell curCell, DataGridViewCellFormattingEventArgs e)
        {
            String curCellName = _controllerGridView.Columns[curCell.ColumnIndex].Name;
            DataGridViewRow curRow = _controllerGridView.Rows[curCell.RowIndex];
            if (_curProtocol == EnumCommProtocol.CONTROLLOGIX_ETHERNET)
            {
                if (curCellName == "SLCModule")
                {
                    String curModelInfo = (String)curRow.Cells["ModelInfo"].Value;
                    if (curModelInfo != "ENI: SLC 500 Modular I/O")
                    {
                        DrawDisabledCellForController(curCell, "SLCModuleList");
                        e.FormattingApplied = true;
                    }
                    else
                    {
                        DrawEnabledCellForControllerGridView(curCell, "SLCModuleList");
                    }
                }
                else if (curCellName == "BlockWriteFunctionFiles")
                {
                    String curModelInfo = (String)curRow.Cells["ModelInfo"].Value;
                    if (curModelInfo != "ENI: MicroLogix" && curModelInfo != "MicroLogix 1100")
                    {
                        DrawDisabledCellForController(curCell, curCellName);
                        e.FormattingApplied = true;
                    }
                    else
                    {
                        DrawEnabledCellForControllerGridView(curCell, curCellName);
                    }
                }
            }
        }

        /// <summary>
        /// Serial rule: ManualRTS is editable only when FlowControl holds the manual-RTS value. It
        /// reuses the controller draw helpers, whose JSON edits touch only paths containing a
        /// Device segment.
        /// </summary>
        private void ApplyServerMainRulesToSerial(DataGridViewCell curCell, DataGridViewCellFormattingEventArgs e)
        {
            String curCellName = _pvcSettingGridView.Columns[curCell.ColumnIndex].Name;
            DataGridViewRow curRow = _pvcSettingGridView.Rows[curCell.RowIndex];

            if (curCellName == "ManualRTS")
            {
                String curModelInfo = (String)curRow.Cells["FlowControl"].Value;
                if (curModelInfo != "RTS Manual")
                {
                    DrawDisabledCellForController(curCell, curCellName);
                
                    e.FormattingApplied = true;
                }
                else
                {
                    DrawEnabledCellForControllerGridView(curCell, curCellName);
                }
            }
        }

        /// <summary>
        /// True when any token the schema lists ends with the name. For example, a token ending in
        /// SLCModuleList matches the name SLCModuleList; because this is a suffix test, a shorter
        /// name such as ModuleList would match the same token.
        /// </summary>
        private bool IsInTokensNoSaveIfDisabled(string propName)
        {
            bool ret = false;
            foreach (string token in _schemaParser.TokensNoSaveIfDisabled)
            {
                if (token.EndsWith(propName))
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Greys the cell and makes it read-only. For properties listed as not saved while
        /// disabled, it also deletes the property from this row's device in the JSON: the part of
        /// PropPath after the last ";Device;" is looked up under the device, and the enclosing
        /// property is removed. Example: the path A;Device;B;C looks up B;C. The config is
        /// re-parsed and re-serialized on every call, even when nothing is removed.
        /// </summary>
        private void DrawDisabledCellForController(DataGridViewCell cell, string colName)
        {
            cell.ReadOnly = true;
            cell.Style.BackColor = Color.LightGray;

            if (IsInTokensNoSaveIfDisabled(colName))
            {
                if (cell.Tag != null)
                {
                    CustPropDesc curCustPropDesc = cell.Tag as CustPropDesc;
                    string curJsonStr = CommsConfigWriter.CurCommsconfig;
                    JObject curJObject = JObject.Parse(curJsonStr);

                    string path = curCustPropDesc.PropPath;
                    string token1 = ";" + "Device" + ";";

                    if (path.Contains(token1))
                    {
                        int selectedDevicePropRowIndex = cell.RowIndex;
                        // Given current selected grid row index, find corresponding index int JArray and remove it from JArray
                        JArray curJArray = CommsConfigReader.GetJArrayOfDevices(curJObject);
                        if (curJArray != null)
                        {
                            // The grid row index is used as the index into the device array.
                            JToken curJToken = curJArray[selectedDevicePropRowIndex]["Device"];
                            if (curJToken != null)
                            {
                                int index = path.LastIndexOf(token1);
                                string pr = path.Substring(index + token1.Length);
                                JToken removedJToken = CommsConfigReader.GetJTokenByPathNoJArray(curJToken, pr);
                                if (removedJToken != null)
                                {
                                    removedJToken.Parent.Remove();
                                }
                            }
                        }
                    }
                    CommsConfigWriter.CurCommsconfig = curJObject.ToString(Formatting.None);
                }
            }
        }

        /// <summary>
        /// Choice-rule version of the draw helpers: only the read-only state and the colour change,
        /// and the JSON is left as it is.
        /// </summary>
        private void DrawDisabledChoiceCellForSetting(DataGridViewCell cell)
        {
            cell.ReadOnly = true;
            cell.Style.BackColor = Color.LightGray;
        }

        private void DrawEnabledChoiceCellForSetting(DataGridViewCell cell)
        {
            cell.ReadOnly = false;
            cell.Style.BackColor = Color.Empty;
        }

        /// <summary>
        /// Reverse of DrawDisabledCellForController. The cell becomes editable unless its column is
        /// a modal-button column, which stays read-only. For properties not saved while disabled,
        /// it re-adds a missing property to this row's device: pathFrom is the path after the
        /// Device segment and pathTo is its parent. Example: A;Device;B;C gives pathFrom B;C and
        /// pathTo B. A;Device;C gives C and an empty pathTo, so the property goes directly on the
        /// device.
        /// </summary>
        private void DrawEnabledCellForControllerGridView(DataGridViewCell cell, string colName)
        {
            cell.ReadOnly = false;
            int columnIndex = cell.ColumnIndex;
            if ((columnIndex > -1) && ((columnIndex < _controllerGridView.Columns.Count)))
            {
                var obj = _controllerGridView.Columns[cell.ColumnIndex] as DataGridViewModalButtonColumn;
                if (obj != null)
                {
                    cell.ReadOnly = true;
                }
            }
            cell.Style.BackColor = Color.Empty;

            if (IsInTokensNoSaveIfDisabled(colName))
            {
                if (cell.Tag != null)
                {
                    CustPropDesc curCustPropDesc = cell.Tag as CustPropDesc;
                    string curJsonStr = CommsConfigWriter.CurCommsconfig;
                    JObject curJObject = JObject.Parse(curJsonStr);

                    string path = curCustPropDesc.PropPath;
                    string token = ";" + "Device" + ";";

                    if (path.Contains(token))
                    {
                        int selectedDevicePropRowIndex = cell.RowIndex;
                        // selected RowIndex == JArray Index
                        JArray curJArray = CommsConfigReader.GetJArrayOfDevices(curJObject);
                        if (curJArray != null)
                        {
                            JToken curJToken = curJArray[selectedDevicePropRowIndex]["Device"];
                            if (curJToken != null)
                            {
                                string[] props = path.Split(';');
                                int indexOfDeviceToken = -1;

                                for (int i = 0; i < props.Length; i++)
                                {
                                    if (props[i] == "Device")
                                    {
                                        indexOfDeviceToken = i + 1;
                                        break;
                                    }
                                }

                                if(indexOfDeviceToken >= 0)
                                {
                                    string pathFrom = String.Empty;
                                    string pathTo = String.Empty;

                                    int lenOfProps = props.Length - 2;

                                    for (int i = indexOfDeviceToken; i < props.Length; i++)
                                    {
                                        if (i == (props.Length - 1))
                                        {
                                            pathFrom += props[i];
                                        }
                                        else
                                        {
                                            pathFrom = pathFrom + props[i] + ";";
                                        }

                                        if (i <= lenOfProps)
                                        {
                                            if (i == (props.Length - 2))
                                            {
                                                pathTo += props[i];
                                            }
                                            else
                                            {
                                                pathTo = pathTo + props[i] + ";";
                                            }
                                        }
                                    }

                                    if (!String.IsNullOrEmpty(pathFrom))
                                    {
                                        JToken addToJToken = CommsConfigReader.GetJTokenByPathNoJArray(curJToken, pathFrom);
                                        JToken addFromJToken = !String.IsNullOrEmpty(pathTo) ? CommsConfigReader.GetJTokenByPathNoJArray(curJToken, pathTo) : curJToken;

                                        // Adds only when the property is missing and its parent
                                        // exists, so repeated formatting events do not duplicate
                                        // it. The value depends on the style: an empty
                                        // SLCModuleList for POPUP_GRID, an object built from the
                                        // description for POPUP_PANEL, and otherwise the default
                                        // value.
                                        if ((addToJToken == null) && (addFromJToken != null))
                                        {
                                            JObject addFromJobj = (JObject)addFromJToken;
                                            JProperty addedProperty = null;

                                            if (curCustPropDesc.DispStyle == EnumDisplayStyle.POPUP_GRID)
                                            {
                                                // Special handling for SLC0500 modules
                                                addedProperty = new JProperty("SLCModuleList", "");
                                            }
                                            else if (curCustPropDesc.DispStyle == EnumDisplayStyle.POPUP_PANEL)
                                            {
                                                addedProperty = CommsConfigWriter.GetJObjectByCustPropDesc(curCustPropDesc);
                                            }
                                            else
                                            {
                                                addedProperty = new JProperty(curCustPropDesc.Name, curCustPropDesc.DefaultValue);
                                            }

                                            if (addedProperty != null)
                                            {
                                                addFromJobj.Add(addedProperty);
                                            }
                                        }                                        
                                    }
                                }
                            }
                        }
                    }
                    CommsConfigWriter.CurCommsconfig = curJObject.ToString(Formatting.None);
                }
            }
        }

        /// <summary>
        /// CheckedChanged also fires for the button being cleared, so only the newly checked button
        /// acts. Selecting serial shows the settings grid before SerialProtocolChanged, which may
        /// hide it again as the schema requires.
        /// </summary>
        private void m_SerialRdoBtn_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_isSerialRdoBtnDummyClick)
                return;

            if (m_SerialRdoBtn.Checked)
            {
                _serialComboBox.Enabled = true;
                _ethernetComboBox.Enabled = false;
                _pvcSettingGridView.Visible = true;
                _promptMessageLabel.Visible = false;
                SerialProtocolChanged();
            }
        }

        /// <summary>
        /// Ethernet counterpart; grid visibility is left to ProtocolChanged.
        /// </summary>
        private void m_EthernetRdoBtn_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_isEthernetRdoBtnDummyClick)
                return;

            if (m_EthernetRdoBtn.Checked)
            {
                _serialComboBox.Enabled = false;
                _ethernetComboBox.Enabled = true;
                EthernetProtocolChanged();
            }
        }

        /// <summary>
        /// Opens a dialog over the write-optimization descriptions, which ProtocolChanged filled
        /// from the current config.
        /// </summary>
        private void _writeOptiButton_Click(object sender, EventArgs e)
        {
            CustPropertyDlg dlg = new CustPropertyDlg(_servermainParser.WriteOptimizationsProps);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Asks before replacing the current editing state with the last saved config; Cancel
        /// changes nothing.
        /// </summary>
        private void m_LoadDriverConfig_Click(object sender, EventArgs e)
        {
            string message = PVcSettingsPkgStrRes.ConfirmToLoadLastCommsConfigMessage;
            string title = PVcSettingsPkgStrRes.ConfirmLoadingSavedConfiguration;
            if (MessageBox.Show(message, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                LoadLastSavedCommsConfig();
            }
        }

        /// <summary>
        /// Handles a user toggle of encapsulation by updating the flags, then editing the JSON.
        /// When checked with Ethernet encapsulation available and a Serial section present, Serial
        /// is removed, a default EthernetEncapsulation is added to the channel, and an
        /// encapsulation property is added to every device that lacks one. Otherwise, with the
        /// unsolicited button shown, Serial is replaced by an UnsolicitedEthernetEncapsulation
        /// built from the server-main descriptions. Unchecking on a serial choice removes both
        /// encapsulation forms and restores a default Serial section. The edited JSON then goes
        /// through UpdateUIAccordingCommsConfig, which stores it and rebuilds the grids.
        /// </summary>
        private void _EncapsuCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_isEECheckboxDummyClick)
                return;

            SetSchemaParserEnableConnectTimeOut();
            _buttonEtherEncaps.Visible = _EncapsuCheckBox.Checked && _schemaParser.IsUeencaps;
            _isEtheEncapVisibleInControView = _EncapsuCheckBox.Checked && _schemaParser.IsEencaps;

            JObject jObj = JObject.Parse(CommsConfigWriter.CurCommsconfig);
            if (jObj != null)
            {
                JToken channelPathJToken = CommsConfigReader.GetJTokenByPathNoJArray(jObj, CHANNEL_PATH);
                JObject channelPathJson = (JObject)channelPathJToken;
                JToken serialPathJToken = CommsConfigReader.GetJTokenByPathNoJArray(jObj, SERIAL_PATH);
                
                if (_EncapsuCheckBox.Checked)
                { //Ethernet Encapsulation or Unsolicited Ethernet Encapsulation
                    if (_isEtheEncapVisibleInControView)
                    {
                        //delete serialpathJToken from Channel
                        if ((serialPathJToken != null) && (serialPathJToken.Parent != null))
                        {
                            // Every addition in this branch happens only when a Serial section
                            // existed to remove.
                            serialPathJToken.Parent.Remove();

                            //add EthernetEncapsulation to Channel if there isn't EthernetEncapsulation in json
                            JToken enetJToken = CommsConfigReader.GetJTokenByPathNoJArray(jObj, ENETENCAPS_PATH);
                            if (enetJToken == null)
                            {
                                channelPathJson.Add(ENETENCAPS, JObject.Parse(SAVE_NETWORKADAPTER_DEFAULT));
                            }

                            //add EthernetEncapsulation to Device if there isn't EthernetEncapsulation in json
                            JArray deviceJArray = CommsConfigReader.GetJArrayOfDevices(jObj);
                            JProperty enetEncapsulationProp = CommsConfigWriter.GetJObjectByCustPropDesc(ENETENCAPS,
                                                                        _servermainParser.EthernetEncapsulationProps);
                            // One property built from the server-main encapsulation descriptions
                            // is added to every device that has no EthernetEncapsulation.
                            for (int i = 0; i < deviceJArray.Count; ++i)
                            {
                                JToken tempJToken = deviceJArray[i]["Device"];
                                JToken eneJToken = CommsConfigReader.GetJTokenByPathNoJArray(tempJToken, ENETENCAPS);
                                if (eneJToken == null)
                                {
                                    JObject devJson = (JObject)tempJToken;
                                    devJson.Add(enetEncapsulationProp);
                                }
                            }
                        }
                    }
                    else if (_buttonEtherEncaps.Visible && (serialPathJToken != null) && (serialPathJToken.Parent != null))
                    {
                        // delete serialpathJToken from Channel
                        serialPathJToken.Parent.Remove();

                        // add UnsolicitedEthernetEncapsulation to Channel if there isn't UnsolicitedEthernetEncapsulation in json
                        JToken uenetJToken = CommsConfigReader.GetJTokenByPathNoJArray(jObj, UENETENCAPS_PATH);
                        if (uenetJToken == null)
                        {
                            JProperty newItemUenet = CommsConfigWriter.GetJObjectByCustPropDesc(_servermainParser.
                                UnsolicitedEthernetEncapsulationProps);
                            channelPathJson.Add(newItemUenet);
                        }
                    }
                }
                else
                { // NON-Encapsulation
                    // Device-level EthernetEncapsulation entries are removed only when the channel
                    // had one. The unsolicited form is removed independently, and Serial is
                    // rebuilt from the server-main serial descriptions only if it is missing.
                    if (_curChoice.Contains(EnumChannelChoice.Serial.ToString()))
                    {
                        // delete EthernetEncapsulation and UnsolicitedEthernetEncapsulation in json
                        JToken enetJToken = CommsConfigReader.GetJTokenByPathNoJArray(jObj, ENETENCAPS_PATH);
                        JToken uenetJToken = CommsConfigReader.GetJTokenByPathNoJArray(jObj, UENETENCAPS_PATH);
                        if (enetJToken != null)
                        {
                            if (enetJToken.Parent != null)
                            {
                                enetJToken.Parent.Remove();
                            }

                            JArray deviceJArray = CommsConfigReader.GetJArrayOfDevices(jObj);

                            // delete DeviceProperties
                            for (int i = 0; i < deviceJArray.Count; ++i)
                            {
                                JToken tempJToken = deviceJArray[i]["Device"];
                                JToken tempEnetJToken = CommsConfigReader.GetJTokenByPathNoJArray(tempJToken, ENETENCAPS);
                                if ((tempEnetJToken != null) && (tempEnetJToken.Parent != null))
                                {
                                        tempEnetJToken.Parent.Remove();
                                }
                            }
                        }

                        if (uenetJToken != null)
                        {
                            if (uenetJToken.Parent != null)
                            {
                                uenetJToken.Parent.Remove();
                            }
                        }

                        // add SerialProperties
                        if (serialPathJToken == null)
                        {
                            JProperty newItemSerial = CommsConfigWriter.GetJObjectByCustPropDesc("Serial",
                                                                            _servermainParser.SerialProps);
                            channelPathJson.Add(newItemSerial);
                        }
                    }
                }
                // Update current json
                UpdateUIAccordingCommsConfig(jObj.ToString(Formatting.None));
            }
        }

        /// <summary>
        /// Opens the dialog for the unsolicited encapsulation settings; the button is visible only
        /// while that mode is active.
        /// </summary>
        private void _buttonEtherEncaps_Click(object sender, EventArgs e)
        {
            CustPropertyDlg dlg = new CustPropertyDlg(_servermainParser.UnsolicitedEthernetEncapsulationProps);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Writes a settings-grid edit back to the JSON. Only cells with a description Tag are
        /// written. A null value becomes empty and text cells are trimmed before the value is
        /// stored in the description as a string. For a choice cell changed from A to B, the
        /// property at PropPath;A is removed, PropPath;B is added holding B's sub-properties at
        /// their defaults, and PropPath;xs-choice;value is set to B. Other cells write their value
        /// at PropPath. The config is then re-serialized and stored.
        /// </summary>
        private void _pvcSettingGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            var curRow = _pvcSettingGridView.Rows[e.RowIndex];
            var curCell = curRow.Cells[e.ColumnIndex];
            object tagForCp = curCell.Tag;
            if (tagForCp != null)
            {
                CustPropDesc custPropCurCell = tagForCp as CustPropDesc;
                curCell.Value = (curCell.Value != null) ? curCell.Value : string.Empty;

                if (curCell.OwningColumn is DataGridViewTextBoxColumn)
                {
                    curCell.Value = curCell.Value.ToString().Trim();
                }

                custPropCurCell.Value = CommsConfigWriter.GetStringValueByObj(curCell.Value);

                var curJsonStr = CommsConfigWriter.CurCommsconfig;
                JObject curJsonObj = JObject.Parse(curJsonStr);
                string key = custPropCurCell.Name;

                if (custPropCurCell.DispStyle == EnumDisplayStyle.PROTOCOL_CHOICE)
                {
                    var p1 = custPropCurCell.PropPath;
                    var p2 = p1 + ";xs-choice;value";
                    var curChoice = curCell.Value;

                    var tempToken = CommsConfigReader.GetJTokenByPathNoJArray(curJsonObj, p1);
                    var curToken = CommsConfigReader.GetJTokenByPathNoJArray(curJsonObj, p2);

                    var curValue = curToken.ToString(Formatting.None);
                    CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref curValue);
                    String p3 = p1 + ";" + curValue;
                    var preToken = CommsConfigReader.GetJTokenByPathNoJArray(curJsonObj, p3);

                    // The swap happens only when the container, the choice value and the old
                    // branch all exist; otherwise the config is stored unchanged.
                    if ((curToken != null) && (tempToken != null) && (preToken != null))
                    {
                        if(preToken.Parent != null)
                        {
                            preToken.Parent.Remove();

                            JObject property = new JObject();
                            foreach (CustPropDesc sub in custPropCurCell.SubProperties)
                            {
                                if (sub.Tag.ToString() == curChoice.ToString())
                                {
                                    JProperty p11 = new JProperty(sub.Name, sub.DefaultValue);
                                    property.Add(p11);
                                }
                            }
                            JObject jo1 = (JObject)tempToken;
                            jo1.Add(new JProperty(curChoice.ToString(), property));

                            curToken.Replace(curChoice.ToString());
                        }
                    }
                }
                else
                {
                    SetValueForChannelProperties(custPropCurCell, ref curJsonObj);
                }
                CommsConfigWriter.CurCommsconfig = curJsonObj.ToString(Formatting.None);
            }
        }

        /// <summary>
        /// Sequences are skipped because they hold no single value; they are edited through popup
        /// columns.
        /// </summary>
        private void SetValueForChannelProperties(CustPropDesc custPropCurCell,
                                                    ref JObject curJsonObj)
        {
            if (custPropCurCell.ValueType != EnumValueType.SEQUENCE)
            {
                // Set Value to json
                CommsConfigWriter.SetValueByPropertyPath(custPropCurCell.PropPath,
                                                        ref curJsonObj, custPropCurCell.Value);
            }
        }

        /// <summary>
        /// Device counterpart of the settings-grid write; the row index selects the device in the
        /// array. For choice cells the path is cut so it starts at CustomDeviceProperties, making
        /// it relative to the Device token, and the same branch swap is done inside that device.
        /// </summary>
        private void _controllerGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            var curRow = _controllerGridView.Rows[e.RowIndex];
            var curCell = curRow.Cells[e.ColumnIndex];
            object tagForCp = curCell.Tag;
            if (tagForCp != null)
            {
                CustPropDesc custPropCurCell = tagForCp as CustPropDesc;
                // curCell.Value == null, SetValue will not work.
                curCell.Value = (curCell.Value != null) ? curCell.Value : string.Empty;

                if (curCell.OwningColumn is DataGridViewTextBoxColumn)
                {
                    curCell.Value = curCell.Value.ToString().Trim();
                }

                custPropCurCell.Value = CommsConfigWriter.GetStringValueByObj(curCell.Value);

                var curJsonStr = CommsConfigWriter.CurCommsconfig;
                JObject curJsonObj = JObject.Parse(curJsonStr);
                JArray curJArray = CommsConfigReader.GetJArrayOfDevices(curJsonObj);
                // Relies on the grid row index equalling the device index, as built by
                // SetupDevPropGrid.
                JToken curJToken = curJArray[e.RowIndex];
 
                if (curJToken != null)
                {
                    JToken curDevJToken = curJToken["Device"];
                    if (custPropCurCell.DispStyle == EnumDisplayStyle.PROTOCOL_CHOICE)
                    {
                        var curChoice = curCell.Value;
                        string p1 = custPropCurCell.PropPath;
                        int size = custPropCurCell.PropPath.IndexOf("CustomDeviceProperties");
 
                        p1 = p1.Substring(size);
                        var p2 = p1 + ";xs-choice;value";
                        var tempToken = CommsConfigReader.GetJTokenByPathNoJArray(curDevJToken, p1);                        
                        var curToken = CommsConfigReader.GetJTokenByPathNoJArray(curDevJToken, p2);
 
                        var curValue = curToken.ToString(Formatting.None);
                        CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref curValue);
                        String p3 = p1 + ";" + curValue;
                        var preToken = CommsConfigReader.GetJTokenByPathNoJArray(curDevJToken, p3);
 
                        if ((curToken != null) && (tempToken != null) && (preToken != null))
                        {                            
                            if (preToken.Parent != null)
                            {
                                preToken.Parent.Remove();

                                JObject property = new JObject();
                                foreach (CustPropDesc sub in custPropCurCell.SubProperties)
                                {
                                    if (sub.Tag.ToString() == curChoice.ToString())
                                    {
                                        JProperty p11 = new JProperty(sub.Name, sub.DefaultValue);
                                        property.Add(p11);
                                    }
                                }
                                JObject jo1 = (JObject)tempToken;
                                jo1.Add(new JProperty(curChoice.ToString(), property));

                                curToken.Replace(curChoice.ToString());
                            }
                        }
                    }
                    else
                    {
                        SetValueForDevProperties(curRow, custPropCurCell, ref curDevJToken);
                    }

                }
                CommsConfigWriter.CurCommsconfig = curJsonObj.ToString(Formatting.None);
            }
        }

        /// <summary>
        /// Writes the value under this row's device through the full PropPath; sequences are
        /// skipped, as in the channel version.
        /// </summary>
        private void SetValueForDevProperties(DataGridViewRow curRow,
                                                CustPropDesc custPropCurCell,
                                                ref JToken devJToken)
        {
            if (custPropCurCell.ValueType != EnumValueType.SEQUENCE)
            {
                // Set Value to json
                CommsConfigWriter.SetDevPropValueByPath(custPropCurCell.PropPath,
                                                        devJToken, custPropCurCell.Value);
            }           
        }

        /// <summary>
        /// Appends a controller by duplicating the last device. For Ethernet choices it first
        /// refuses when any existing device has a missing or empty ID. The copy's ID is cleared,
        /// and the copy is named PLC-n with the smallest n from 1 not already used in the grid's
        /// Name column; for example, names PLC-1 and PLC-3 give PLC-2. The config is then stored
        /// and the grid rebuilt.
        /// </summary>
        private void _addControllerButton_Click(object sender, EventArgs e)
        {
            JObject curObjOfJson = JObject.Parse(CommsConfigWriter.CurCommsconfig);
            JArray curJArray = CommsConfigReader.GetJArrayOfDevices(curObjOfJson);

            bool validDeviceAddresses = true;

            if (curJArray != null)
            {
                int len = curJArray.Count;

                if (_curChoice.Contains(EnumChannelChoice.Ethernet.ToString()))
                {
                    for (int i = 0; i < len; ++i)
                    {
                        JToken jtkn = curJArray[i];
                        JToken addrJToken = jtkn["Device"]["ID"];
                        if (addrJToken == null)
                        {
                            validDeviceAddresses = false;
                            break;
                        }
                        string addrStr = addrJToken.ToString(Formatting.None);
                        // An empty JSON string serializes as two quote characters, which the last
                        // test catches.
                        if (string.IsNullOrEmpty(addrStr) || addrStr == "" || addrStr == "\"\"")
                        {
                            validDeviceAddresses = false;
                            break;
                        }
                    }

                    if (!validDeviceAddresses)
                    {
                        string message = PVcSettingsPkgStrRes.BlankerEthernetControllerAddressMessage;

                        MessageBox.Show(
                            message,
                            PVcSettingsPkgStrRes.Warning,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }
                }

                if (validDeviceAddresses)
                {
                    // Needs at least one device. After the append the copy sits at index len,
                    // which is the token renamed below.
                    JToken curJToken = curJArray[len - 1];
                    if (curJToken != null)
                    {
                        curJArray.Add(curJToken);
                        JToken lastJToken = curJArray[len];
                        JToken name = lastJToken["Device"]["Name"];
                        JToken id = lastJToken["Device"]["ID"];
                        id.Replace(string.Empty);
                        String name_str = string.Empty;

                        List<string> nameList = new List<string>();
                        foreach (DataGridViewRow row in _controllerGridView.Rows)
                        {
                            String nameTemp = row.Cells["Name"].Value.ToString();
                            nameList.Add(nameTemp);
                        }

                        // The loop always ends, because the name list is finite and some n is
                        // therefore free.
                        for (int i = 1; ; i++)
                        {
                            bool isOk = true;
                            String tempName = "PLC-" + i;
                            foreach (String compare in nameList)
                            {
                                if (compare.Equals(tempName))
                                {
                                    isOk = false;
                                    break;
                                }
                            }
                            if (isOk)
                            {
                                name_str = tempName;
                                break;
                            }
                        }
                        name.Replace(name_str);
                    }
                    CommsConfigWriter.CurCommsconfig = curObjOfJson.ToString(Formatting.None);
                    SetupDevPropGrid();
                }
            }
        }

        /// <summary>
        /// Deletes the selected controllers after confirmation, always keeping at least one. The
        /// indexes are sorted and removed from the highest down, so earlier removals do not shift
        /// later ones: with rows 1 and 3 selected, index 3 is removed, then index 1. Grid rows are
        /// used as device indexes, and the grid is rebuilt afterwards.
        /// </summary>
        private void _deleteControllersButton_Click(object sender, EventArgs e)
        {
            if (_controllerGridView.SelectedRows.Count > 0)
            {
                if (_controllerGridView.Rows.Count - _controllerGridView.SelectedRows.Count < 1)
                {
                    string message = PVcSettingsPkgStrRes.MinimumOneControllerMessage;

                    MessageBox.Show(
                        message,
                        PVcSettingsPkgStrRes.Warning,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
                else
                {
                    string message = PVcSettingsPkgStrRes.GeneralDeleteControllersMessage;

                    string title = PVcSettingsPkgStrRes.ConfirmDeleteControllers;
                    if (MessageBox.Show(message, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        List<int> deleteRowIndexLst = new List<int>();
                        foreach (DataGridViewRow curRow in _controllerGridView.SelectedRows)
                        {
                            deleteRowIndexLst.Add(curRow.Index);
                        }
                        deleteRowIndexLst.Sort();
                        JObject jObject = JObject.Parse(CommsConfigWriter.CurCommsconfig);
                        JArray jArray = CommsConfigReader.GetJArrayOfDevices(jObject);

                        if (jArray != null)
                        {
                            for (int i = deleteRowIndexLst.Count - 1; i >= 0; --i)
                            {
                                jArray.RemoveAt(deleteRowIndexLst[i]);
                            }
                            CommsConfigWriter.CurCommsconfig = jObject.ToString(Formatting.None);
                            SetupDevPropGrid();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs only while a cell is in edit mode. The range and length checks from the description
        /// come first and end validation when they reject. Then MaxNode must be at least the
        /// station address and the lowest controller ID, and a station address, number or ID must
        /// neither exceed MaxNode nor equal a controller ID. Each rejection warns, puts the
        /// committed value back into the editor and cancels.
        /// </summary>
        private void _pvcSettingGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (_pvcSettingGridView.EditingControl == null)
            {
                return;
            }

            var curCell = _pvcSettingGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
            CellValidatingAccordingXMLFile(e, curCell);
            
            if(e.Cancel)
            {
                return;
            }

            if (e.RowIndex >=0 && e.ColumnIndex >= 0)
            {
                var curColName = _pvcSettingGridView.Columns[e.ColumnIndex].Name;
                if (curColName.Equals("MaxNode"))
                {
                    //validating MaxNode value
                    var maxNodeFormattedValue = e.FormattedValue.ToString();
                    if (!IsNameExist(_pvcSettingGridView, "StationAddress"))
                    {
                        return;
                    }

                    var strOfStationAdress = _pvcSettingGridView.Rows[e.RowIndex].Cells["StationAddress"].Value.ToString();
                    // UInt32.Parse throws if the committed station address text is not a number.
                    uint staAddrInt = UInt32.Parse(strOfStationAdress);

                    uint maxNodeInt;
                    bool success = UInt32.TryParse(maxNodeFormattedValue, out maxNodeInt);

                    if (success)
                    {
                        // MaxNode value smaller than Station Address Value
                        if (maxNodeInt < staAddrInt)
                        {
                            MessageBox.Show(PVcSettingsPkgStrRes.MaxNodeSmallerThanStationAddresMessages,
                                PVcSettingsPkgStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            if (curCell.Value != null)
                            {
                                string curCelStr = curCell.Value.ToString();
                                if (!string.IsNullOrEmpty(curCelStr))
                                {
                                    _pvcSettingGridView.EditingControl.Text = curCelStr;
                                }
                            }
                            e.Cancel = true;
                            return;
                        }

                        // MaxNode value smaller than lowest controller address
                        if (!IsNameExist(_controllerGridView, "ID"))
                        {
                            return;
                        }

                        // IDs that do not parse are ignored. Example: IDs 7 and 2 sort to 2 and 7,
                        // so a MaxNode of 1 is rejected and 2 is accepted.
                        List<int> lstDevAddrNum = new List<int>();
                        foreach (DataGridViewRow row in _controllerGridView.Rows)
                        {
                            object addrObj = row.Cells["ID"].Value;
                            if (addrObj != null)
                            {
                                int addrInt;
                                bool success2 = Int32.TryParse(addrObj.ToString(), out addrInt);
                                if (success2)
                                {
                                    lstDevAddrNum.Add(addrInt);
                                }
                            }
                        }

                        if (lstDevAddrNum.Count > 0)
                        {
                            lstDevAddrNum.Sort();
                            if (maxNodeInt < lstDevAddrNum[0])
                            {
                                string message = PVcSettingsPkgStrRes.MaxNodeSmallerThanControllerAddressMessage;

                                MessageBox.Show(message, 
                                    PVcSettingsPkgStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                if (curCell.Value != null)
                                {
                                    string curCelStr = curCell.Value.ToString();
                                    if (!string.IsNullOrEmpty(curCelStr))
                                    {
                                        _pvcSettingGridView.EditingControl.Text = curCelStr;
                                    }
                                }
                                e.Cancel = true;
                                return;
                            }
                        }
                    }
                }
                else if ((curColName.Equals("StationAddress")) || 
                         (curColName.Equals("StationNumber")) ||
                         (curColName.Equals("StationId")))
                {
                    // Example: with MaxNode 31, a typed 40 is rejected. This check does not
                    // return, so the controller conflict check below still runs and can show a
                    // second warning.
                    string formatValue = e.FormattedValue.ToString();
                    uint valueInt;
                    bool success = UInt32.TryParse(formatValue, out valueInt);
                    if (success)
                    {
                        if (IsNameExist(_pvcSettingGridView, "MaxNode"))
                        {
                            var strOfStationAdress = _pvcSettingGridView.Rows[e.RowIndex].Cells["MaxNode"].Value.ToString();
                            uint maxNodeInt = UInt32.Parse(strOfStationAdress);
                            if (valueInt > maxNodeInt)
                            {
                                MessageBox.Show(PVcSettingsPkgStrRes.StationAddressLargerThanMaxNodeMessage,
                                    PVcSettingsPkgStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                if (curCell.Value != null)
                                {
                                    string curCelStr = curCell.Value.ToString();
                                    if (!string.IsNullOrEmpty(curCelStr))
                                    {
                                        _pvcSettingGridView.EditingControl.Text = curCelStr;
                                    }
                                }
                                e.Cancel = true;
                            }
                        }

                        if (!IsNameExist(_controllerGridView, "ID"))
                        {
                            return;
                        }

                        foreach (DataGridViewRow row in _controllerGridView.Rows)
                        {
                            object addrObj = row.Cells["ID"].Value;
                            if (addrObj != null)
                            {
                                int addrInt;
                                bool success2 = Int32.TryParse(addrObj.ToString(), out addrInt);
                                if (success2 && (addrInt == valueInt))
                                {
                                    string devName = row.Cells["Name"].Value.ToString();
                                    string message = String.Format(PVcSettingsPkgStrRes.StationAddressConflictControllerAddressMessage,
                                        valueInt, devName);
                                    MessageBox.Show(message, PVcSettingsPkgStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    if (curCell.Value != null)
                                    {
                                        string curCelStr = curCell.Value.ToString();
                                        if (!string.IsNullOrEmpty(curCelStr))
                                        {
                                            _pvcSettingGridView.EditingControl.Text = curCelStr;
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

        /// <summary>
        /// Generic bound check from the description's MinValue and MaxValue. It is skipped for
        /// read-only cells and for descriptions with neither bound, and a missing bound stays at
        /// the int extreme. Strings are checked by trimmed length: with min 1 and max 15, blank
        /// text and a 16-character value are rejected. Unsigned ints must parse as Int32 within the
        /// bounds, and a null value is rejected. Other types pass. Bound text that is not a number
        /// makes int.Parse throw.
        /// </summary>
        private void CellValidatingAccordingXMLFile(DataGridViewCellValidatingEventArgs e, DataGridViewCell curCell)
        {
            if (curCell.OwningColumn.DataGridView.EditingControl == null)
            {
                return;
            }
            if (curCell.Tag != null)
            {
                object obj = e.FormattedValue;
                CustPropDesc curCustPropDesc = curCell.Tag as CustPropDesc;
                int minInt = int.MinValue;
                int maxInt = int.MaxValue;

                if (!String.IsNullOrEmpty(curCustPropDesc.MinValue) ||
                 !String.IsNullOrEmpty(curCustPropDesc.MaxValue))
                {
                    if (!curCell.ReadOnly)
                    {
                        if (!string.IsNullOrEmpty(curCustPropDesc.MinValue))
                        {
                            minInt = int.Parse(curCustPropDesc.MinValue);
                        }
                        if (!string.IsNullOrEmpty(curCustPropDesc.MaxValue))
                        {
                            maxInt = int.Parse(curCustPropDesc.MaxValue);
                        }
                        if (curCustPropDesc.ValueType == EnumValueType.XS_STRING)
                        {
                            if (obj == null)
                            {
                                obj = string.Empty;
                            }
                            obj = obj.ToString().Trim();
                            int len = obj.ToString().Length;

                            if (len < minInt)
                            {
                                string msg = String.Format(PVcSettingsPkgStrRes.InvalidStringLengthSmallerThanMinMessage,
                                                            curCustPropDesc.DispName, minInt, maxInt);
                                MessageBox.Show(msg, PVcSettingsPkgStrRes.ValidationWarning,
                                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                if (curCell.Value != null)
                                {
                                    string curCelStr = curCell.Value.ToString();
                                    if (!string.IsNullOrEmpty(curCelStr))
                                    {
                                        curCell.OwningColumn.DataGridView.EditingControl.Text = curCelStr;
                                    }
                                }
                                e.Cancel = true;
                                return;
                            }
                            else if (len > maxInt)
                            {
                                string msg = String.Format(PVcSettingsPkgStrRes.InvalidStringLengthLargerThanMaxMessage,
                                                            curCustPropDesc.DispName, minInt, maxInt);

                                MessageBox.Show(msg, PVcSettingsPkgStrRes.ValidationWarning, 
                                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                if (curCell.Value != null)
                                {
                                    string curCelStr = curCell.Value.ToString();
                                    if (!string.IsNullOrEmpty(curCelStr))
                                    {
                                        curCell.OwningColumn.DataGridView.EditingControl.Text = curCelStr;
                                    }
                                }
                                e.Cancel = true;
                                return;
                            }
                        }
                        else if (curCustPropDesc.ValueType == EnumValueType.XS_UNSIGNEDINT)
                        {
                            int curValue = 0;
                            string msg = String.Empty;

                            if (obj != null)
                            {
                                string curValueStr = obj.ToString();
                                bool success = Int32.TryParse(curValueStr, out curValue);
                                bool isWrongValue = true;

                                if (success && (curValue >= minInt) && (curValue <= maxInt))
                                {
                                    isWrongValue = false;
                                }

                                if (isWrongValue)
                                {
                                    msg = String.Format(PVcSettingsPkgStrRes.InvlidWholeNumberMessage, curCustPropDesc.DispName, curValueStr, minInt, maxInt);

                                    MessageBox.Show(msg, PVcSettingsPkgStrRes.ValidationWarning, 
                                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    if (curCell.Value != null)
                                    {
                                        string curCelStr = curCell.Value.ToString();
                                        if (!string.IsNullOrEmpty(curCelStr))
                                        {
                                            curCell.OwningColumn.DataGridView.EditingControl.Text = curCelStr;
                                        }
                                    }
                                    e.Cancel = true;
                                    return;
                                }
                            }
                            else
                            {
                                msg = String.Format(PVcSettingsPkgStrRes.InvlidWholeNumberMessage, curCustPropDesc.DispName, string.Empty,
                                    minInt, maxInt);

                                MessageBox.Show(msg, PVcSettingsPkgStrRes.ValidationWarning, 
                                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                if (curCell.Value != null)
                                {
                                    string curCelStr = curCell.Value.ToString();
                                    if (!string.IsNullOrEmpty(curCelStr))
                                    {
                                        curCell.OwningColumn.DataGridView.EditingControl.Text = curCelStr;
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
        /// Validates controller-grid edits. The generic range check runs first, and the checks
        /// below still run when it cancels. A name must differ exactly from every other row's name.
        /// For Ethernet, an ID that had a value cannot be cleared. For other drivers, a numeric ID
        /// must not exceed MaxNode and must not equal the station address, number or ID in the
        /// settings grid's only row.
        /// </summary>
        private void _controllerGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (_controllerGridView.EditingControl == null)
            {
                return;
            }

            var curCell = _controllerGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
            CellValidatingAccordingXMLFile(e, curCell);

            if (e.FormattedValue != null)
            {
                string curColName = _controllerGridView.Columns[e.ColumnIndex].Name;
                string curStr = e.FormattedValue.ToString();
                if (curColName == "Name")
                {
                    List<string> nameList = new List<string>();
                    foreach (DataGridViewRow row in _controllerGridView.Rows)
                    {
                        if (row.Index != e.RowIndex)
                        {
                            nameList.Add(row.Cells["Name"].Value.ToString());
                        }
                    }
                    foreach (String name in nameList)
                    {
                        if (curStr.Equals(name))
                        {
                            string message = String.Format(PVcSettingsPkgStrRes.ControllerNameExistedMessage, name);
                            MessageBox.Show(message, PVcSettingsPkgStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            if (curCell.Value != null)
                            {
                                string curCelStr = curCell.Value.ToString();
                                if (!string.IsNullOrEmpty(curCelStr))
                                {
                                    curCell.OwningColumn.DataGridView.EditingControl.Text = curCelStr;
                                }
                            }
                            e.Cancel = true;
                            return;
                        }
                    }
                }
                else if (curColName == "ID")
                {
                    // For Ethernet choices only blanking a non-empty ID is rejected; the text is
                    // not parsed as a number.
                    if (_curChoice.Contains("Ethernet"))
                    {    
                        //mimimum length required for ethernet connections
                        if (curCell.Value != null)
                        {
                            string curCelStr = curCell.Value.ToString().Trim();
                            if (!string.IsNullOrEmpty(curCelStr))
                            {
                                object obj = e.FormattedValue;
                                int len = (obj != null) ? obj.ToString().Length : 0;

                                if (len <= 0)
                                {
                                    string msg = String.Format(PVcSettingsPkgStrRes.AddressMinimumLength1Message);
                                    MessageBox.Show(msg, PVcSettingsPkgStrRes.ValidationWarning,
                                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                    // restore to original value
                                    curCell.OwningColumn.DataGridView.EditingControl.Text = curCelStr;
                                    e.Cancel = true;
                                    return;
                                }
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(curStr))
                    {   // Not an ethernet driver
                        int devAddrInt;
                        bool success = Int32.TryParse(curStr, out devAddrInt);
                        if (success)
                        {
                            if (IsNameExist(_pvcSettingGridView, "MaxNode"))
                            {
                                var strOfMaxNode = _pvcSettingGridView.Rows[0].Cells["MaxNode"].Value.ToString();
                                int maxNodeInt;
                                success = Int32.TryParse(strOfMaxNode, out maxNodeInt);
                                if (success && (devAddrInt > maxNodeInt))
                                {
                                    // Example: with MaxNode 31, an ID of 40 is rejected. This does
                                    // not return, so the station comparisons below still run.
                                    string message = String.Format(PVcSettingsPkgStrRes.ControllerAddressLargerThanMaxNodeMessage, maxNodeInt);
                                    MessageBox.Show(message, PVcSettingsPkgStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    if (curCell.Value != null)
                                    {
                                        string curCelStr = curCell.Value.ToString();
                                        if (!string.IsNullOrEmpty(curCelStr))
                                        {
                                            curCell.OwningColumn.DataGridView.EditingControl.Text = curCelStr;
                                        }
                                    }
                                    e.Cancel = true;
                                }
                            }

                            if (IsNameExist(_pvcSettingGridView, "StationAddress"))
                            {
                                ValidatingByCompareCtrllerAddrToPVcStationAddr(e, curCell, devAddrInt, "StationAddress");
                            }
                            if (IsNameExist(_pvcSettingGridView, "StationNumber"))
                            {
                                ValidatingByCompareCtrllerAddrToPVcStationAddr(e, curCell, devAddrInt, "StationNumber");
                            }
                            if (IsNameExist(_pvcSettingGridView, "StationId"))
                            {
                                ValidatingByCompareCtrllerAddrToPVcStationAddr(e, curCell, devAddrInt, "StationId");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares the typed controller address with the named station column in row 0, the
        /// settings grid's only row. An equal value warns, restores the committed text and cancels;
        /// station text that is not a number is ignored.
        /// </summary>
        private void ValidatingByCompareCtrllerAddrToPVcStationAddr(DataGridViewCellValidatingEventArgs e, 
                                                                DataGridViewCell curCell, int inputInt, 
                                                                string pvcAddressColName)
        {

            if (curCell.OwningColumn.DataGridView.EditingControl == null)
            {
                return;
            }

            if (IsNameExist(_pvcSettingGridView, pvcAddressColName))
            {
                var strOfPvcAddr = _pvcSettingGridView.Rows[0].Cells[pvcAddressColName].Value.ToString();
                int staAddrInt;
                bool success = Int32.TryParse(strOfPvcAddr, out staAddrInt);
                if (success && (inputInt == staAddrInt))
                {
                    string message = String.Format(PVcSettingsPkgStrRes.ControllerAddressConflictStationAddressMessage, staAddrInt);
                    MessageBox.Show(message, PVcSettingsPkgStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    if (curCell.Value != null)
                    {
                        string curCelStr = curCell.Value.ToString();
                        if (!string.IsNullOrEmpty(curCelStr))
                        {
                            curCell.OwningColumn.DataGridView.EditingControl.Text = curCelStr;
                        }
                    }
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Exports both grids for a report. Each visible column becomes a string column with its
        /// header, a 1.125-inch width and left alignment, and each row's displayed text is copied,
        /// with true or false in any case replaced by localized words. A hidden settings grid
        /// yields one placeholder column named Dummy and no rows. The report-settings lists are
        /// appended to, so the caller supplies them ready to fill.
        /// </summary>
        public void GetCommDataSets(out DataTable pvcCommSettingsDS, out DataTable controllerSettingsDS, out string protocol, out string connection, ref ReportSettings pvcReportSettings, ref ReportSettings contReportSettings)
        {
            protocol = string.Empty;
            connection = string.Empty;

            pvcCommSettingsDS = new DataTable();
            if (_pvcSettingGridView.Visible)
            {
                // Populate PVc comm configuration columns
                foreach (DataGridViewColumn column in _pvcSettingGridView.Columns)
                {
                    if (column.Visible)
                    {
                        pvcCommSettingsDS.Columns.Add(column.Name, typeof(string));
                        pvcReportSettings.HeaderText.Add(column.HeaderText);
                        pvcReportSettings.ColumnWidths.Add("1.125in");
                        pvcReportSettings.TextAlign.Add("Left");
                    }
                }

                // Populate PVc comm configuration rows
                foreach (DataGridViewRow row in _pvcSettingGridView.Rows)
                {
                    if (!row.IsNewRow)
                    {
                        DataRow pvcConfigRow = pvcCommSettingsDS.NewRow();
                        for (int i = 0; i < _pvcSettingGridView.Columns.Count; ++i)
                        {
                            if (_pvcSettingGridView.Columns[i].Visible)
                            {
                                pvcConfigRow[i] = (row.Cells[i].FormattedValue == null) ? string.Empty : row.Cells[i].FormattedValue.ToString();

                                if (pvcConfigRow[i].ToString().ToUpperInvariant() == "TRUE")
                                {
                                    pvcConfigRow[i] = PVcSettingsPkgStrRes.True;
                                }

                                if (pvcConfigRow[i].ToString().ToUpperInvariant() == "FALSE")
                                {
                                    pvcConfigRow[i] = PVcSettingsPkgStrRes.False;
                                }
                            }
                        }
                        pvcCommSettingsDS.Rows.Add(pvcConfigRow);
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
           
            controllerSettingsDS = new DataTable();
            // Populate Device configuration columns
            foreach (DataGridViewColumn column in _controllerGridView.Columns)
            {
                if (column.Visible)
                {
                    controllerSettingsDS.Columns.Add(column.Name, typeof(string));
                    contReportSettings.HeaderText.Add(column.HeaderText);
                    contReportSettings.ColumnWidths.Add("1.125in");
                    contReportSettings.TextAlign.Add("Left");
                }
            }

            // Populate Device configuration rows
            foreach (DataGridViewRow row in _controllerGridView.Rows)
            {
                if (!row.IsNewRow)
                {
                    DataRow controllerConfigRow = controllerSettingsDS.NewRow();
                    for (int i = 0; i < _controllerGridView.Columns.Count; ++i)
                    {
                        if (_controllerGridView.Columns[i].Visible)
                        {
                            controllerConfigRow[i] = (row.Cells[i].FormattedValue == null) ? string.Empty : row.Cells[i].FormattedValue.ToString();

                            if (controllerConfigRow[i].ToString().ToUpper() == "TRUE")
                            {
                                controllerConfigRow[i] = PVcSettingsPkgStrRes.True;
                            }

                            if (controllerConfigRow[i].ToString().ToUpper() == "FALSE")
                            {
                                controllerConfigRow[i] = PVcSettingsPkgStrRes.False;
                            }
                        }
                    }
                    controllerSettingsDS.Rows.Add(controllerConfigRow);
                }
            }

            connection = _curChoice;

            // The checked radio button decides the reported connection, and the matching combo's
            // text gives the protocol; the value taken from _curChoice above is replaced in both
            // branches.
            if (m_EthernetRdoBtn.Checked)
            {
                connection = PVcSettingsPkgStrRes.Ethernet;
                protocol = _ethernetComboBox.Text;
            }
            else
            {
                connection = PVcSettingsPkgStrRes.Serial;
                protocol = _serialComboBox.Text;
            }
        }
        #endregion
    }
}
