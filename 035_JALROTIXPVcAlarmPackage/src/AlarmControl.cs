/*
 * Edits a project's alarm definitions in a Visual Studio tool-window grid bound to an AlarmsVM,
 * plus two history settings bound to that view model's GlobalAlarmSetting. InitializeEditor builds
 * a fresh view model, fifteen columns and the grid handlers; per-row handlers then lock or unlock
 * cells by alarm type and edge detection, and enable Add only while the VM is below its alarm
 * limit. Shell, bridge, project and settings services are reached through
 * Package.GetGlobalService; language and tag-list changes only raise flags, which
 * OnElementValueChanged applies when the alarm tool window becomes active. Cut, copy and paste
 * move either text inside the edited cell or whole alarms, which are carried both as a list of
 * AlarmSpecs and as tab-separated text. The current driver name and application series decide
 * which print and e-mail columns are shown and whether e-mail fields are cleared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Microsoft.VisualStudio;
using PVcEvtPublisher = JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher;
using SPVcPrjOrgService = JALROTIX.PVcPrjOrgPackage.Interfaces.SPVcPrjOrgService;
using IPVcPrjOrgService = JALROTIX.PVcPrjOrgPackage.Interfaces.IPVcPrjOrgService;
using SSettingsService = JALROTIX.PVcSettingsPackage.SSettingsService;
using ISettingsService = JALROTIX.PVcSettingsPackage.ISettingsService;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Security.Permissions;
using SPVcBridgeServices = JALROTIX.PVcBridgePackage.Interfaces.SPVcBridgeServices;
using IPVcTagManager = JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager.IPVcTagManager;
using SPVcGlobalDataService = JALROTIX.PVcGlobalDataService.Interfaces.SPVcGlobalDataService;
using IPVcGlobalDataService = JALROTIX.PVcGlobalDataService.Interfaces.IPVcGlobalDataService;
using SVsShellMonitorSelection = Microsoft.VisualStudio.Shell.Interop.SVsShellMonitorSelection;
using JALROTIX.PVcAlarmPackage.VM;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.CommonLibrary.Designtime.DataGridView;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Runtime.ApplicationManager;

namespace JALROTIX.PVcAlarmPackage
{
    /// <summary>
    /// Receives shell selection events through IVsSelectionEvents; only OnElementValueChanged acts
    /// on them, and the other two members just return S_OK.
    /// </summary>
    public class AlarmControl : UserControl, IVsSelectionEvents
    {
        /// <summary>
        /// Set when the bridge reports a changed tag list; cleared after RefreshTagName has rebuilt
        /// the trigger choices on the next activation of the alarm tool window.
        /// </summary>
        private bool m_TagListChanged = false;
        /// <summary>
        /// Pending-refresh flag for alarm messages and e-mail subjects after a language change; set
        /// by the event or by InvalidateText(false), cleared once the refresh runs in
        /// InvalidateText(true) or OnElementValueChanged.
        /// </summary>
        private bool m_AppLanguageTextChanged = false;
        /// <summary>
        /// Replaced with a new instance on every InitializeEditor call and null before that, so
        /// OnLoad, the clipboard paths and the delete paths need InitializeEditor to have run
        /// first; Dispose disposes it and clears the reference.
        /// </summary>
        public AlarmsVM AlarmsVM;
        /// <summary>
        /// Must equal the number of columns InitializeEditor adds (trigger through fore color, 15);
        /// the dependent-column updaters touch a row's cells only when its cell count matches, so
        /// adding or removing a column without changing this turns those updates off.
        /// </summary>
        private const int TOTAL_ALARM_COLUMNS = 15;
        /// <summary>
        /// Column fields are kept so handlers can compare e.ColumnIndex with each column's Index
        /// and set visibility without looking columns up by name.
        /// </summary>
        private DataGridViewComboBoxColumn m_TriggerCol;
        private DataGridViewComboBoxColumn m_TriggDataTypeCol;
        private DataGridViewComboBoxColumn m_EdgeDetectCol;
        private DataGridViewTextBoxColumn m_ValueCol;
        private DataGridViewComboBoxColumn m_DeadbandModeCol;
        private DataGridViewTextBoxColumn m_DeadbandLevelCol;
        private TextColumn m_MessageCol;
        private DataGridViewCheckBoxColumn m_EmailCol;
        private TextColumn m_EmailTitleCol;
        private DataGridViewCheckBoxColumn m_PrintCol;
        private DataGridViewCheckBoxColumn m_AckCol;
        private DataGridViewCheckBoxColumn m_DisplayCol;
        private DataGridViewCheckBoxColumn m_LogCol;
        private ColorPickerColumn m_BackColorCol;
        private ColorPickerColumn m_ForeColorCol;
        /// <summary>
        /// True shows the advanced columns; flipped by the mode link and set back to true by every
        /// InitializeEditor call.
        /// </summary>
        private bool m_AdvancedMode = true;
        /// <summary>
        /// Assigned only in the constructor; stays null if the settings service is unavailable.
        /// </summary>
        private readonly ISettingsService m_settingSvc;
        /// <summary>
        /// Cached result of the driver-name check in UpdateColVisible; hides the e-mail columns and
        /// changes which cells commit immediately. IsCurrentProtocolCMX repeats the same comparison
        /// on each call instead of reading this field.
        /// </summary>
        private bool m_bCompactLogix = false;
        /// <summary>
        /// True when the current application's platform series is 0; hides the print and e-mail
        /// columns.
        /// </summary>
        private bool m_bPvcProject = false;

        /// <summary>
        /// Subscribes to each service that is available, skipping any that is not, and then
        /// computes the column visibility flags. The grid has no columns yet at this point, so
        /// UpdateModeView returns early and the flags only take effect when InitializeEditor calls
        /// it.
        /// </summary>
        public AlarmControl()
        {
            InitializeComponent();

            //Subscribe Selection Events.
            IVsMonitorSelection vsMonSel = Package.GetGlobalService(typeof(SVsShellMonitorSelection)) as IVsMonitorSelection;
            if (vsMonSel != null)
            {
                uint cookie;
                // The returned cookie is not kept by this control.
                vsMonSel.AdviseSelectionEvents(this, out cookie);
            }
            //Subscribe for Tag Updates.
            var bridgeSvc = Package.GetGlobalService(typeof(SPVcBridgeServices)) as PVcEvtPublisher.IPVcEventPublisher;
            if (bridgeSvc != null)
            {
                // Language and tag-list events only raise flags; the actual refresh waits until
                // the alarm tool window becomes active, in OnElementValueChanged.
                EventHandler<EventArgs> localeEvtHdlr = new EventHandler<EventArgs>(OnAppLanguageTextChanged);
                bridgeSvc.SubscribePVcLocaleManagerEvent(PVcEvtPublisher.PVcLocaleManagerEventType.AppLanguageChanged, localeEvtHdlr);

                EventHandler<EventArgs> tagEvtHdlr = new EventHandler<EventArgs>(OnTagListChanged);
                bridgeSvc.SubscribePVcTagManagerEvent(PVcEvtPublisher.PVcTagManagerEventType.TagListChanged, tagEvtHdlr);
            }

            var projService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (projService != null)
            {
                // Closing or saving the application discards any uncommitted cell edit through
                // CleanupDirtyGridData.
                EventHandler<EventArgs> closeAppHdlr = new EventHandler<EventArgs>(OnApplicationClosed);
                EventHandler<EventArgs> saveAppHdlr = new EventHandler<EventArgs>(OnApplicationSaved);
                projService.SubscribePVcProjectOrganizerEvent(PVcPrjOrgPackage.Interfaces.PVcProjectOrganizerEventType.PVcApplicationClosed, closeAppHdlr);
                projService.SubscribePVcProjectOrganizerEvent(PVcPrjOrgPackage.Interfaces.PVcProjectOrganizerEventType.PVcApplicationSaved, saveAppHdlr);
            }
			
			// This service is also read in UpdateColVisible; when it is missing, that method treats
			// the driver as a different one.
			m_settingSvc = Package.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
            if (m_settingSvc != null)
            {
                // A protocol change recomputes m_bPvcProject and m_bCompactLogix and reapplies
                // column visibility.
                m_settingSvc.SubscribePVcCommSettingEvent<EventArgs>(PVcSettingsPackage.PVcCommSettingEventType.CommProtocolChangedEvent, OnProtocolChanged);
            }

            UpdateColVisible();
        }

        /// <summary>
        /// A character other than space is offered to ProcessMnemonic first and consumed if a
        /// mnemonic matches; a space skips that step and goes straight to the base handling.
        /// </summary>
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        protected override bool ProcessDialogChar(char charCode)
        {
            if (charCode != ' ' && ProcessMnemonic(charCode))
            {
                return true;
            }
            return base.ProcessDialogChar(charCode);
        }

        /// <summary>
        /// Returning true lets the control accept input method editor input, used when composing
        /// text in some languages.
        /// </summary>
        protected override bool CanEnableIme {
            get {
                return true;
            }
        }

        /// <summary>
        /// Reapplies the per-row locks already set in InitializeEditor and sets Add from the VM
        /// count: with MaxAlarms 10 and 10 specs, 10 &lt; 10 is false and Add is disabled.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Update the columns that are dependant on the alarm type (Click vs Level) and edge detection
            for (int i = 0; i < m_AlarmGridView.Rows.Count; ++i)
            {
                UpdateAlarmTypeDependantColumns(i);
                UpdateEdgeDetectDependantColumns(i);
            }

            // Update the enabled state of the Add button
            m_AddAlarmButton.Enabled = AlarmsVM.AlarmConfigSpecs.Count < AlarmsVM.MaxAlarms;            
        }

        /// <summary>
        /// Rebuilds the editor: binds a new AlarmsVM, recreates the fifteen columns in a fixed
        /// order, wires grid handlers, fills trigger choices, applies row locks and the advanced
        /// view, updates the count, sorts, and finally calls ReadXMLDataFromFile(false). It can be
        /// called again, because bindings, columns and handlers are removed first so nothing is
        /// doubled.
        /// </summary>
        public void InitializeEditor()
        {
            // Clear existing binding before re-binding
            m_HistoryPowerCycleCheckBox.DataBindings.Clear();
            m_HistorySizeNumber.DataBindings.Clear();

            // Remove all columns
            m_AlarmGridView.Columns.Clear();
            // Columns come only from the definitions below; auto-generation would add one per
            // public property of the bound items.
            m_AlarmGridView.AutoGenerateColumns = false;

            // Create a new VM
            AlarmsVM = new AlarmsVM();
            // Each column's DataPropertyName must match a property of the items in AlarmSource;
            // edits flow back to the VM through this binding.
            m_AlarmGridView.DataSource = AlarmsVM.AlarmSource;
            // OnPropertyChanged pushes every checkbox or spinner change into GlobalAlarmSetting at
            // once instead of on focus loss.
            m_HistoryPowerCycleCheckBox.DataBindings.Add("Checked", AlarmsVM.GlobalAlarmSetting, "HistoryPowerCycle", true, DataSourceUpdateMode.OnPropertyChanged);
            m_HistorySizeNumber.DataBindings.Add("Value", AlarmsVM.GlobalAlarmSetting, "HistorySize", true, DataSourceUpdateMode.OnPropertyChanged);

            // Save aside column for fast reference
            m_TriggerCol = new DataGridViewComboBoxColumn
            {
                DisplayStyleForCurrentCellOnly = true,
                DataPropertyName = "TriggerAddress",
                Name = "TriggerAddress",
                HeaderText = PVcAlarmPkgStrRes.Trigger,
                Width = 250,
                MinimumWidth = 250,
                SortMode = DataGridViewColumnSortMode.Automatic
            };
            // Added first, so it has index 0; the sort at the end of this method uses Columns[0]
            // and therefore orders rows by trigger address.
            m_AlarmGridView.Columns.Add(m_TriggerCol);
            // Frozen keeps the trigger column in view while the grid scrolls horizontally.
            m_TriggerCol.Frozen = true;

            // Save aside column for fast reference
            m_TriggDataTypeCol = m_TriggDataTypeCol = new DataGridViewComboBoxColumn
            {
                DataSource = Enum.GetValues(typeof (EnumTriggerDataType)),
                Name = "TriggDataType",
                HeaderText = PVcAlarmPkgStrRes.AlarmType,
                DisplayStyleForCurrentCellOnly = true,
                Width = 90,
                MinimumWidth = 90,
                DataPropertyName = "TriggDataType"
            };
            // Items are the EnumTriggerDataType values; changing this cell runs
            // UpdateAlarmTypeDependantColumns through CellValueChanged.
            m_AlarmGridView.Columns.Add(m_TriggDataTypeCol);

            // Save aside column for fast reference
            m_EdgeDetectCol = new DataGridViewComboBoxColumn
            {
                DataSource = Enum.GetValues(typeof(EnumEdgeDetect)),
                Name = "EdgeDetect",
                HeaderText = PVcAlarmPkgStrRes.EdgeDetection,
                DisplayStyleForCurrentCellOnly = true,
                Width = 100,
                MinimumWidth = 100,
                DataPropertyName = "EdgeDetect"
            };
            // Changing edge detection relocks the deadband cells through
            // UpdateEdgeDetectDependantColumns.
            m_AlarmGridView.Columns.Add(m_EdgeDetectCol);

            // Save aside column for fast reference
            m_ValueCol = new DataGridViewTextBoxColumn
            {
                Name = "Value",
                HeaderText = PVcAlarmPkgStrRes.Value,
                Width = 100,
                MinimumWidth = 100,
                MaxInputLength = 20,
                DataPropertyName = "TriggerValue"
            };
            // Input is capped at 20 characters; conversion into TriggerValue happens in the
            // binding, and a value that cannot be converted reaches m_AlarmGridView_DataError.
            m_AlarmGridView.Columns.Add(m_ValueCol);

            // Save aside column for fast reference
            m_DeadbandModeCol = new DataGridViewComboBoxColumn
            {
                DataSource = Enum.GetValues(typeof(EnumDeadBandType)),
                Name = "DeadBandType",
                HeaderText = PVcAlarmPkgStrRes.DeadbandMode,
                DisplayStyleForCurrentCellOnly = true,
                Width = 110,
                MinimumWidth = 110,
                DataPropertyName = "DeadBandType"
            };
            m_AlarmGridView.Columns.Add(m_DeadbandModeCol);

            // Save aside column for fast reference
            m_DeadbandLevelCol = new DataGridViewTextBoxColumn
            {
                Name = "DeadBandLevel",
                HeaderText = PVcAlarmPkgStrRes.DeadbandLevel,
                Width = 120,
                MinimumWidth = 120,
                MaxInputLength = 20,
                DataPropertyName = "DeadBandLevel"
            };
            m_AlarmGridView.Columns.Add(m_DeadbandLevelCol);

            // One global data service reference, possibly null, is handed to both TextColumn
            // columns: message and e-mail subject.
            var svc = Package.GetGlobalService(typeof (SPVcGlobalDataService)) as IPVcGlobalDataService;

            // Save aside column for fast reference
            m_MessageCol = new TextColumn
            {
                Name = "AlarmMessage",
                HeaderText = PVcAlarmPkgStrRes.Message,
                Width = 150,
                MinimumWidth = 150,
                DataPropertyName = "AlarmMessage",
                GlobalDataService = svc
            };
            // Like the columns before it, the message column is never hidden by UpdateModeView.
            m_AlarmGridView.Columns.Add(m_MessageCol);
            // Save aside column for fast reference
            m_PrintCol = new DataGridViewCheckBoxColumn
            {
                Name = "Print",
                HeaderText = PVcAlarmPkgStrRes.Print,
                Width = 80,
                MinimumWidth = 80,
                DataPropertyName = "PrintReq"
            };
            // Print column; hidden for series-0 applications.
            m_AlarmGridView.Columns.Add(m_PrintCol);

            // Save aside column for fast reference
            m_EmailCol = new DataGridViewCheckBoxColumn
            {
                Name = "SendEmail",
                HeaderText = PVcAlarmPkgStrRes.SendEmail,
                Width = 80,
                MinimumWidth = 80,
                DataPropertyName = "EmailReq"
            };
            // E-mail request column; hidden for series-0 applications and when m_bCompactLogix is
            // set, in which case UpdateColVisible also forces each bound EmailReq to false.
            m_AlarmGridView.Columns.Add(m_EmailCol);

            // Save aside column for fast reference
            m_EmailTitleCol = new TextColumn
            {
                Name = "Subject",
                HeaderText = PVcAlarmPkgStrRes.EmailSubject,
                Width = 120,
                MinimumWidth = 120,
                DataPropertyName = "EmailTitle",
                GlobalDataService = svc
            };
            // Shown under the same conditions as the e-mail column, and emptied on every row when
            // m_bCompactLogix is set.
            m_AlarmGridView.Columns.Add(m_EmailTitleCol);

            // Save aside column for fast reference
            m_AckCol = new DataGridViewCheckBoxColumn
            {
                Name = "AckRequired",
                HeaderText = PVcAlarmPkgStrRes.Ack,
                Width = 80,
                MinimumWidth = 80,
                DataPropertyName = "AckRequired"
            };
            // The acknowledge, display, log and both color columns are shown only in advanced
            // mode.
            m_AlarmGridView.Columns.Add(m_AckCol);

            // Save aside column for fast reference
            m_DisplayCol = new DataGridViewCheckBoxColumn
            {
                Name = "DispReq",
                HeaderText = PVcAlarmPkgStrRes.Display,
                Width = 80,
                MinimumWidth = 80,
                DataPropertyName = "DispReq"
            };
            m_AlarmGridView.Columns.Add(m_DisplayCol);

            // Save aside column for fast reference
            m_LogCol = new DataGridViewCheckBoxColumn
            {
                Name = "Log",
                HeaderText = PVcAlarmPkgStrRes.Log,
                Width = 80,
                MinimumWidth = 80,
                DataPropertyName = "Log"
            };
            m_AlarmGridView.Columns.Add(m_LogCol);

            // Save aside column for fast reference
            m_BackColorCol = new ColorPickerColumn
            {
                Name = "BackColor",
                HeaderText = PVcAlarmPkgStrRes.BackColor,
                Width = 120,
                MinimumWidth = 120,
                DataPropertyName = "BackColor"
            };
            m_AlarmGridView.Columns.Add(m_BackColorCol);

            // Save aside column for fast reference
            m_ForeColorCol = new ColorPickerColumn
            {
                Name = "ForeColor",
                HeaderText = PVcAlarmPkgStrRes.ForeColor,
                Width = 120,
                MinimumWidth = 120,
                DataPropertyName = "ForeColor"
            };
            m_AlarmGridView.Columns.Add(m_ForeColorCol);

            // Set up some event delegates
            m_AlarmGridView.EditingControlShowing -= m_AlarmGridView_EditingControlShowing;
            // Each handler is removed before it is added, so repeated InitializeEditor calls leave
            // exactly one subscription per event.
            m_AlarmGridView.EditingControlShowing += m_AlarmGridView_EditingControlShowing;
            m_AlarmGridView.CellValidating -= m_AlarmGridView_CellValidating;
            m_AlarmGridView.CellValidating += m_AlarmGridView_CellValidating;
            m_AlarmGridView.CellValueChanged -= m_AlarmGridView_CellValueChanged;
            m_AlarmGridView.CellValueChanged += m_AlarmGridView_CellValueChanged;
            m_AlarmGridView.RowsAdded -= m_AlarmGridView_RowsAdded;
            m_AlarmGridView.RowsAdded += m_AlarmGridView_RowsAdded;
            m_AlarmGridView.RowsRemoved -= m_AlarmGridView_RowsRemoved;
            m_AlarmGridView.RowsRemoved += m_AlarmGridView_RowsRemoved;
            m_AlarmGridView.CurrentCellDirtyStateChanged -= m_AlarmGridView_CurrentCellDirtyStateChanged;
            m_AlarmGridView.CurrentCellDirtyStateChanged += m_AlarmGridView_CurrentCellDirtyStateChanged;
            m_AlarmGridView.SelectionChanged -= m_AlarmGridView_SelectionChanged;
            m_AlarmGridView.SelectionChanged += m_AlarmGridView_SelectionChanged;
            m_AlarmGridView.DataError -= m_AlarmGridView_DataError;
            m_AlarmGridView.DataError += m_AlarmGridView_DataError;

            // Populate combo boxes

            foreach (VMAlarmConfigSpec alarmSpec in AlarmsVM.AlarmConfigSpecs)
            {
                // Every existing trigger address must be among the combo column's Items, because a
                // combo cell whose value is not in Items raises DataError; an address used by
                // several specs is added once per spec.
                m_TriggerCol.Items.Add(alarmSpec.TriggerAddress);
            }

            // Applies read-only state to rows already bound from the VM; rows added later are
            // handled by RowsAdded.
            for (int i = 0; i < m_AlarmGridView.Rows.Count; ++i)
            {
                UpdateAlarmTypeDependantColumns(i);
                UpdateEdgeDetectDependantColumns(i);
            }

            // A freshly built editor opens in advanced mode whatever mode was shown before.
            m_AdvancedMode = true;
            UpdateModeView();
            UpdateAlarmCount();

            // Sort based on alarm number
            m_AlarmGridView.Sort(m_AlarmGridView.Columns[0], ListSortDirection.Ascending);

            // Refresh UI Data from File
            m_AlarmGridView.ReadXMLDataFromFile(false);
        }

        /// <summary>
        /// With refresh true, messages and subjects reload now and the pending flag is cleared;
        /// with false, the reload is deferred by setting the flag, which OnElementValueChanged
        /// handles on the next activation of the alarm tool window.
        /// </summary>
        public void InvalidateText(bool refresh) {
            if (refresh) {
                AlarmsVM.RefreshAlarmConfigSpecMessage();
                AlarmsVM.RefreshAlarmConfigSpecSubject();
                m_AppLanguageTextChanged = false;
            } else
                m_AppLanguageTextChanged = true;
        }

        /// <summary>
        /// The label is the localized prefix followed directly by the spec count, for example the
        /// prefix then "12" for twelve alarms.
        /// </summary>
        private void UpdateAlarmCount()
        {
            m_LabelAlarmCount.Text = PVcAlarmPkgStrRes.AlarmCount + AlarmsVM.AlarmConfigSpecs.Count;
        }

        /// <summary>
        /// Locks the deadband mode and level cells when the row's edge detection is ALARM_LEVEL and
        /// unlocks them otherwise; a row with no bound spec is unlocked. Callers run it after
        /// UpdateAlarmTypeDependantColumns, so the deadband cells end in the state set here.
        /// </summary>
        private void UpdateEdgeDetectDependantColumns(int rowIndex)
        {
            var boundItem = m_AlarmGridView.Rows[rowIndex].DataBoundItem as VMAlarmConfigSpec;
            // Get the list of columns that needs to be customized based on EdgeDetect (Level vs Click vs Both)
            var customizedCells = new List<DataGridViewCell>();
            // Before all 15 columns exist the row has fewer cells, the list stays empty and
            // nothing changes.
            if (m_AlarmGridView.Rows[rowIndex].Cells.Count == TOTAL_ALARM_COLUMNS)
                customizedCells.Add(m_AlarmGridView.Rows[rowIndex].Cells[m_DeadbandModeCol.Index]);
            if (m_AlarmGridView.Rows[rowIndex].Cells.Count == TOTAL_ALARM_COLUMNS)
                customizedCells.Add(m_AlarmGridView.Rows[rowIndex].Cells[m_DeadbandLevelCol.Index]);
            // Set the readonly flag and background color for the customized columns based on AlarmClickType
            if (boundItem != null && boundItem.EdgeDetect == EnumEdgeDetect.ALARM_LEVEL)
                foreach (DataGridViewCell cell in customizedCells)
                    SetDataGridViewCellReadOnly(cell, true);
            else
                foreach (DataGridViewCell cell in customizedCells)
                    SetDataGridViewCellReadOnly(cell, false);
        }

        /// <summary>
        /// Edge detection and both deadband cells are editable only when the row's trigger data
        /// type is ALARM_NUMERIC; for any other type, or a row with no bound spec, they are locked.
        /// </summary>
        private void UpdateAlarmTypeDependantColumns(int rowIndex)
        {
            var boundItem = m_AlarmGridView.Rows[rowIndex].DataBoundItem as VMAlarmConfigSpec;
            // Get the list of columns that needs to be customized based on AlarmType (Level vs Click)
            var customizedCells = new List<DataGridViewCell>();
            if (m_AlarmGridView.Rows[rowIndex].Cells.Count == TOTAL_ALARM_COLUMNS)
                customizedCells.Add(m_AlarmGridView.Rows[rowIndex].Cells[m_EdgeDetectCol.Index]);
            if (m_AlarmGridView.Rows[rowIndex].Cells.Count == TOTAL_ALARM_COLUMNS)
                customizedCells.Add(m_AlarmGridView.Rows[rowIndex].Cells[m_DeadbandModeCol.Index]);
            if (m_AlarmGridView.Rows[rowIndex].Cells.Count == TOTAL_ALARM_COLUMNS)
                customizedCells.Add(m_AlarmGridView.Rows[rowIndex].Cells[m_DeadbandLevelCol.Index]);
            // Set the readonly flag and background color for the customized columns based on AlarmClickType
            if (boundItem != null && boundItem.TriggDataType == EnumTriggerDataType.ALARM_NUMERIC)
                foreach (DataGridViewCell cell in customizedCells)
                    SetDataGridViewCellReadOnly(cell, false);
            else
                foreach (DataGridViewCell cell in customizedCells)
                    SetDataGridViewCellReadOnly(cell, true);
        }

        /// <summary>
        /// A locked cell is greyed with a light grey back and dark grey text; unlocking copies the
        /// owning column's default colors back into the cell style.
        /// </summary>
        private void SetDataGridViewCellReadOnly(DataGridViewCell cell, bool readOnly)
        {
            cell.ReadOnly = readOnly;
            if (readOnly)
            {
                cell.Style.BackColor = Color.LightGray;
                cell.Style.ForeColor = Color.DarkGray;
            }
            else
            {
                cell.Style.BackColor = cell.OwningColumn.DefaultCellStyle.BackColor;
                cell.Style.ForeColor = cell.OwningColumn.DefaultCellStyle.ForeColor;
            }
        }

        /// <summary>
        /// Clears the trigger editor's dropdown and refills it with every tag name from the tag
        /// manager; if the tag manager is unavailable or returns no list, the dropdown stays empty.
        /// The SPVcBridgeServices service is cast here to IPVcTagManager and in the constructor to
        /// the event publisher.
        /// </summary>
        private void UpdateTagList(ComboBox cb)
        {
            if (cb == null)
                return;
            cb.Items.Clear();
            IPVcTagManager tagManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcTagManager;
            if (tagManager != null)
            {
                List<string> tagAddresses;
                tagManager.GetAllTagNames(out tagAddresses);
                if (tagAddresses != null)
                {
                    cb.Items.AddRange(tagAddresses.ToArray());
                }
            }
        }

        /// <summary>
        /// Returns before InitializeEditor has created the columns. Otherwise the link shows the
        /// mode it would switch to, and visibility is: trigger through message always; ack,
        /// display, log and colors in advanced mode; print in advanced mode unless series 0; e-mail
        /// and subject in advanced mode unless series 0 or m_bCompactLogix.
        /// </summary>
        private void UpdateModeView()
        {
            if (m_AckCol == null) //uninitialized views / control
                return;
            string typicalString = "<< " + PVcAlarmPkgStrRes.Typical;
            string advString = PVcAlarmPkgStrRes.Advanced + " >>";
            m_ModeLnkLabel.Text = m_AdvancedMode ? typicalString : advString;
            m_AckCol.Visible = m_AdvancedMode;
            m_PrintCol.Visible = (!m_bPvcProject && m_AdvancedMode);
            m_EmailCol.Visible = (!m_bPvcProject && !m_bCompactLogix && m_AdvancedMode);
            m_EmailTitleCol.Visible = (!m_bPvcProject && !m_bCompactLogix && m_AdvancedMode);
            m_DisplayCol.Visible = m_AdvancedMode;
            m_LogCol.Visible = m_AdvancedMode;
            m_BackColorCol.Visible = m_AdvancedMode;
            m_ForeColorCol.Visible = m_AdvancedMode;
        }

        /// <summary>
        /// Callable from any thread; off the UI thread it re-posts itself with BeginInvoke, which
        /// returns at once, and Enabled changes later on the UI thread.
        /// </summary>
        public void EnableWindow(bool bEnable)
        {
            if (InvokeRequired)//if not, it results into exception when side thread updates UI. The whole application hangs.
            {
                BeginInvoke(new EnableWindowDelegate(EnableWindow), bEnable);
            }
            else
            {
                Enabled = bEnable;
            }
        }

        delegate void EnableWindowDelegate(bool bEnable);

        /// <summary>
        /// After the VM refreshes its tag names, the trigger combo items are rebuilt from the specs
        /// so every cell value is again a valid item.
        /// </summary>
        private void RefreshTagName()
        {
            AlarmsVM.RefreshTagName();

            // Clear stale tag names from combo box
            m_TriggerCol.Items.Clear();
            // Populate tag name in combo box for grid
            foreach (VMAlarmConfigSpec alarmSpec in AlarmsVM.AlarmConfigSpecs)
            {
                m_TriggerCol.Items.Add(alarmSpec.TriggerAddress);
            }
        }

        /// <summary>
        /// CancelEdit followed by EndEdit drops the pending value and leaves edit mode, so a
        /// half-typed cell is not carried into a close or save.
        /// </summary>
        private void CleanupDirtyGridData()
        {
            // If the user is editing one of the cells, cancel the editing
            if (m_AlarmGridView.IsCurrentCellDirty)
            {
                m_AlarmGridView.CancelEdit();
                m_AlarmGridView.EndEdit();
            }
        }

        /// <summary>
        /// Handling DataError replaces the grid's default error dialog; this one shows a localized
        /// message and cancels the edit, discarding the value that could not be stored.
        /// </summary>
        private void m_AlarmGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            System.Windows.Forms.MessageBox.Show(PVcAlarmPkgStrRes.InvalidData, PVcAlarmPkgStrRes.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            m_AlarmGridView.CancelEdit();
        }

        /// <summary>
        /// Delete is enabled only while at least one whole row is selected.
        /// </summary>
        private void m_AlarmGridView_SelectionChanged(object sender, EventArgs e)
        {
            m_DeleteAlarmsButton.Enabled = CanDelete();
        }

        /// <summary>
        /// Combo and checkbox cells normally commit only when the cell loses focus; committing as
        /// soon as they turn dirty makes CellValueChanged and the dependent locks follow the click
        /// at once. Text columns are not listed, so typed text commits when the cell is left.
        /// </summary>
        private void m_AlarmGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridViewCell curCell = m_AlarmGridView.CurrentCell;
            // Print and e-mail count only when their columns are shown: with m_bPvcProject false
            // and m_bCompactLogix true, a print cell commits at once but an e-mail cell does not.
            bool bValueUpdateRequired = (!m_bPvcProject && (curCell.ColumnIndex == m_PrintCol.Index || !m_bCompactLogix && curCell.ColumnIndex == m_EmailCol.Index));
            if (
                ((curCell.ColumnIndex == m_TriggDataTypeCol.Index)
                || (curCell.ColumnIndex == m_EdgeDetectCol.Index)
                || (curCell.ColumnIndex == m_DeadbandModeCol.Index)
                || (curCell.ColumnIndex == m_AckCol.Index)
                || (curCell.ColumnIndex == m_DisplayCol.Index)
                || (curCell.ColumnIndex == m_LogCol.Index)
                || bValueUpdateRequired
                )
                && m_AlarmGridView.IsCurrentCellDirty
                )
            {
                m_AlarmGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// New rows get their locks immediately; Add is disabled once the VM holds MaxAlarms specs
        /// or more.
        /// </summary>
        private void m_AlarmGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            UpdateAlarmTypeDependantColumns(e.RowIndex);
            UpdateEdgeDetectDependantColumns(e.RowIndex);
            m_AddAlarmButton.Enabled = AlarmsVM.AlarmConfigSpecs.Count < AlarmsVM.MaxAlarms;
        }

        /// <summary>
        /// Removal can free a slot, so Add is re-evaluated here too.
        /// </summary>
        private void m_AlarmGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            m_AddAlarmButton.Enabled = AlarmsVM.AlarmConfigSpecs.Count < AlarmsVM.MaxAlarms;
        }

        /// <summary>
        /// Row index -1 is the header and is ignored.
        /// </summary>
        private void m_AlarmGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == m_TriggDataTypeCol.Index && e.RowIndex >= 0)
            {
                UpdateAlarmTypeDependantColumns(e.RowIndex);
            }
            if (e.ColumnIndex == m_EdgeDetectCol.Index && e.RowIndex >= 0)
            {
                UpdateEdgeDetectDependantColumns(e.RowIndex);
            }
        }

        /// <summary>
        /// The trigger column takes free text. The trimmed entry is added to the column's Items
        /// first, since a combo value missing from Items raises DataError, and then written to the
        /// cell if it differs: "  Tag1 " becomes "Tag1".
        /// </summary>
        private void m_AlarmGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == m_TriggerCol.Index)
            {
                var enteredValue = e.FormattedValue.ToString();
                enteredValue = enteredValue.Trim();//remove extra spaces
                if (!m_TriggerCol.Items.Contains(enteredValue))//add the value to the combobox item for dropdown next time
                {
                    m_TriggerCol.Items.Add(enteredValue);
                }

                var cellValue = m_AlarmGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value as string;
                if (string.CompareOrdinal(cellValue, enteredValue) != 0)
                    m_AlarmGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = enteredValue;
            }
        }
        
        /// <summary>
        /// For the trigger column the editing combo is refilled with the current tag list and set
        /// to DropDown style so an address not in the list can be typed; the cell's previous text
        /// is then put back into the editor.
        /// </summary>
        private void m_AlarmGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (m_AlarmGridView.CurrentCell.ColumnIndex == m_TriggerCol.Index)
            {
                var cb = (ComboBox)e.Control;
                if (cb != null)
                {
                    UpdateTagList(cb);
                    cb.DropDownStyle = ComboBoxStyle.DropDown;
                    var previousTag = m_AlarmGridView.CurrentCell.Value as string;
                    if (previousTag != null)
                        cb.Text = previousTag;
                }
            }
        }

        /// <summary>
        /// Cut is allowed under exactly the conditions of Copy.
        /// </summary>
        public bool CanCut()
        {
            return CanCopy();
        }

        /// <summary>
        /// While a text box editor is active, copying needs selected text in it; with any other
        /// editor, including the trigger combo, or none, at least one whole row must be selected.
        /// </summary>
        public bool CanCopy()
        {
            var canCopy = false;
            var dataGridView = m_AlarmGridView;
            if (dataGridView != null)
            {
                var textBox = dataGridView.EditingControl as TextBox;
                if (textBox != null)
                {
                    //active copy option is text is being selected within textbox
                    if (textBox.SelectionLength > 0)
                        canCopy = true;
                }
                    //active copy option if a row is selected
                else if (dataGridView.SelectedRows.Count > 0)
                    canCopy = true;
            }

            return canCopy;
        }

        /// <summary>
        /// Refuses paste for an empty clipboard, for a clipboard with neither text nor the
        /// alarm-list format, when list-only data would exceed MaxAlarms, and when text is present
        /// but the application series is 0 or unreadable.
        /// </summary>
        public bool CanPaste()
        {
            var dataObject = Clipboard.GetDataObject();
            if (dataObject == null)
                return false;

            var strText = "";
            if (dataObject.GetDataPresent(DataFormats.Text))
            {
                strText = (string) dataObject.GetData(DataFormats.Text);
            }

            //or the proper format
            if ((strText.Length <= 0) &&
               ((dataObject.GetData(PVcClipBoardFormats.PVC_CBF_ALARM_LIST_FORMAT) as List<AlarmSpecs>) == null)
            )
                return false;

            //return false if there is no space for new alarms
            if (strText.Length <= 0)
            {
                var alarms = dataObject.GetData(PVcClipBoardFormats.PVC_CBF_ALARM_LIST_FORMAT) as List<AlarmSpecs>;
                if (alarms.Count <= 0)
                    return false;

                var numAlarms = AlarmsVM.AlarmConfigSpecs.Count;

                if (numAlarms + alarms.Count > AlarmsVM.MaxAlarms)
                    return false;
            }
            else
            //paste only if the data is copied for different series (i.e. not same as the target project
            {
                // With text present, paste is allowed only when the service reports a nonzero
                // series; a missing service or an exception leaves 0 and refuses it.
                var newSeries = 0;
                try
                {
                    var svc = Package.GetGlobalService(typeof (SPVcGlobalDataService)) as IPVcGlobalDataService;
                    if (svc != null)
                        svc.GetCurrentApplicationSeries(ref newSeries);
                }
                catch (Exception)
                {
                    newSeries = 0;
                }

                if (newSeries == 0)
                    return false;
            }

            return true;
        }

        public void Cut()
        {
            if (!CanCut())
                return;

            TextBox textBox = m_AlarmGridView.EditingControl as TextBox;
            if (textBox != null)
            {
                textBox.Copy();
                return;
            }
            else
            {
                // Rows are copied before deletion, which goes through DeleteSelectedAlarms and so
                // skips the confirmation prompt.
                CopyAlarmsToClipboard();
                DeleteSelectedAlarms();
            }
        }

        public void Copy()
        {
            if (!CanCopy())
                return;

            TextBox textBox = m_AlarmGridView.EditingControl as TextBox;
            if (textBox != null)
            {
                textBox.Copy();
                return;
            }
            else
            {
                CopyAlarmsToClipboard();
            }
        }

        /// <summary>
        /// In a text box editor the clipboard text goes into the cell; otherwise alarms are
        /// inserted as rows.
        /// </summary>
        public void Paste()
        {
            if (!CanPaste())
                return;

            TextBox textBox = m_AlarmGridView.EditingControl as TextBox;
            if (textBox != null)
            {
                textBox.Paste();
                return;
            }
            else
            {
                GetAlarmsFromClipboard();
            }
        }

        /// <summary>
        /// Puts the selected rows on the clipboard in two formats at once: a List&lt;AlarmSpecs&gt;
        /// under the package's own clipboard format and tab-separated text, one line per row.
        /// </summary>
        private void CopyAlarmsToClipboard()
        {
            var dataObject = new DataObject();
            //cbf alarm array
            string strClipboard = "";

            var alarmList = new List<AlarmSpecs>();

            int numSelectedRows = m_AlarmGridView.SelectedRows.Count;

            for (int i = 0; i < numSelectedRows; i++)
            {
                // SelectedRows is read from its last entry to its first.
                var boundItem = m_AlarmGridView.SelectedRows[numSelectedRows - 1 - i].DataBoundItem as VMAlarmConfigSpec;
                if (boundItem != null)
                {
                    string stringConfigSpec = boundItem.ToTabbedString(IsCurrentProtocolCMX());
                    strClipboard += stringConfigSpec;
                    strClipboard += '\n';

                    // When IsCurrentProtocolCMX is true, the e-mail request and subject are left
                    // out of the list entry, matching the hidden e-mail columns.
                    if (IsCurrentProtocolCMX())
                    {
                        alarmList.Add(new AlarmSpecs
                        {
                            TriggerAddress = boundItem.TriggerAddress,
                            TriggDataType = boundItem.TriggDataType,
                            EdgeDetect = boundItem.EdgeDetect,
                            TriggerValue = boundItem.TriggerValue,
                            DeadBandType = boundItem.DeadBandType,
                            DeadBandLevel = boundItem.DeadBandLevel,
                            AlarmMessage = boundItem.AlarmMessage,
                            PrintReq = boundItem.PrintReq,
                            AckRequired = boundItem.AckRequired,
                            DispReq = boundItem.DispReq,
                            Log = boundItem.Log,
                            BackColor = boundItem.BackColor,
                            ForeColor = boundItem.ForeColor
                        });
                    }
                    else
                    {
                        alarmList.Add(new AlarmSpecs
                        {
                            TriggerAddress = boundItem.TriggerAddress,
                            TriggDataType = boundItem.TriggDataType,
                            EdgeDetect = boundItem.EdgeDetect,
                            TriggerValue = boundItem.TriggerValue,
                            DeadBandType = boundItem.DeadBandType,
                            DeadBandLevel = boundItem.DeadBandLevel,
                            AlarmMessage = boundItem.AlarmMessage,
                            PrintReq = boundItem.PrintReq,
                            EmailReq = boundItem.EmailReq,
                            EmailTitle = boundItem.EmailTitle,
                            AckRequired = boundItem.AckRequired,
                            DispReq = boundItem.DispReq,
                            Log = boundItem.Log,
                            BackColor = boundItem.BackColor,
                            ForeColor = boundItem.ForeColor
                        });
                    }
                }
            }
            // Drops the final newline: "A\nB\n" becomes "A\nB".
            strClipboard = strClipboard.Remove(strClipboard.Length - 1);

            // autoConvert false stores the list only under its own format.
            dataObject.SetData(PVcClipBoardFormats.PVC_CBF_ALARM_LIST_FORMAT, false, alarmList);
            dataObject.SetText(strClipboard);

            // Passing true keeps the data on the clipboard after the application exits.
            Clipboard.SetDataObject(dataObject, true);
        }

        /// <summary>
        /// Inserts clipboard alarms into the VM starting at the index of the last entry in
        /// SelectedRows, or 0 with no selection, and prefers the list format over text.
        /// </summary>
        private void GetAlarmsFromClipboard()
        {
            var dataObject = Clipboard.GetDataObject();
            if (dataObject == null)
                return;

            int numSelectedRows = m_AlarmGridView.SelectedRows.Count;
            // With that entry at row 4 and three alarms, they are inserted at 4, 5 and 6 in
            // clipboard order.
            int parseRowIndex = numSelectedRows == 0 ? 0 : m_AlarmGridView.SelectedRows[numSelectedRows - 1].Index;

            IEnumerable<AlarmSpecs> alarmSpecList;
            if (dataObject.GetDataPresent(PVcClipBoardFormats.PVC_CBF_ALARM_LIST_FORMAT))
            {
                alarmSpecList =
                    dataObject.GetData(PVcClipBoardFormats.PVC_CBF_ALARM_LIST_FORMAT) as IEnumerable<AlarmSpecs>;
            }
            else
            {
                //convert from tabbed text
                var strClipboard = Clipboard.GetText();
                if (strClipboard.Length <= 0)
                    return;

                // Text is converted by the VM using the current driver flag, the same flag used
                // when rows are copied as text.
                alarmSpecList = AlarmsVM.ConvertToAlarmSpecs(strClipboard, IsCurrentProtocolCMX());
            }

            if (alarmSpecList == null)
                return;

            // Uses the sequence directly if it already is an array, otherwise copies it into one
            // before the loop.
            var alarmSpecArray = alarmSpecList as AlarmSpecs[] ?? alarmSpecList.ToArray();
            foreach (var alarmSpec in alarmSpecArray)
            {
                //restrict pasting maximum allowed alarms
                if (AlarmsVM.AlarmConfigSpecs.Count >= AlarmsVM.MaxAlarms)
                    break;

                // Keeps the trigger address a valid combo item so the new row does not raise
                // DataError.
                if (!m_TriggerCol.Items.Contains(alarmSpec.TriggerAddress))
                {
                    m_TriggerCol.Items.Add(alarmSpec.TriggerAddress);
                }

                AlarmsVM.AddAlarmConfigSpec(alarmSpec, parseRowIndex);
                parseRowIndex++;
            }

            UpdateAlarmCount();
        }

        /// <summary>
        /// Reads the driver name on every call and compares it ordinally, so case or spacing
        /// differences do not match; returns false without the settings service.
        /// </summary>
        private bool IsCurrentProtocolCMX()
        {
            var svc = Package.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
            if (svc == null)
                return false;
            return (string.CompareOrdinal(svc.GetCurrentCHMIDriverName(), "Allen-Bradley CompactLogix") == 0);          
        }

        /// <summary>
        /// Deletes without asking and is used by Cut. Bound items are gathered first so the VM
        /// removes them in one call after enumeration of SelectedRows ends.
        /// </summary>
        internal void DeleteSelectedAlarms()
        {
            var removeBoundItems = new List<VMAlarmConfigSpec>();
            foreach (DataGridViewRow row in m_AlarmGridView.SelectedRows)
                removeBoundItems.Add((VMAlarmConfigSpec)row.DataBoundItem);
            AlarmsVM.RemoveAlarmConfigSpecs(removeBoundItems);

            UpdateAlarmCount();
        }

        /// <summary>
        /// The VM adds the spec; the count label is refreshed here.
        /// </summary>
        private void m_AddAlarmButton_Click(object sender, EventArgs e)
        {
            AlarmsVM.AddAlarmConfigSpec();
            UpdateAlarmCount();
        }

        private void m_DeleteAlarmsButton_Click(object sender, EventArgs e)
        {
            DeleteAlarmsWithPopup();
        }

        /// <summary>
        /// Asks for confirmation; on No nothing is removed, but the count label is still refreshed.
        /// </summary>
        internal void DeleteAlarmsWithPopup()
        {
            if (System.Windows.Forms.MessageBox.Show(PVcAlarmPkgStrRes.ConfirmDeleteAlarms, PVcAlarmPkgStrRes.Confirm,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                var removeBoundItems = new List<VMAlarmConfigSpec>();
                foreach (DataGridViewRow row in m_AlarmGridView.SelectedRows)
                    removeBoundItems.Add((VMAlarmConfigSpec) row.DataBoundItem);
                AlarmsVM.RemoveAlarmConfigSpecs(removeBoundItems);
            }

            UpdateAlarmCount();
        }

        /// <summary>
        /// Switches between the typical and advanced column sets.
        /// </summary>
        private void m_ModeLnkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            m_AdvancedMode = !m_AdvancedMode;
            UpdateModeView();
        }

        /// <summary>
        /// Only marks the refresh as pending; several events before activation cause one refresh.
        /// </summary>
        private void OnAppLanguageTextChanged(object sender, EventArgs args)
        {
            m_AppLanguageTextChanged = true;
        }

        private void OnTagListChanged(object sender, EventArgs args)
        {
            m_TagListChanged = true;
        }

        /// <summary>
        /// Pending edits are discarded before the application closes.
        /// </summary>
        private void OnApplicationClosed(object sender, EventArgs args)
        {
            CleanupDirtyGridData();
        }

        private void OnApplicationSaved(object sender, EventArgs args)
        {
            CleanupDirtyGridData();
        }

        private void OnProtocolChanged(object sender, EventArgs args)
        {
            UpdateColVisible();
        }

        /// <summary>
        /// Recomputes m_bPvcProject and m_bCompactLogix, or changes nothing if the project service
        /// is missing. When m_bCompactLogix is set, every bound spec gets EmailReq false and an
        /// empty subject, so no e-mail values remain behind the hidden columns.
        /// </summary>
        private void UpdateColVisible()
        {
            var projSvc = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (projSvc == null)
                return;

            var appInfo = projSvc.GetCurrentApplicationInfo();

            m_bPvcProject = (appInfo.Platform.Series == 0);   //pvc app

            // Without the settings service the name is empty, which never matches and leaves
            // m_bCompactLogix false.
            var chmiProtocol = m_settingSvc != null ? m_settingSvc.GetCurrentCHMIDriverName() : "";
            
            m_bCompactLogix = chmiProtocol.Equals("Allen-Bradley CompactLogix");
            if (m_bCompactLogix)
            {
                for (int i = 0; i < m_AlarmGridView.Rows.Count; ++i)
                {
                    var boundItem = m_AlarmGridView.Rows[i].DataBoundItem as VMAlarmConfigSpec;
                    if (boundItem != null)
                    {
                        boundItem.EmailReq = false;
                        // The subject is written only when it is not already empty.
                        if (boundItem.EmailTitle != "")
                        {
                            boundItem.EmailTitle = "";
                        }
                    }
                }
            }
            UpdateModeView();
        }

        /// <summary>
        /// Not used; always reports S_OK.
        /// </summary>
        public int OnCmdUIContextChanged(uint dwCmdUICookie, int fActive)
        {
            return VSConstants.S_OK;
        }

        /*
         * This gets called for each changed property.
         */
        public int OnElementValueChanged(uint elementid, object varValueOld, object varValueNew)
        {
            // Acts only on changes of the active window frame or document frame; any other element
            // id just returns S_OK.
            if (elementid == (uint)VSConstants.VSSELELEMID.SEID_WindowFrame ||
                elementid == (uint)VSConstants.VSSELELEMID.SEID_DocumentFrame)
            {
                // Get the window frame of the active window 
                var newWindowFrame = varValueNew as IVsWindowFrame;
                if (newWindowFrame != null)
                {
                    // Get the document view of the window frame. 
                    object newWindow;
                    var hr = newWindowFrame.GetProperty(
                        (int) __VSFPROPID.VSFPROPID_DocView,
                        out newWindow);
                    // A failed GetProperty skips all work for this change.
                    if (!ErrorHandler.Failed(hr))
                    {
                        // Only react when the alarm tool window becomes active. 
                        var window = newWindow as AlarmToolWindow;
                        if (window != null)
                        {
					        // The deferred language refresh runs once and the flag is cleared.
					        if (m_AppLanguageTextChanged) {
                                AlarmsVM.RefreshAlarmConfigSpecMessage();
                                AlarmsVM.RefreshAlarmConfigSpecSubject();
                                m_AppLanguageTextChanged = false;
					        }

                            // Any edit in progress is discarded whenever the alarm tool window
                            // becomes active.
                            if (m_AlarmGridView.IsCurrentCellInEditMode)
                            {
                                m_AlarmGridView.CancelEdit();
                                m_AlarmGridView.EndEdit();
                            }

                            // The deferred tag refresh runs once, however many TagListChanged
                            // events arrived before activation.
                            if (m_TagListChanged)
                            {
                                RefreshTagName();
                                m_TagListChanged = false;
                            }
                        }
                    }
                }
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Not used; always reports S_OK.
        /// </summary>
        public int OnSelectionChanged(IVsHierarchy pHierOld, uint itemidOld, IVsMultiItemSelect pTorvodexOld,
            ISelectionContainer pScOld, IVsHierarchy pHierNew, uint itemidNew, IVsMultiItemSelect pTorvodexNew,
            ISelectionContainer pScNew)
        {
            return VSConstants.S_OK;
        }
        /// <summary>
        /// The Delete key with rows selected goes through the same confirmation as the Delete
        /// button; Handled stops further processing of the key.
        /// </summary>
        private void m_AlarmGridView_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && CanDelete())
            {
                DeleteAlarmsWithPopup();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Drives both the Delete button's enabled state and the Delete key.
        /// </summary>
        internal bool CanDelete()
        {
            return m_AlarmGridView.SelectedRows.Count > 0;
        }

        /// <summary>
        /// Disposes the designer components and the VM, then clears the VM reference.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                if (AlarmsVM != null)
                {
                    AlarmsVM.Dispose();
                    AlarmsVM = null;
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(AlarmControl));
            m_MainPanel = new System.Windows.Forms.Panel();
            m_AlarmGridView = new JALROTIX.CommonLibrary.Designtime.PVcDataGridView();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.m_AddAlarmButton = new System.Windows.Forms.Button();
            this.m_ModeLnkLabel = new System.Windows.Forms.LinkLabel();
            this.m_DeleteAlarmsButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.m_HistoryPowerCycleCheckBox = new System.Windows.Forms.CheckBox();
            this.m_HistorySizeNumber = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.m_LabelAlarmCount = new System.Windows.Forms.Label();
            m_MainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(m_AlarmGridView)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_HistorySizeNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // m_MainPanel
            // 
            resources.ApplyResources(m_MainPanel, "m_MainPanel");
            m_MainPanel.BackColor = SystemColors.Window;
            m_MainPanel.Controls.Add(m_AlarmGridView);
            m_MainPanel.Controls.Add(this.tableLayoutPanel2);
            m_MainPanel.Controls.Add(this.tableLayoutPanel1);
            m_MainPanel.Controls.Add(this.label4);
            m_MainPanel.Controls.Add(this.label1);
            m_MainPanel.Name = "m_MainPanel";
            // 
            // m_AlarmGridView
            // 
            resources.ApplyResources(m_AlarmGridView, "m_AlarmGridView");
            m_AlarmGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            m_AlarmGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            m_AlarmGridView.Name = "m_AlarmGridView";
            m_AlarmGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            m_AlarmGridView.KeyUp += m_AlarmGridView_OnKeyUp;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.m_AddAlarmButton, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.m_ModeLnkLabel, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.m_DeleteAlarmsButton, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // m_AddAlarmButton
            // 
            resources.ApplyResources(this.m_AddAlarmButton, "m_AddAlarmButton");
            this.m_AddAlarmButton.Name = "m_AddAlarmButton";
            this.m_AddAlarmButton.UseVisualStyleBackColor = true;
            this.m_AddAlarmButton.Click += new System.EventHandler(this.m_AddAlarmButton_Click);
            // 
            // m_ModeLnkLabel
            // 
            resources.ApplyResources(this.m_ModeLnkLabel, "m_ModeLnkLabel");
            this.m_ModeLnkLabel.Name = "m_ModeLnkLabel";
            this.m_ModeLnkLabel.TabStop = true;
            this.m_ModeLnkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_ModeLnkLabel_LinkClicked);
            // 
            // m_DeleteAlarmsButton
            // 
            resources.ApplyResources(this.m_DeleteAlarmsButton, "m_DeleteAlarmsButton");
            this.m_DeleteAlarmsButton.Name = "m_DeleteAlarmsButton";
            this.m_DeleteAlarmsButton.UseVisualStyleBackColor = true;
            this.m_DeleteAlarmsButton.Click += new System.EventHandler(this.m_DeleteAlarmsButton_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_HistoryPowerCycleCheckBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_HistorySizeNumber, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // m_HistoryPowerCycleCheckBox
            // 
            resources.ApplyResources(this.m_HistoryPowerCycleCheckBox, "m_HistoryPowerCycleCheckBox");
            this.m_HistoryPowerCycleCheckBox.Name = "m_HistoryPowerCycleCheckBox";
            this.m_HistoryPowerCycleCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_HistorySizeNumber
            // 
            resources.ApplyResources(this.m_HistorySizeNumber, "m_HistorySizeNumber");
            this.m_HistorySizeNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_HistorySizeNumber.Name = "m_HistorySizeNumber";
            this.m_HistorySizeNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_LabelAlarmCount
            // 
            resources.ApplyResources(this.m_LabelAlarmCount, "m_LabelAlarmCount");
            this.m_LabelAlarmCount.Name = "m_LabelAlarmCount";
            // 
            // AlarmControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_LabelAlarmCount);
            this.Controls.Add(m_MainPanel);
            this.Name = "AlarmControl";
            m_MainPanel.ResumeLayout(false);
            m_MainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(m_AlarmGridView)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_HistorySizeNumber)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel m_MainPanel;

        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Bound to GlobalAlarmSetting.HistorySize by InitializeEditor; its minimum is 1.
        /// </summary>
        private System.Windows.Forms.NumericUpDown m_HistorySizeNumber;
        /// <summary>
        /// Bound to GlobalAlarmSetting.HistoryPowerCycle by InitializeEditor.
        /// </summary>
        private System.Windows.Forms.CheckBox m_HistoryPowerCycleCheckBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Enabled through CanDelete whenever the grid selection changes.
        /// </summary>
        private System.Windows.Forms.Button m_DeleteAlarmsButton;
        /// <summary>
        /// Enabled only while the VM holds fewer than MaxAlarms specs.
        /// </summary>
        private System.Windows.Forms.Button m_AddAlarmButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Shows the mode a click would switch to.
        /// </summary>
        private System.Windows.Forms.LinkLabel m_ModeLnkLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// Text is set by UpdateAlarmCount.
        /// </summary>
        private Label m_LabelAlarmCount;
        /// <summary>
        /// Its built-in clipboard copy is disabled; rows are put on the clipboard by
        /// CopyAlarmsToClipboard. Its KeyUp handler is wired in InitializeComponent.
        /// </summary>
        private PVcDataGridView m_AlarmGridView;
    }
}
