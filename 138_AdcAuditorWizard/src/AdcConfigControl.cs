/*
 * Shows one grid row per port that exists offline, with a port label and two check boxes that
 * mirror the enabled and fail-on-error usage bits of that port's AdcPortInfo. Init counts the
 * offline ports and adds that many rows, then UpdateGuiForSettings fills them in PortInfo's
 * enumeration order and stores each AdcPortInfo in its row's Tag. Cell edits and the two header
 * "all" check boxes write the bits straight into those shared AdcPortInfo objects and raise
 * AdcSettingsChanged. Code that sets cell values itself clears m_handleCellValueChange first, so
 * that CellValueChanged ignores those writes. Init must run before the other calls, since they all
 * read m_adcInfo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using DALMELIO.DrvAPI;

namespace AdcAuditorWizard
{
    /**
     * This control lets the user configure the ADC usage settings of each port.
     */
    internal class AdcConfigControl : UserControl
    {
        /// <summary>
        /// Set to -1 by the constructor. On this port the fail-on-error box is read-only and
        /// follows the enable box, and the port is left out of the fail-on-error header state.
        /// </summary>
        public int SafetyCardPort { get; set; }
        /// <summary>
        /// Set to -1 by the constructor. This port's row shows both boxes unchecked and read-only,
        /// and both header handlers skip it.
        /// </summary>
        public int S3SafetyCardPort { get; set; }

        private AdcInfo m_adcInfo;

        /// <summary>
        /// These indices must match the column order given to Columns.AddRange: portCol, then
        /// enableAdcColumn, then failOnErrorColumn.
        /// </summary>
        private const int AdcEnableCol = 1;
        private const int FailOnErrorCol = 2;

        /// <summary>
        /// Defaults to false, so CellValueChanged does nothing until the first UpdateGuiForSettings
        /// finishes.
        /// </summary>
        private bool m_handleCellValueChange;

        public event EventHandler<EventArgs> AdcSettingsChanged;

        public AdcConfigControl()
        {
            SafetyCardPort = -1;
            S3SafetyCardPort = -1;
            // Must run before the header subscriptions, because the columns are created here. The
            // casts expect both check columns to use DatagridViewCheckBoxHeaderCell headers.
            InitializeComponent();
            ((DatagridViewCheckBoxHeaderCell)adcSettingsDataGrid.Columns[AdcEnableCol].HeaderCell).
                CheckBoxClicked += AdcEnableAll_CheckBoxClicked;
            ((DatagridViewCheckBoxHeaderCell)adcSettingsDataGrid.Columns[FailOnErrorCol].HeaderCell).
                CheckBoxClicked += AdcFailOnErrorAll_CheckBoxClicked;
        }

        private void AdcEnableAll_CheckBoxClicked(object sender, DataGridViewCheckBoxHeaderCellEventArgs e)
        {
            m_handleCellValueChange = false;
            // Checked is nullable, and Value throws if the header passes null.
            bool check = e.Checked.Value;

            for (int row = 0; row < adcSettingsDataGrid.Rows.Count; ++row)
            {
                // Each row keeps its port in Tag.
                AdcPortInfo portInfo = (AdcPortInfo)adcSettingsDataGrid.Rows[row].Tag;
                // The S3 safety card port keeps its stored bits and its forced-unchecked cells.
                if (portInfo.PortNumber != S3SafetyCardPort)
                {
                    if (check)
                    {
                        portInfo.Usage |= AdcUsageSetting.A_AdcEnabled;
                    }
                    else
                    {
                        portInfo.Usage &= ~AdcUsageSetting.A_AdcEnabled;
                    }
                    // Here the safety card's fail-on-error bit follows its enable bit, as it does
                    // in CellValueChanged.
                    if (portInfo.PortNumber == SafetyCardPort)
                    {
                        if (check)
                        {
                            portInfo.Usage |= AdcUsageSetting.B_AdcFailOnError;
                        }
                        else
                        {
                            portInfo.Usage &= ~AdcUsageSetting.B_AdcFailOnError;
                        }
                        adcSettingsDataGrid[FailOnErrorCol, row].Value = check;
                    }
                    adcSettingsDataGrid[AdcEnableCol, row].Value = check;
                }
            }

            // The event is raised once after the whole loop, not once per row.
            ThreadInvoker.InvokeEvent(AdcSettingsChanged, this, EventArgs.Empty);
            m_handleCellValueChange = true;
        }

        private void AdcFailOnErrorAll_CheckBoxClicked(object sender, DataGridViewCheckBoxHeaderCellEventArgs e)
        {
            m_handleCellValueChange = false;
            bool check = e.Checked.Value;

            for (int row = 0; row < adcSettingsDataGrid.Rows.Count; ++row)
            {
                AdcPortInfo portInfo = (AdcPortInfo)adcSettingsDataGrid.Rows[row].Tag;
                // Port 0 and both safety ports keep their own fail-on-error bits;
                // UpdateHeaderCheckBoxes leaves port 0 and the safety card port out of this column
                // too.
                if (portInfo.PortNumber == 0 ||
                    portInfo.PortNumber == SafetyCardPort ||
                    portInfo.PortNumber == S3SafetyCardPort)
                    continue;
                if (check)
                {
                    portInfo.Usage |= AdcUsageSetting.B_AdcFailOnError;
                }
                else
                {
                    portInfo.Usage &= ~AdcUsageSetting.B_AdcFailOnError;
                }
                adcSettingsDataGrid[FailOnErrorCol, row].Value = check;
            }

            ThreadInvoker.InvokeEvent(AdcSettingsChanged, this, EventArgs.Empty);
            m_handleCellValueChange = true;
        }

        /// <summary>
        /// With 4 ports of which 3 exist offline, three empty rows (0 to 2) are added here and
        /// filled by UpdateGuiForSettings.
        /// </summary>
        public void Init(AdcInfo info)
        {
            m_adcInfo = info;
            // Adds one empty row per port that exists offline, before the rows are filled by position.
            int offlineCount = 0;
            foreach (AdcPortInfo portInfo in m_adcInfo.PortInfo.Values)
            {
                if (portInfo.ExistsOffline)
                    ++offlineCount;
            }
            // Rows.Add with a count below 1 throws, hence the guard.
            if (offlineCount > 0)
                adcSettingsDataGrid.Rows.Add(offlineCount);

            UpdateGuiForSettings();
        }

        /// <summary>
        /// iRow advances only for offline ports, so row n receives the nth offline port. This
        /// matches the row count Init created, as long as PortInfo has not changed in between.
        /// </summary>
        public void UpdateGuiForSettings()
        {
            m_handleCellValueChange = false;
            int iRow = 0;
            foreach (KeyValuePair<int, AdcPortInfo> pair in m_adcInfo.PortInfo)
            {
                if (pair.Value.ExistsOffline)
                {
                    adcSettingsDataGrid.Rows[iRow].Tag = pair.Value;
                    int aiInputMode, portType, noOfChannels;
                    bool internalSupport;
                    string portInternalName, portName;
                    ((ZenmeTro.DeviceAccess)m_adcInfo.OfflineDA).GetPortDeviceInfo(pair.Key, out aiInputMode, out portType, out noOfChannels,
                                                          out internalSupport, out portInternalName, out portName);
                    adcSettingsDataGrid[portCol.Index, iRow].Value = String.Format("{0} - {1}", pair.Key, portInternalName);
                    adcSettingsDataGrid[enableAdcColumn.Index, iRow].Value =
                        ((pair.Value.Usage & AdcUsageSetting.A_AdcEnabled) != 0);
                    // Row 0's fail-on-error value is never set; CellPainting paints only the
                    // background of that cell.
                    if (iRow > 0)
                    {
                        adcSettingsDataGrid[failOnErrorColumn.Index, iRow].Value =
                            ((pair.Value.Usage & AdcUsageSetting.B_AdcFailOnError) != 0);
                    }
                    // A read-only cell makes CellPainting draw a disabled glyph instead of the
                    // normal one.
                    if (pair.Key == SafetyCardPort)
                        adcSettingsDataGrid[failOnErrorColumn.Index, iRow].ReadOnly = true;
                    // Only the cells are forced unchecked; the port's Usage bits are not touched.
                    if (pair.Key == S3SafetyCardPort)
                    {
                        adcSettingsDataGrid[enableAdcColumn.Index, iRow].ReadOnly = true;
                        adcSettingsDataGrid[enableAdcColumn.Index, iRow].Value = false;
                        adcSettingsDataGrid[failOnErrorColumn.Index, iRow].ReadOnly = true;
                        adcSettingsDataGrid[failOnErrorColumn.Index, iRow].Value = false;
                    }
                    ++iRow;
                }
            }

            UpdateHeaderCheckBoxes(AdcUsageSetting.A_AdcEnabled);
            UpdateHeaderCheckBoxes(AdcUsageSetting.B_AdcFailOnError);


            // In a hard run the grid is read-only as a whole, so CellPainting draws every box in
            // the disabled style.
            if (m_adcInfo.IsHardRun)
            {
                adcSettingsDataGrid.ReadOnly = true;
                adcSettingsDataGrid.Enabled = false;
            }

            m_handleCellValueChange = true;
        }

        private void adcSettingsDataGrid_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Row -1 is the header. Ending the edit on mouse-up commits the check box click at
            // once, so CellValueChanged fires without leaving the cell.
            if (e.RowIndex != -1)
            {
                adcSettingsDataGrid.EndEdit();
            }
        }

        /// <summary>
        /// For the safety card port, writing its fail-on-error cell at 199 while the flag is still
        /// true re-enters this handler for that column. That inner call sets the fail-on-error bit,
        /// refreshes the header and raises the event before the outer call does the same.
        /// </summary>
        private void adcSettingsDataGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!m_handleCellValueChange || e.RowIndex < 0)
                return;

            AdcPortInfo info = (AdcPortInfo) adcSettingsDataGrid.Rows[e.RowIndex].Tag;
            // The cast expects both check columns to hold bool values.
            bool checkValue = (bool) adcSettingsDataGrid[e.ColumnIndex, e.RowIndex].Value;
            AdcUsageSetting usageChange;
            if (e.ColumnIndex == enableAdcColumn.Index)
            {
                if (checkValue)
                {
                    info.Usage |= AdcUsageSetting.A_AdcEnabled;
                }
                else
                {
                    info.Usage &= ~AdcUsageSetting.A_AdcEnabled;
                }
                usageChange = AdcUsageSetting.A_AdcEnabled;
                if (info.PortNumber == SafetyCardPort)
                {
                    adcSettingsDataGrid[failOnErrorColumn.Index, e.RowIndex].Value = checkValue;
                }
            }
            else if (e.ColumnIndex == failOnErrorColumn.Index)
            {
                if (checkValue)
                {
                    info.Usage |= AdcUsageSetting.B_AdcFailOnError;
                }
                else
                {
                    info.Usage &= ~AdcUsageSetting.B_AdcFailOnError;
                }
                usageChange = AdcUsageSetting.B_AdcFailOnError;
            }
            else
            {
                // Edits in the port column change no setting.
                return;
            }

            UpdateHeaderCheckBoxes(usageChange);
            ThreadInvoker.InvokeEvent(AdcSettingsChanged, this, EventArgs.Empty);

            adcSettingsDataGrid.CurrentCell = null;
        }

        /// <summary>
        /// Scans every port in PortInfo, including ports that have no row. The two flags really
        /// mean "some port has the bit" and "some port lacks it". With bits 1, 0, 1 both become
        /// true and the header turns mixed (null); if no port is counted, both stay false and the
        /// header is also null.
        /// </summary>
        private void UpdateHeaderCheckBoxes(AdcUsageSetting usageTest)
        {
            int columnIndex;
            // Any value other than A_AdcEnabled selects the fail-on-error column.
            if (usageTest == AdcUsageSetting.A_AdcEnabled)
            {
                columnIndex = AdcEnableCol;
            }
            else
            {
                columnIndex = FailOnErrorCol;
            }

            bool allUnused = false;
            bool allUsed = false;
            foreach (AdcPortInfo info in m_adcInfo.PortInfo.Values)
            {
                if (usageTest == AdcUsageSetting.B_AdcFailOnError && //not the fail on error for port 0 or the safety card port
                    (info.PortNumber == 0 || info.PortNumber == SafetyCardPort))
                    continue;
                if ((info.Usage & usageTest) != 0)
                {
                    allUsed = true;
                }
                else
                {
                    allUnused = true;
                }
            }

            if (allUsed == allUnused)
            {
                // Some are using and some aren't, this is indeterminate state
                ((DatagridViewCheckBoxHeaderCell) adcSettingsDataGrid.Columns[columnIndex].HeaderCell).
                    IsChecked = null;
            }
            else
            {
                // Either they are all checked or all unchecked
                ((DatagridViewCheckBoxHeaderCell) adcSettingsDataGrid.Columns[columnIndex].HeaderCell).
                    IsChecked = allUsed;
            }
        }

        private void adcSettingsDataGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Skips the port column and the header row, leaving them to default painting.
            if (e.ColumnIndex < AdcEnableCol || e.RowIndex < 0)
                return;
            DataGridViewCell cell = adcSettingsDataGrid[e.ColumnIndex, e.RowIndex];
            // Don't paint the fail on error check box of the first row.
            if (e.ColumnIndex == FailOnErrorCol && e.RowIndex == 0)
            {
                e.PaintBackground(e.CellBounds, false);
                e.Handled = true;
                return;
            }
            // Paint the checkbox if it is disabled
            if (cell.ReadOnly || cell.DataGridView.ReadOnly)
            {
                // The glyph is centred in the cell: a 61-pixel-wide cell with a 13-pixel glyph
                // gives an X offset of (60 - 13) / 2 = 23.
                Size checkBoxSize = CheckBoxRenderer.GetGlyphSize(e.Graphics, CheckBoxState.UncheckedNormal);
                CheckBoxState state;
                // Values are compared both as bool and as CheckState; anything else is drawn as
                // mixed.
                if (cell.Value.Equals(true) || cell.Value.Equals(CheckState.Checked))
                {
                    state = CheckBoxState.CheckedDisabled;
                }
                else if (cell.Value.Equals(false) || cell.Value.Equals(CheckState.Unchecked))
                {
                    state = CheckBoxState.UncheckedDisabled;
                }
                else
                {
                    state = CheckBoxState.MixedDisabled;
                }
                e.PaintBackground(e.CellBounds, false);
                CheckBoxRenderer.DrawCheckBox(e.Graphics,
                                              new Point(
                                                  e.CellBounds.X + ((e.CellBounds.Width - 1) - checkBoxSize.Width) / 2,
                                                  e.CellBounds.Y + (e.CellBounds.Height - checkBoxSize.Height) / 2),
                                              state);
                // Handled stops the grid's own painting, which would otherwise draw over the
                // disabled glyph.
                e.Handled = true;
            }
        }

        #region ComponentDesigner

        private IContainer components;

        /// <summary>
        /// Releases the designer's component container before the base control's resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of columns in AddRange fixes the indices used by AdcEnableCol and
        /// FailOnErrorCol. EditOnEnter puts a cell into edit mode as soon as it is entered, which
        /// CellMouseUp then commits.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdcConfigControl));
            adcSettingsDataGrid = new System.Windows.Forms.DataGridView();
            portCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            enableAdcColumn = new AdcCheckColumn();
            failOnErrorColumn = new AdcCheckColumn();
            label1 = new System.Windows.Forms.Label();
            dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(adcSettingsDataGrid)).BeginInit();
            SuspendLayout();
            // 
            // adcSettingsDataGrid
            // 
            adcSettingsDataGrid.AllowUserToAddRows = false;
            adcSettingsDataGrid.AllowUserToDeleteRows = false;
            adcSettingsDataGrid.AllowUserToResizeColumns = false;
            adcSettingsDataGrid.AllowUserToResizeRows = false;
            adcSettingsDataGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            adcSettingsDataGrid.BackgroundColor = System.Drawing.SystemColors.Control;
            adcSettingsDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            adcSettingsDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            adcSettingsDataGrid.Columns.AddRange(new DataGridViewColumn[] { portCol, enableAdcColumn, failOnErrorColumn });
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            adcSettingsDataGrid.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(adcSettingsDataGrid, "adcSettingsDataGrid");
            adcSettingsDataGrid.EditMode = DataGridViewEditMode.EditOnEnter;
            adcSettingsDataGrid.Name = "adcSettingsDataGrid";
            adcSettingsDataGrid.RowHeadersVisible = false;
            adcSettingsDataGrid.CellMouseUp += new DataGridViewCellMouseEventHandler(adcSettingsDataGrid_CellMouseUp);
            adcSettingsDataGrid.CellPainting += new DataGridViewCellPaintingEventHandler(adcSettingsDataGrid_CellPainting);
            adcSettingsDataGrid.CellValueChanged += new DataGridViewCellEventHandler(adcSettingsDataGrid_CellValueChanged);
            // 
            // portCol
            // 
            portCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(portCol, "portCol");
            portCol.Name = "portCol";
            portCol.ReadOnly = true;
            portCol.Resizable = DataGridViewTriState.False;
            portCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // enableAdcColumn
            // 
            enableAdcColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(enableAdcColumn, "enableAdcColumn");
            enableAdcColumn.Name = "enableAdcColumn";
            enableAdcColumn.Resizable = DataGridViewTriState.False;
            // 
            // failOnErrorColumn
            // 
            failOnErrorColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(failOnErrorColumn, "failOnErrorColumn");
            failOnErrorColumn.Name = "failOnErrorColumn";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            dataGridViewTextBoxColumn1.Resizable = DataGridViewTriState.False;
            dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // AdcConfigControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(adcSettingsDataGrid);
            Controls.Add(label1);
            Name = "AdcConfigControl";
            ((System.ComponentModel.ISupportInitialize)(adcSettingsDataGrid)).EndInit();
            ResumeLayout(false);
        }

        private DataGridView adcSettingsDataGrid;
        private DataGridViewTextBoxColumn portCol;
        private AdcCheckColumn enableAdcColumn;
        private AdcCheckColumn failOnErrorColumn;
        private Label label1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;

        #endregion
    }
}
