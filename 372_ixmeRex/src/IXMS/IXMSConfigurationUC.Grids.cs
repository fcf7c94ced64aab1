/*
 * Fills the configuration control's combo boxes and grid combo columns, then handles the events of
 * its mapping grids and its Enron report editor. Most lists are built from enum values, shown
 * either as the member name or as the member's DescriptionAttribute text, so
 * InitializeFormControls must run before any grid cell can hold one of those values. Tag browsing
 * always refreshes iXMSDevice's tag set with BuildTagList first. Several fields carry state
 * between handlers: enronReportTagList links the base-tag lookup to field recommendation and the
 * field selector dialogs, tagType passes a browsed tag's type to the DNP3 consistency check, and
 * suspendEnronReportGridRenumbering stops renumbering during a row insert. Edits mark the form
 * with DirtyForm and are committed by AcceptEdits.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;

using ZalveLia.ObviFen.Viewpoints.Dictionary;

using ixmeRex;
using ixmeRex.EnronModbusIXMS;
using ixmeRex.ZalveLia;
using ixmeRex.StandardModbus;
using ixmeRex.Utility;
using telvoTor.Utility;
using ixmeRex.WMP;
using ixmeRex.DNP3;

#endregion

namespace ixmeRex.IXMS
{
    public partial class IXMSConfigurationUC : UserControl
    {
        /// <summary>
        /// Fills the combo boxes and grid columns of the form.
        /// </summary>
        public void InitializeFormControls()
        {
            // DNP3 Serial Port 2
            // ########################

            //Serial Port RTU
            comboBAUD2.Items.Clear();
            // Each baud combo accepts only list values. The lists hold description strings, not
            // enum names, so any code that maps a selection back to a rate must go through the
            // same text.
            comboBAUD2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBAUD3.Items.Clear();
            comboBAUD3.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBAUD4.Items.Clear();
            comboBAUD4.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (IXMSSerialBaud x in Enum.GetValues(typeof(IXMSSerialBaud)))
            {
                System.Reflection.FieldInfo fieldInfo = typeof(IXMSSerialBaud).GetField(x.ToString());
                // Every enum member must carry a DescriptionAttribute, because the result is used
                // without a null check. The same lookup pattern repeats below for the assembly,
                // MAC, key wrap, address offset and WMP mode lists.
                DescriptionAttribute descriptionAttribute = (DescriptionAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(DescriptionAttribute));
                comboBAUD2.Items.Add(descriptionAttribute.Description);
                comboBAUD3.Items.Add(descriptionAttribute.Description);
                // Only rates declared before Baud19200 go to port 4, so this relies on the enum's
                // numeric order matching ascending baud rate. Ports 2 and 3 get every rate.
                if (x < IXMSSerialBaud.Baud19200)
                        comboBAUD4.Items.Add(descriptionAttribute.Description);
            }

            comboParity2.Items.Clear();
            comboParity2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboParity3.Items.Clear();
            comboParity3.DropDownStyle = ComboBoxStyle.DropDownList;
            comboParity4.Items.Clear();
            comboParity4.DropDownStyle = ComboBoxStyle.DropDownList;
            // Parity combos show the raw enum member names, unlike the baud combos, which show
            // descriptions.
            foreach (IXMSSerialParity x in Enum.GetValues(typeof(IXMSSerialParity)))
            {
                comboParity2.Items.Add(x.ToString());
                comboParity3.Items.Add(x.ToString());
                comboParity4.Items.Add(x.ToString());
            }

            // Assembly Instance
            // #####################
            comboAssembly.Items.Clear();
            comboAssembly.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (IXMSAssemblyInstanceType x in Enum.GetValues(typeof(IXMSAssemblyInstanceType)))
            {
                System.Reflection.FieldInfo fieldInfo = typeof(IXMSAssemblyInstanceType).GetField(x.ToString());
                DescriptionAttribute descriptionAttribute = (DescriptionAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(DescriptionAttribute));
                // Members whose description is "Unknown" are left out, so that value can never be
                // picked in the combo.
                if (descriptionAttribute.Description != "Unknown") 
                {
                    comboAssembly.Items.Add(descriptionAttribute.Description);
                }
            }
            // Preselects the first listed assembly. This needs at least one member whose
            // description is not "Unknown", or the Items[0] lookup throws.
            comboAssembly.Text = comboAssembly.Items[0].ToString();

            // DNP3 IEEE 1815 Combos
            // ######################
            comboDNPMACAlgorithm.Items.Clear();
            comboDNPMACAlgorithm.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (DNP3Config.DNPMACAlgorithm x in Enum.GetValues(typeof(DNP3Config.DNPMACAlgorithm)))        
            {
                System.Reflection.FieldInfo fieldInfo = typeof(DNP3Config.DNPMACAlgorithm).GetField(x.ToString());
                DescriptionAttribute descriptionAttribute = (DescriptionAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(DescriptionAttribute));
                comboDNPMACAlgorithm.Items.Add(descriptionAttribute.Description);
            }

            comboDNPKeyWrapAlgorithm.Items.Clear();
            comboDNPKeyWrapAlgorithm.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (DNP3Config.DNPKeyWrapAlgorithm x in Enum.GetValues(typeof(DNP3Config.DNPKeyWrapAlgorithm)))
            {
                System.Reflection.FieldInfo fieldInfo = typeof(DNP3Config.DNPKeyWrapAlgorithm).GetField(x.ToString());
                DescriptionAttribute descriptionAttribute = (DescriptionAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(DescriptionAttribute));
                comboDNPKeyWrapAlgorithm.Items.Add(descriptionAttribute.Description);
            }

            comboDNPAggressiveMode.Items.Clear();
            comboDNPAggressiveMode.DropDownStyle = ComboBoxStyle.DropDownList;
            comboDNPAggressiveMode.Items.Add("Disabled");
            comboDNPAggressiveMode.Items.Add("Enabled");

            // DNP3 Outstation Group Map
            // ########################
            DataGridViewComboBoxColumn dnpGroupColumn = (DataGridViewComboBoxColumn)gridDNPMap.Columns["colDNPGroup"];
            dnpGroupColumn.Items.Clear();
            // With no DNP3 definitions loaded, the group column stays empty and no group can be
            // chosen in the DNP3 map.
            if (iXMSDevice.DNP3Definitions != null)
            {
                foreach (DNP3GroupItem x in iXMSDevice.DNP3Definitions.ObjectGroups)
                {
                    // Only groups that allow outstation use are offered, each shown by its
                    // FullName.
                    if (x.AllowOutstation)
                    {
                        dnpGroupColumn.Items.Add(x.FullName);
                    }
                }
            }

            // Enron Combos
            // ############
            comboModbusAddr.Items.Clear();
            comboModbusAddr.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (IXMSModbusAddressOffsetType x in Enum.GetValues(typeof(IXMSModbusAddressOffsetType)))
            {
                System.Reflection.FieldInfo fieldInfo = typeof(IXMSModbusAddressOffsetType).GetField(x.ToString());
                DescriptionAttribute descriptionAttribute = (DescriptionAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(DescriptionAttribute));
                comboModbusAddr.Items.Add(descriptionAttribute.Description);
            }

            comboBaseAddress.Items.Clear();
            comboBaseAddress.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (IXMSModbusAddressOffsetType x in Enum.GetValues(typeof(IXMSModbusAddressOffsetType)))
            {
                System.Reflection.FieldInfo fieldInfo = typeof(IXMSModbusAddressOffsetType).GetField(x.ToString());
                DescriptionAttribute descriptionAttribute = (DescriptionAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(DescriptionAttribute));
                comboBaseAddress.Items.Add(descriptionAttribute.Description);
            }

            
            // Load column with data types supported by iXM Scanner
            DataGridViewComboBoxColumn enronDataTypeColumn = (DataGridViewComboBoxColumn)gridEnronMap.Columns["colEnronDataType"];
            enronDataTypeColumn.Items.Clear();
            foreach (ZalveLiaTagDataType x in Enum.GetValues(typeof(ZalveLiaTagDataType)))
            {
                // Offers every data type name. gridEnronMap_CellContentClick writes
                // tag.Type.ToString() into this column, which matches one of these names.
                enronDataTypeColumn.Items.Add(x.ToString());
            }
            
            
            // Enron Report Subpage
            comboEnronReport.DropDownStyle = ComboBoxStyle.DropDownList;

            // Standard Modbus Combos
            // ###################
            
            // Load column with register types supported by XMG
            DataGridViewComboBoxColumn modbusRegisterRangeColumn = (DataGridViewComboBoxColumn)gridModbusMapping.Columns["colModbusRegisterRange"];
            modbusRegisterRangeColumn.Items.Clear();
            foreach (IXMS_ModbusRegisterType x in Enum.GetValues(typeof(IXMS_ModbusRegisterType)))
            {
                // Only four of the register type members are offered in the Modbus mapping column.
                if (
                        x == IXMS_ModbusRegisterType.CS
                    ||  x == IXMS_ModbusRegisterType.IS
                    ||  x == IXMS_ModbusRegisterType.IR
                    ||  x == IXMS_ModbusRegisterType.HR
                )
                    modbusRegisterRangeColumn.Items.Add(x.ToString());
            }

            // Load column with data types supported by iXM Scanner
            DataGridViewComboBoxColumn modbusDataTypeColumn = (DataGridViewComboBoxColumn)gridModbusMapping.Columns["colModbusDataType"];
            modbusDataTypeColumn.Items.Clear();
            foreach (ZalveLiaTagDataType x in Enum.GetValues(typeof(ZalveLiaTagDataType)))
            {
                modbusDataTypeColumn.Items.Add(x.ToString());
            }
            
            // Load column with modifier tags
            DataGridViewComboBoxColumn modbusModifierColumn = (DataGridViewComboBoxColumn)gridModbusMapping.Columns["colModbusModifier"];
            modbusModifierColumn.Items.Clear();
            foreach (IXMSModbusModifier x in Enum.GetValues(typeof(IXMSModbusModifier)))
            {
                modbusModifierColumn.Items.Add(x.ToString());
            }
            
            // WMP Combos
            // #########
            
            // Load list with modes from XMG
            comboWMPMode.DropDownStyle = ComboBoxStyle.DropDownList;
            comboWMPMode.Items.Clear();
            comboWMPMode.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (WMP.WMPMode x in Enum.GetValues(typeof(WMP.WMPMode)))
            {
                System.Reflection.FieldInfo fieldInfo = typeof(WMP.WMPMode).GetField(x.ToString());
                DescriptionAttribute descriptionAttribute = (DescriptionAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(DescriptionAttribute));
                comboWMPMode.Items.Add(descriptionAttribute.Description);
            }            
            
            // Load WMP operating mode
            comboOperatingMode.Items.Clear();
            // Binding a DataSource fills the list from the enum values, so the Items.Clear above
            // leaves nothing behind. SelectedIndex 1 picks the second enum value and needs at
            // least two members. The combo and the channel ID box are then disabled, so users
            // cannot change either one.
            comboOperatingMode.DataSource = Enum.GetValues(typeof(WMP.WMPOperatingMode));
            comboOperatingMode.SelectedIndex = 1;
            comboOperatingMode.DropDownStyle = ComboBoxStyle.DropDownList;
            comboOperatingMode.Enabled = false;
            txtWMPChannelID.Enabled = false;
            

            
            // Center Groupbox Titles
            CenterGroupBoxTitle(grpEthenet);
        }
        
        /// <summary>
        /// Helper to center text in group boxes.
        /// </summary>
        /// <param name="groupbox"></param>
        private void CenterGroupBoxTitle(GroupBox groupbox)
        {
            // AutoSize is off and no width is set, so the label keeps its default width. The
            // centring below uses that width, not the width of the title text.
            Label label = new Label
            {
                AutoSize = false,
                TextAlign = ContentAlignment.MiddleCenter,
                Dock = DockStyle.None
            };
            label.Text = groupbox.Text;
            // Clearing the group box text stops the title from being drawn twice. The label now
            // carries it.
            groupbox.Text = "";
            label.Left = (groupbox.Width - label.Width) / 2;
            // A small negative Top moves the label onto the box's top edge. The white background
            // hides the border line behind the text.
            label.Top = -4;
            label.BackColor = Color.White;
            label.Parent = groupbox;
        }
        
        // Enron Report Methods.
        // #####################
        private void AddNewEnronReport()
        {
            // Refresh Tag list
            iXMSDevice.BuildTagList();
            
            // Open add report dialog.
            IXMSEnronReportAddForm frm = new IXMSEnronReportAddForm(config.IXMSEnronModbusConfig, iXMSDevice.ZalveLiaTagSet);
            // The dialog gets the Enron Modbus config and the freshly rebuilt tag set. Only
            // RegisterReference and BaseTag are read back from it.
            frm.ShowDialog();
            if (frm.Accepted)
            {
                comboEnronReport.Items.Add(frm.RegisterReference.ToString());
                comboEnronReport.Text = frm.RegisterReference.ToString();
                txtEnronReportBaseTag.Text = frm.BaseTag;
                // A new report starts with no date/time tag and an empty field grid.
                // RecommendEnronFields fills both again further down.
                txtEnronReportDTTag.Text = "";
                gridEnronReportField.Rows.Clear();
            }
            // The lock is set even when the dialog was cancelled.
            UpdateEnronReportLock(true);
            
            // Build Enron Report Tag List
            BuildEnronReportTagList();
            
            // Recommended Items from Enron Report.
            RecommendEnronFields();
        }    
        /// <summary>
        /// Takes the tag named in the base tag box and uses its first member, record 0, as the
        /// template for the report layout. The members of that record become the available fields.
        /// For example, a base tag whose members are records R[0], R[1] and so on, where R[0] holds
        /// T, A and B, yields the field list T, A, B.
        /// </summary>
        private void BuildEnronReportTagList()
        {
            // The list is reset to empty before any early return. Later callers therefore see an
            // empty list, never null or a stale list from a previous base tag.
            enronReportTagList = new List<ZalveLiaTag>();
            
            if (string.IsNullOrEmpty(txtEnronReportBaseTag.Text))
            {
                return;
            }
            
            // Refresh Tag list
            iXMSDevice.BuildTagList();
            
            // Check if tag tag set fetch was successful
            if (iXMSDevice.ZalveLiaTagSet == null)
            {
                return;
            }
            
            // Find Enron Report base tag
            ZalveLiaTag enronReportTag = iXMSDevice.ZalveLiaTagSet.GetTagFromTagname(txtEnronReportBaseTag.Text);
            if (enronReportTag == null)
            {
                Console.WriteLine("Cannot resolve base tag");
                return;
            }
            
            // Check for number of members at this level.
            if (enronReportTag.Members.Count < 1)
            {
                Console.WriteLine("Base tag has no members.");
                return;
            }
            
            // Expand to first member
            ZalveLiaTag firstRecord = enronReportTag.Members[0];
            // The first record's path is shown even when that record turns out to have no members.
            txtEnronReportFirstRecordTag.Text = firstRecord.Path;
            
            // Check for number of members at this level.
            if (firstRecord.Members.Count < 1)
            {
                Console.WriteLine("FirstRecordTag tag has no members.");
                return;
            }
            
            // Enerate Field List.
            foreach (ZalveLiaTag member in firstRecord.Members)
            {
                enronReportTagList.Add(member);
            }
        }
        /// <summary>
        /// Refills the field grid from enronReportTagList. The first TIME member becomes the
        /// date/time tag, and each REAL member becomes a numbered row. For example, members T
        /// (TIME), A (INT), B (REAL) and C (REAL) give a date/time tag of T's suffix and rows (1,
        /// B) and (2, C).
        /// </summary>
        private void RecommendEnronFields()
        {
            // Check if the tag list is ready.
            if (enronReportTagList == null)
                return;
            
            // Build Recommended Field Lists
            txtEnronReportDTTag.Text = "";

            gridEnronReportField.Rows.Clear();
            int index = 1;
            foreach (ZalveLiaTag member in enronReportTagList)
            {
                // Recommend the first time tag
                if (string.IsNullOrEmpty(txtEnronReportDTTag.Text))
                {
                    if (member.Type == ZalveLiaTagDataType.TIME)
                    {
                        txtEnronReportDTTag.Text = member.PathSuffix;
                    }
                }
                
                // Recommend REAL
                if (member.Type == ZalveLiaTagDataType.REAL)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    row = (DataGridViewRow)gridEnronReportField.RowTemplate.Clone();
                    // The cell order must match the grid's column order: index, field name, then
                    // the browse button text.
                    row.CreateCells(gridEnronReportField, new object[] {index, member.PathSuffix, "..."});
                    gridEnronReportField.Rows.Add(row);
                    index++;
                }
            }            
            // Rows are added in ascending index order already, so sorting by colIndex keeps that
            // order and applies the grid's sort state.
            gridEnronReportField.Sort(colIndex, System.ComponentModel.ListSortDirection.Ascending);
        }
        private void BrowseEnronReportBaseTag()
        {
            // Refresh Tag list
            iXMSDevice.BuildTagList();
            
            // Open tag browser.
            ZalveLiaTagFilter f = new ZalveLiaTagFilter();
            
            // The filter first turns off atomic types, then allows STRUCT, BLOCK and only the Dim1
            // option among the dimension flags.
            f.DisableAtomics();
            f.AllowSTRUCT = true;
            f.AllowDim0 = false;
            f.AllowDim1 = true;
            f.AllowDim2 = false;
            f.AllowDim3 = false;
            f.AllowBLOCK=true;
            
            // Get Selected tag
            ZalveLiaTagBrowser frm = new ZalveLiaTagBrowser(iXMSDevice.ZalveLiaTagSet, f);
            frm.ShowDialog();
            if (frm.SelectedTag != null)
            {
                this.txtEnronReportBaseTag.Text = frm.SelectedTag.Path;
                // Choosing a base tag rebuilds the field list but does not re-run the field
                // recommendation, so existing grid rows stay as they are.
                UpdateEnronReportLock(true);
                BuildEnronReportTagList();
            }
        }
        private void BrowseEnronReportDateTime()
        {
            // The second argument is true here and false in BrowseEnronReportField. In both
            // methods only the first selected item is used.
            IXMSEnronFieldSelectorForm frm = new IXMSEnronFieldSelectorForm(enronReportTagList, true);
            frm.ShowDialog();
            if (frm.Accepted)
            {
                if (frm.SelectedItems != null)
                {
                    if (frm.SelectedItems.Count > 0)
                    {
                        this.txtEnronReportDTTag.Text = frm.SelectedItems[0].PathSuffix;
                    }
                }
            }
        }        
        /// <summary>
        /// Returns the PathSuffix of the first selected field. It returns null when the dialog is
        /// cancelled or nothing is selected, and callers treat null or empty as no change.
        /// </summary>
        private string BrowseEnronReportField()
        {
            IXMSEnronFieldSelectorForm frm = new IXMSEnronFieldSelectorForm(enronReportTagList, false);
            frm.ShowDialog();
            if (frm.Accepted)
            {
                if (frm.SelectedItems != null)
                {
                    if (frm.SelectedItems.Count > 0)
                    {
                        return frm.SelectedItems[0].PathSuffix;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Writes 1..N into colIndex in row order. The scroll position is saved first because
        /// updating cell values can move the view, and it is restored only if it is still a valid
        /// row index.
        /// </summary>
        private void ReNumberEnronReportGrid()
        {
            int oldTopRow = 0;
            if (gridEnronReportField.Rows.Count > 0)
                oldTopRow = gridEnronReportField.FirstDisplayedScrollingRowIndex;
            
            int i = 1;
            foreach (DataGridViewRow row in gridEnronReportField.Rows)
            {
                row.Cells["colIndex"].Value = i;
                i++;
            }
            
            // FirstDisplayedScrollingRowIndex can be -1 when no row is displayed, so that value is
            // not written back.
            if (oldTopRow != -1 && oldTopRow < gridEnronReportField.Rows.Count)
            {
                gridEnronReportField.FirstDisplayedScrollingRowIndex = oldTopRow;
            }
        }
        /// <summary>
        /// Returns the text after the last dot, or the whole path when there is no dot. For
        /// example, "A.B.C" gives index 3, moved to 4, returning "C". "Tag" gives -1, reset to 0,
        /// returning "Tag". "A." returns an empty string.
        /// </summary>
        private string GetTagnameSuffix(string path)
        {
            int index = path.LastIndexOf(".");
            if (index < 0 || path.Length < index + 1)
                index = 0;
            else
                index++;
            
            return path.Substring(index);
        }        

        
        // Main Form OK Button.
        // ####################
        private void cmdOK_Click(object sender, EventArgs e)
        {
            // Accept Edits
            AcceptEdits();
            // Close Form and commit changes.
            CloseFormAndWindow();
        }
        
        // Tags
        // ####
        private void cmdRefreshTags_Click(object sender, EventArgs e)
        {
            // Refresh Tag list
            iXMSDevice.BuildTagList();
            
            // List Tags
            ZalveLiaTagFilter x = new ZalveLiaTagFilter();
            // The browser only displays the refreshed tags. Its selection is never read.
            x.AllowBOOL = true;
            
             
            // Open tag browser.
            ZalveLiaTagBrowser frm = new ZalveLiaTagBrowser(iXMSDevice.ZalveLiaTagSet, x);
            frm.ShowDialog();
        }
        
        // Test ECIP Connection
        // ####################
        private void cmdTestECIP_Click(object sender, EventArgs e)
        {
        }

        // Assembly Instance Map.
        // ######################
        private void gridAssemblyMapping_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // Runs on every row repaint as well as on row leave, so the row limit is rechecked
            // often.
            RefreshAssemblyMapRowLimit();
        }
        private void gridAssemblyMapping_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            RefreshAssemblyMapRowLimit();
        }
        private void gridAssemblyMapping_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            // Reacts only to button-column clicks on data rows. A header row reports RowIndex -1.
            if (dgv.Columns[e.ColumnIndex] is DataGridViewButtonColumn && e.RowIndex >= 0)
            {
                string oldTagName = "";
                if (gridAssemblyMapping.CurrentRow != null)
                    oldTagName = telvoTor.Utility.StringHelper.CellToString(gridAssemblyMapping.CurrentRow.Cells["colAssemMapTagname"], "");

                // Browse for tag
                ZalveLiaTag newTag = BrowseTag(oldTagName);
                
                if (newTag != null)
                {
                    // The next offset is computed before any row is added, so the row being filled
                    // never counts toward it.
                    int nextOffset = CalculateNextAssemblyOffset();
                    // When the click is on the new-row placeholder, Rows.Add commits a real row at
                    // e.RowIndex. Only such new rows get an automatic offset, and existing rows
                    // keep theirs when their tag changes.
                    if (gridAssemblyMapping.CurrentRow.IsNewRow)
                    {
                        gridAssemblyMapping.Rows.Add();
                        gridAssemblyMapping.Rows[e.RowIndex].Cells["colAssemMapOffset"].Value = nextOffset;
                    }
                    gridAssemblyMapping.Rows[e.RowIndex].Cells["colAssemMapTagname"].Value = newTag.Path;
                    gridAssemblyMapping.Rows[e.RowIndex].Cells["colAssemMapSize"].Value = newTag.Size;
                    UpdateAssemblyLock(true);
                }                
            }            
            
        }
        private void gridAssemblyMapping_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                if (e.Button == MouseButtons.Right)
                {
                    // A right-click moves the current cell to the clicked row unless that row is
                    // already selected. This keeps a multi-row selection intact while still
                    // targeting the clicked row.
                    DataGridViewRow row = (sender as DataGridView).Rows[e.RowIndex];

                    if (!row.Selected)
                    {
                        gridAssemblyMapping.CurrentCell = row.Cells[e.ColumnIndex];
                    }
                }
            }
        }
        
        private void gridAssemblyMapping_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Handling DataError stops the DataGridView's default error dialog. The error is only
            // written to the console.
            Console.WriteLine("gridAssemblyMapping_DataError");
        }
        private void gridAssemblyMapping_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            UpdateAssemblyLock(true);
        }
        /// <summary>
        /// Returns the largest offset + size over all committed rows that have an offset, or 0 for
        /// an empty grid. For example, rows (0, 4) and (4, 2) give ends 4 and 6, so the next offset
        /// is 6. Two 16-bit values summed in an int cannot overflow.
        /// </summary>
        private int CalculateNextAssemblyOffset()
        {
            // Get Maximum Size from Selected Assembly
            IXMSAssemblyInstanceType maxAssySize = config.IXMSGeneralConfig.ConvertTextToAssemblyInstance(comboAssembly.Text);

            int nextOffset = 0;
            string sOffset;
            string sSize;
            int newOffset;

            foreach (DataGridViewRow row in gridAssemblyMapping.Rows)
            {
                if (row.Cells["colAssemMapOffset"].Value != null && row.IsNewRow == false)
                {
                    sOffset = StringHelper.CellToString(row.Cells["colAssemMapOffset"], "0");
                    sSize = StringHelper.CellToString(row.Cells["colAssemMapSize"], "0");

                    newOffset = StringHelper.ToUInt16(sOffset, 0) + StringHelper.ToUInt16(sSize, 0);
                    if (newOffset > nextOffset)
                    {
                        nextOffset = newOffset;
                    }
                }
            }
            return nextOffset;
        }


        // DNP3 Controls
        // #############
        private void chkDNPOutstationEnable_CheckedChanged(object sender, EventArgs e)
        {
            RefreshDNP3ChangeOutstationEnable();
            DirtyForm();
        }
        
        #region SecurityOption
        private void chkSecurityEnable_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike the outstation checkbox, toggling security does not call DirtyForm.
            RefreshDNP3SecurityControls();
        }
        #endregion
        #region OutstationItems
        // Map Stuff
        // #########
        private void gridDNPMap_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.Columns[e.ColumnIndex] is DataGridViewButtonColumn && e.RowIndex >= 0)
            {
                string oldTagName = "";
                if (gridDNPMap.CurrentRow != null)
                    oldTagName = StringHelper.CellToString(gridDNPMap.CurrentRow.Cells["colDNPTagname"], "");

                // Browse for tag
                ZalveLiaTag tag = BrowseTag(oldTagName);
                
                if (tag != null)
                {
                    // tagType is stored before the cell value is set. Setting the value raises
                    // CellValueChanged, and that handler passes tagType to
                    // dnpItemConsistancyCheck, so the check must see the newly browsed type. The
                    // field keeps the last browsed type even for later edits on other rows.
                    tagType = tag.Type;
                    gridDNPMap.Rows[e.RowIndex].Cells["colDNPTagname"].Value = tag.Path;
                }
            }
        }
        
        #endregion

        private void gridDNPMap_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            RefreshDNP3OutstationItemRowLimit();
        }
        private void gridDNPMap_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            RefreshDNP3OutstationItemRowLimit();
        }
        private void deleteToolTagRow_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in gridDNPMap.SelectedRows)
            {
                // Rows are removed one at a time by their current index.
                gridDNPMap.Rows.RemoveAt(row.Index);
            }
        }
        
        private void gridDNPMap_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // ignore clicks on the grid header
            if (e.RowIndex < 0)
                return;

            // Populate Combos
            int groupColIndex = gridDNPMap.Columns["colDNPGroup"].Index;
            // A change in the group column repopulates that row's variant combo before the
            // consistency check runs.
            if (e.ColumnIndex == groupColIndex)
            {
                RefreshDNP3VariantCombo(e.RowIndex);
            }

            dnpItemConsistancyCheck(e.RowIndex, tagType);
            
        }



        private void gridDNPMap_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            Console.WriteLine("gridOutstationItem_DataError");
        }

        private void gridDNPMap_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                if (e.Button == MouseButtons.Right)
                {
                    DataGridViewRow row = (sender as DataGridView).Rows[e.RowIndex];

                    if (!row.Selected)
                    {
                        gridDNPMap.CurrentCell = row.Cells[e.ColumnIndex];
                    }
                }
            }
        }

        private void gridDNPMap_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DirtyForm();
        }

        // Enron Specific Methods.
        // #######################
        private void chkEnronEnable_CheckedChanged(object sender, EventArgs e)
        {
            RefreshEnronEnables();
            DirtyForm();
        }
        private void gridEnronMap_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            RefreshEnronMapRowLimit();
        }
        private void gridEnronMap_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            RefreshEnronMapRowLimit();
        }
        private void gridEnronMap_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.Columns[e.ColumnIndex] is DataGridViewButtonColumn && e.RowIndex >= 0)
            {
                string oldTagName = "";
                if (gridEnronMap.CurrentRow != null)
                    oldTagName = StringHelper.CellToString(gridEnronMap.CurrentRow.Cells["colEnronMapTagname"], "");

                // Browse for tag
                ZalveLiaTag tagName = BrowseTag(oldTagName);
                if (tagName != null)
                {
                    // Fills the tag name, size and data type from the browsed tag. The type string
                    // matches an entry loaded into colEnronDataType.
                    gridEnronMap.Rows[e.RowIndex].Cells["colEnronMapTagname"].Value = tagName.Path;
                    gridEnronMap.Rows[e.RowIndex].Cells["colEnronMapSize"].Value = tagName.Size;
                    gridEnronMap.Rows[e.RowIndex].Cells["colEnronDataType"].Value = tagName.Type.ToString();
                }
            }
            
        }
        private void gridEnronMap_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                if (e.Button == MouseButtons.Right)
                {
                    DataGridViewRow row = (sender as DataGridView).Rows[e.RowIndex];

                    if (!row.Selected)
                    {
                        gridEnronMap.CurrentCell = row.Cells[e.ColumnIndex];
                    }
                }
            }
        }
        
        private void gridEnronMap_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // ignore clicks on the grid header
            if (e.RowIndex < 0)
                return;
        }

        
        private void gridEnronMap_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Set Dirty Flag.
            DirtyForm();
        }        

        // Enron Report Form events.
        // #########################
        private void cmdEnronCancelReportEdits_Click(object sender, EventArgs e)
        {
            // Cancel only releases the report lock. It does not reload or undo the grid contents.
            UpdateEnronReportLock(false);
        }        
        private void comboEnronReport_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshEnronReport();
        }
        private void cmdEnronReportDTTagBrowse_Click(object sender, EventArgs e)
        {
            BrowseEnronReportDateTime();
        }
        private void cmdEnronNewReport_Click(object sender, EventArgs e)
        {
            AddNewEnronReport();
        }
        private void gridEnronReportField_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DirtyForm();            
        }
        private void cmdEnronReportBaseTagBrowse_Click(object sender, EventArgs e)
        {
            BrowseEnronReportBaseTag();
        }
        private void gridEnronReportField_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Set flag to update after validated.
            if (!suspendEnronReportGridRenumbering)
            {
                ReNumberEnronReportGrid();
            }
        }
        private void gridEnronReportField_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.Columns[e.ColumnIndex] is DataGridViewButtonColumn && e.RowIndex >= 0)
            {
                string tagName = BrowseEnronReportField();
                if (string.IsNullOrEmpty(tagName))
                    return;
                
                gridEnronReportField.Rows[e.RowIndex].Cells["colFieldName"].Value = tagName;
                
                DirtyForm();               
            }
        }
        private void gridEnronReportField_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
            {
                // Show contect menu on cell if cell isn't focused.
                int focusedColumn = e.ColumnIndex;
                if (focusedColumn < 0)
                    focusedColumn = 0;
                gridEnronReportField.CurrentCell = gridEnronReportField.Rows[e.RowIndex].Cells[focusedColumn];
                
                DirtyForm();
            }
        }
        private void insertEnronToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataGridViewRow focusedRow = null;
            // The target row is the current row, falling back to the first selected row. The edit
            // and delete handlers use the same rule.
            focusedRow = gridEnronReportField.CurrentRow;
            if (focusedRow == null)
            {
                if (gridEnronReportField.SelectedRows.Count > 0)
                    focusedRow = gridEnronReportField.SelectedRows[0];
            }
            if (focusedRow == null)
                return;
            
            // Copy all information about the selected row.
            int rowIndex = focusedRow.Index;
            suspendEnronReportGridRenumbering = true;
            string indexVal = StringHelper.CellToString(focusedRow.Cells["colIndex"], " ");
            
            Console.WriteLine(" Selected Index = " + indexVal);
            
            // Insert a new row.
            for (int i = rowIndex; i < gridEnronReportField.Rows.Count; i++)
            {
                gridEnronReportField.Rows[i].Cells["colIndex"].Value = i + 2;
                gridEnronReportField.Rows[i].Selected = false;
            }
            // The row is inserted with the focused row's index text. That value is overwritten
            // with rowIndex + 1 right after.
            gridEnronReportField.Rows.Insert(rowIndex, new Object[]{indexVal});
            DataGridViewRow newRow = gridEnronReportField.Rows[rowIndex];
            newRow.Selected = true;
            
            // Recalculate the index.
            newRow.Cells["colIndex"].Value = rowIndex + 1;
            newRow.Cells["colBrowse"].Value = "...";
            
            // The flag is cleared only after the new row has its index and browse text, so later
            // validations renumber normally.
            suspendEnronReportGridRenumbering = false;
        }
        private void editEnronToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataGridViewRow focusedRow = null;
            focusedRow = gridEnronReportField.CurrentRow;
            if (focusedRow == null)
            {
                if (gridEnronReportField.SelectedRows.Count > 0)
                    focusedRow = gridEnronReportField.SelectedRows[0];
            }
            if (focusedRow == null)
                return;
            
            // Open Edit Dialog.
            string tagName = BrowseEnronReportField();
            if (string.IsNullOrEmpty(tagName))
                return;               
            
            // Update Value
            focusedRow.Cells["colFieldName"].Value = tagName;
        }
        private void deleteEnronToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Identify first selected row.
            DataGridViewRow focusedRow = null;
            focusedRow = gridEnronReportField.CurrentRow;
            if (focusedRow == null)
            {
                if (gridEnronReportField.SelectedRows.Count > 0)
                    focusedRow = gridEnronReportField.SelectedRows[0];
            }
            if (focusedRow == null)
                return;
            
            // Delete row.
            gridEnronReportField.Rows.RemoveAt(focusedRow.Index);
            
            // Recalculate the index.
            ReNumberEnronReportGrid();
        }
        private void cmdDirtyProject_Click(object sender, EventArgs e)
        {
            iXMSDevice.DirtyProject();
        }
        private void cmdAcceptEdits_Click(object sender, EventArgs e)
        {
            // Unlike Apply, this also marks the project dirty after the edits are accepted.
            AcceptEdits();
            iXMSDevice.DirtyProject();
        }
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Cancel closes without AcceptEdits, so unapplied edits are not committed.
            CloseFormAndWindow();
        }
        private void cmdApply_Click(object sender, EventArgs e)
        {
            AcceptEdits();
        }
        private void txtRTUName_TextChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }
        private void tabWMP_Click(object sender, EventArgs e)
        {
            
        }
        private void cmdDebug_Click(object sender, EventArgs e)
        {
            iXMSDevice.DebugLiveTags();
        }
        private void comboAssembly_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the selected assembly refreshes the assembly map items.
            RefreshAssemblyMapItems();
        }
        
    }
}
