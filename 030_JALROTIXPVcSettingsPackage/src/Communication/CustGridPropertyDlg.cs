using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using JALROTIX.PVcSettingsPackage.Communication.CommXmlParser;

namespace JALROTIX.PVcSettingsPackage.Communication
{
    /** 
     * 
     *  Class:
     *  CustGridPropertyDlg
     * 
     *  Description:
     *  
     *  This class is used to create property dialog for the Customized Property which show in
     *  Communication Add-On Instruction Grid(Choose one property which type is "Custom", You
     *  can see it on comms.xml configuration file).
     * 
     */

    public partial class CustGridPropertyDlg : Form
    {
        /// <summary>
        /// The SubProperties of _custProperty become the grid columns. The row index of
        /// _curCellInParent picks the device in the config.
        /// </summary>
        private readonly CustPropDesc _custProperty;
        private readonly DataGridViewCell _curCellInParent;
        /// <summary>
        /// This caps the number of modules. It is also the upper bound quoted in the empty-Slot
        /// warnings.
        /// </summary>
        private const int MAX_SLOTS = 30;

        /// <summary>
        /// Constructor for the class-CustGridPropertyDlg
        /// </summary>
        /// <param name="custProperty">The customized property which need to show in this dialog</param>
        /// <param name="curCell">The cell in property grids need this dialog. </param>
        public CustGridPropertyDlg(CustPropDesc custProperty, DataGridViewCell curCell)
        {
            InitializeComponent();
            _custProperty = custProperty;
            _curCellInParent = curCell;
        
            SetupCustomProperties();

            Text = custProperty.DispName;
        }

        /// <summary>
        /// To setup the grid of custom property
        /// </summary>
        private void SetupCustomProperties()
        {
            // This method runs again after every add and delete, so the grid is emptied first.
            _propDataGrid.Rows.Clear();
            _propDataGrid.Columns.Clear();
            // With no placeholder new-row, grid row i is element i of the module array.
            // CellValueChanged and the delete handler address the array by row index.
            _propDataGrid.AllowUserToAddRows = false;
            List<CustPropDesc> subProps = _custProperty.SubProperties;

            //Add columns into DataGrid
            foreach (CustPropDesc custProp in subProps)
            {
                // Column names are the sub-property names. Cells are addressed by them when rows
                // are filled, and the uniqueness check looks up "Slot".
                _propDataGrid.Columns.Add(custProp.Name, custProp.DispName);
            }

            // The config is kept only as text. Each handler parses it, changes the parsed tree and
            // serializes it back.
            JObject opts = JObject.Parse(CommsConfigWriter.CurCommsconfig);
            JArray devicesArray = CommsConfigReader.GetJArrayOfDevices(opts);
            int parentRowIndex = _curCellInParent.RowIndex;
            // The parent grid's row index selects the device, so parent rows must follow the order
            // of the devices array. An index past the end throws.
            JToken deviceToken = devicesArray[parentRowIndex];

            if(deviceToken != null)
            {
                JToken device = deviceToken["Device"];
                //find the correct property location and modify it
                string findStr = _custProperty.PropPath;
                // PropPath must contain "CustomDeviceProperties". Otherwise IndexOf gives -1 and
                // Substring throws. The path from that point on is resolved inside the device.
                int startIndex = _custProperty.PropPath.IndexOf("CustomDeviceProperties");
                findStr = findStr.Substring(startIndex);
                JToken curJToken = CommsConfigReader.GetJTokenByPathNoJArray(device, findStr);
                string curValue = curJToken != null ? curJToken.ToString() : "";
                CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref curValue);
                // A list stored as "" or "[]" produces no rows.
                if (curJToken != null && curValue != "" && curValue != "[]")
                {
                    JArray jArray = (JArray)curJToken;
                    // fill the value for every row 
                    for (int n = 0; n < jArray.Count; n++)
                    {
                        JObject moduleObj = (JObject)jArray[n]["SLCModule"];
                        if (moduleObj != null)
                        {
                            string moduleStr = moduleObj.ToString();
                            int addedRowIndex = _propDataGrid.Rows.Add();
                            DataGridViewRow defRow = _propDataGrid.Rows[addedRowIndex];

                            foreach (CustPropDesc custProp in subProps)
                            {
                                FillValueForProperties(moduleStr, defRow, custProp);
                            }
                        }
                    }
                }
            }

            // This is recomputed after each rebuild. CellClick updates it when a row header is
            // clicked.
            _btnDelete.Enabled = _propDataGrid.SelectedRows.Count > 0;
        }

        /// <summary>
        /// Fill the value for each cell
        /// </summary>
        /// <param name="moduleStr">The json string representation of a SLC Module</param>
        /// <param name="defRow">current data grid row</param>
        /// <param name="custProp">the customized property</param>
        private void FillValueForProperties(string moduleStr, DataGridViewRow defRow, CustPropDesc custProp)
        {
            string strValue = CommsConfigReader.GetSlotModulePropValueByPath(custProp.PropPath, moduleStr);
            string propName = custProp.Name;
            //For type "String" , we don't add the double quotations to the config file, 
            //so when we read initially, we need add the double quotations to show in UI
            if (!string.IsNullOrEmpty(strValue))
            {
                // The Value is set before the Tag is assigned below, so the CellValueChanged
                // raised by this assignment finds no Tag and writes nothing back to the config
                // while the grid is being filled.
                defRow.Cells[propName].Value = GetObjectValueOfString(strValue, custProp);
                CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref strValue);
                // The shared sub-property descriptor takes the unquoted value and is then passed
                // to InitializeCustPropDesc.
                custProp.Value = strValue;
            }

            //Initiate Customerized Property and set different tag to different cell
            CustPropDesc newCustProp;
            CommsConfigReader.InitializeCustPropDesc(custProp, out newCustProp);
            defRow.Cells[propName].Tag = newCustProp;
        }

        /// <summary>
        /// Get the strong typed value by input string value
        /// </summary>
        /// <param name="str">The string value</param>
        /// <param name="custProp">CustPropDesc</param>
        /// <returns>the value(with strong type)</returns>
        private object GetObjectValueOfString(string str, CustPropDesc custProp)
        {
            CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref str);
            object obj = str;
            if (!string.IsNullOrEmpty(str))
            {
                Type objType = null;
                EnumValueType enumObjType = custProp.ValueType;
                // NONE and any type not listed below leave the value as the stripped string.
                if (!enumObjType.Equals(EnumValueType.NONE))
                {
                    if (enumObjType == EnumValueType.XS_STRING)
                    {
                        objType = typeof(string);
                    }
                    else if (enumObjType == EnumValueType.XS_BOOLEAN)
                    {
                        objType = typeof(bool);
                    }
                    else if (enumObjType == EnumValueType.XS_UNSIGNEDINT)
                    {
                        objType = typeof(UInt32);
                    }
                }
                if (objType != null)
                {
                    if (objType.Equals(typeof(bool)))
                    {
                        // The match is case-sensitive. "True" and "true" give true, while "TRUE"
                        // or any other text gives false.
                        bool ok = str.Contains("true") || str.Contains("True");
                        obj = ok;
                    }
                    else
                    {
                        // For XS_UNSIGNEDINT the text must parse as a UInt32; "-1" or "abc" throws
                        // here.
                        obj = Convert.ChangeType(str, objType);
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Check if the current input value is current unique
        /// </summary>
        /// <param name="valueInput">Current input value</param>
        /// <param name="curRowIndex">Current row index of the input value row</param>
        /// <returns></returns>
        private bool IsCurInputUnique(object valueInput, int curRowIndex)
        {
            bool isUnique = true;
           
            foreach (DataGridViewRow row in _propDataGrid.Rows)
            {
                // The edited row is skipped, so keeping its own value is not reported as a
                // duplicate.
                if(row.Index != curRowIndex)
                {
                    //Special specifix logic for "Slot"
                    //Get the stored value in Tag and Get the string value in Value
                    if (Convert.ToString(row.Cells["Slot"].Value).Trim() == valueInput.ToString().Trim())
                    {
                        isUnique = false;
                        break;
                    }
                }
            }

            return isUnique;
        }

        /// <summary>
        /// Event handler on "Close" bt_Click
        /// 
        /// </summary>
        private void _btnClose_Click(object sender, EventArgs e)
        {
            // Close returns to this handler, so the cleanup below still runs and writes to the
            // shared config text as the dialog closes.
            Close();

            JObject opts = JObject.Parse(CommsConfigWriter.CurCommsconfig);
            JArray devicesArray = CommsConfigReader.GetJArrayOfDevices(opts);
            int parentRowIndex = _curCellInParent.RowIndex;
            JToken deviceToken = devicesArray[parentRowIndex];

            if (deviceToken != null)
            {
                JToken device = deviceToken["Device"];
                //find the correct property location and modify it
                string findStr = _custProperty.PropPath;
                int startIndex = _custProperty.PropPath.IndexOf("CustomDeviceProperties");//找到既定索引
                findStr = findStr.Substring(startIndex);
                JToken curJToken = CommsConfigReader.GetJTokenByPathNoJArray(device, findStr);
                string findStr1 = _custProperty.PropPath;
                int index = _custProperty.PropPath.IndexOf(";SLCModuleList") - 1;
                // This is the path of the object that owns SLCModuleList. For
                // "Dev;CustomDeviceProperties;Ext;SLCModuleList", startIndex is 4 and index is 29.
                // The length is 26, which gives "CustomDeviceProperties;Ext".
                findStr1 = findStr1.Substring(startIndex, index - startIndex + 1);
                JObject jObject = (JObject)CommsConfigReader.GetJTokenByPathNoJArray(device, findStr1);
                if (curJToken != null)
                {
                    JArray jArray = null;
                    var curJTokenStr = curJToken.ToString();
                    CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref curJTokenStr);

                    JProperty newProperty = CommsConfigWriter.GetJObjectByCustPropDesc(_custProperty);
                    JObject simpleObject = new JObject(newProperty);

                    bool isWriteSucess = false; //write the file only when a module was removed
                    // Modules with no Slot are kept. Only those whose Slot is present but empty
                    // are removed, each with its own warning.
                    if (curJTokenStr != "" && curJTokenStr != "[]")
                    {
                        jArray = (JArray)curJToken;
                        var count = jArray.Count;
                        for (var i = 0; i < count; i++)
                        {
                            JToken module = jArray[i];
                            // Every element must hold an SLCModule object. For an element without
                            // one the indexer yields null, and reading "Slot" from it throws.
                            JToken moduleSlotToken = module["SLCModule"]["Slot"];
                            if (moduleSlotToken != null)
                            {
                                var str = moduleSlotToken.ToString();
                                CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref str);
                                if (String.IsNullOrEmpty(str) || str == "")
                                {
                                    module.Remove();
                                    // Removing shifts the remaining elements down by one, so the
                                    // index steps back and the bound shrinks. With three modules
                                    // and an empty Slot at index 1, the next pass reads the old
                                    // index 2 at index 1.
                                    i--;
                                    count--;
                                    #region Validation
                                    isWriteSucess = true;
                                    string slotDispName = string.Empty;
                                    // This returns the display name of the "Slot" sub-property, or
                                    // the empty string passed in when there is none.
                                    slotDispName = GetSlotDispNameForLocalization(slotDispName);
                                    string strMsg = string.Format(PVcSettingsPkgStrRes.InvlidWholeNumberMessage, slotDispName, string.Empty, 1, MAX_SLOTS);
                                    MessageBox.Show(strMsg,
                                                    PVcSettingsPkgStrRes.ValidationWarning,
                                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    #endregion

                                }
                            }
                        }

                    }
                    if (isWriteSucess)
                    {
                        var tmpStr = opts.ToString();
                        CommsConfigWriter.CurCommsconfig = tmpStr;
                    }
                }
            }
        }

        /// <summary>
        /// Get the slot custom property display name 
        /// for the localization
        /// </summary>
        /// <param name="slotDispName">Slot property display name</param>
        /// <returns>returns  the dispay name</returns>
        private string GetSlotDispNameForLocalization(string slotDispName)
        {
            List<CustPropDesc> subProps = _custProperty.SubProperties;
            foreach (CustPropDesc subProp in subProps)
            {
                if (subProp.Name.Equals("Slot"))
                {
                    slotDispName = subProp.DispName;
                    break;
                }
            }
            return slotDispName;
        }

        /// <summary>
        /// Modify the corresponding config file when the value has been changed.
        /// </summary>
        private void _propDataGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {      
            DataGridViewRow inputRow = _propDataGrid.Rows[e.RowIndex];
            DataGridViewCell curCell = inputRow.Cells[e.ColumnIndex];
            object tagObj = curCell.Tag;

            if(tagObj != null)
            {
                //Get the stored value in Tag and Get the string value in Value             
                CustPropDesc custProp = tagObj as CustPropDesc;

                //Trim the Value for the input cell
                if(curCell.OwningColumn is DataGridViewTextBoxColumn)
                {
                    curCell.Value = curCell.Value.ToString().Trim();
                }
                // The Tag's descriptor takes the new value in config string form before the tree
                // is updated.
                custProp.Value = CommsConfigWriter.GetStringValueByObj(curCell.Value);

                JObject opts = JObject.Parse(CommsConfigWriter.CurCommsconfig);
                JArray devicesArray = CommsConfigReader.GetJArrayOfDevices(opts);
                var parentRowIndex = _curCellInParent.RowIndex; // module at which location needs to create.
                JToken deviceToken = devicesArray[parentRowIndex];

                if(deviceToken != null)
                {
                    JToken device = deviceToken["Device"];
                    //find the correct property location and modify it
                    string findStr = _custProperty.PropPath;
                    int startIndex = _custProperty.PropPath.IndexOf("CustomDeviceProperties");//找到既定索引
                    findStr = findStr.Substring(startIndex);//截取字符串

                    //获取路径文本对应json元素
                    JToken curJToken = CommsConfigReader.GetJTokenByPathNoJArray(device, findStr);
                    if (curJToken != null)
                    {
                        JArray jArray = (JArray)curJToken;
                        // The grid row index is the module's position in the list.
                        JToken moduleToken = jArray[e.RowIndex];
                        if (moduleToken != null)
                        {
                            JToken moduleToken1000 = moduleToken["SLCModule"];
                            CommsConfigWriter.SetSlotModulePropValueByPath(custProp.PropPath, moduleToken1000, 
                                curCell.Value);
                        }
                    }
                }

                // The whole config text is replaced, even when the device or the list was not
                // found.
                var tmpStr = opts.ToString();
                CommsConfigWriter.CurCommsconfig = tmpStr;
            }
        }

        /// <summary>
        /// Button "Add" on-click event handler
        /// To add a new row(New Module) in the customized grid
        /// </summary>
        private void _btnAdd_Click(object sender, EventArgs e)
        {
            if (_propDataGrid.Rows.Count >= MAX_SLOTS)
            {
                string message = string.Format(PVcSettingsPkgStrRes.CannotAddMoreRowsMessage, MAX_SLOTS);
                MessageBox.Show(message, PVcSettingsPkgStrRes.Warning,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            JObject opts = JObject.Parse(CommsConfigWriter.CurCommsconfig);
            JArray devicesArray = CommsConfigReader.GetJArrayOfDevices(opts);
            int parentRowIndex = _curCellInParent.RowIndex; 
            JToken deviceToken = devicesArray[parentRowIndex];

            if(deviceToken != null)
            {
                JToken device = deviceToken["Device"];
                //find the correct property location and modify it
                string findStr = _custProperty.PropPath; 
                int startIndex = _custProperty.PropPath.IndexOf("CustomDeviceProperties");
                findStr = findStr.Substring(startIndex);
                JToken curJToken = CommsConfigReader.GetJTokenByPathNoJArray(device,findStr);

                string findStr1 = _custProperty.PropPath;
                int index = _custProperty.PropPath.IndexOf(";SLCModuleList") - 1;
                findStr1 = findStr1.Substring(startIndex, index - startIndex + 1);
                JObject jObject = (JObject)CommsConfigReader.GetJTokenByPathNoJArray(device, findStr1); 
                if (curJToken != null)
                {
                    JArray jArray =null;
                    var curJTokenStr = curJToken.ToString();
                    CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref curJTokenStr);

                    JProperty newProperty = CommsConfigWriter.GetJObjectByCustPropDesc(_custProperty);
                    JObject simpleObject = new JObject(newProperty);

                    bool isWriteSucess = true;
                    if (curJTokenStr != "" && curJTokenStr != "[]")
                    {
                        jArray = (JArray)curJToken;
                        var count = jArray.Count;
                        for (var i = 0; i < count; i++)
                        {
                            JToken module = jArray[i];
                            JToken moduleSlotToken = module["SLCModule"]["Slot"];
                            if (moduleSlotToken != null)
                            {
                                var str = moduleSlotToken.ToString();
                                CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref str);
                                if (String.IsNullOrEmpty(str) || str == "")
                                {
                                    isWriteSucess = false;
                                    string slotDispName = string.Empty;
                                    slotDispName = GetSlotDispNameForLocalization(slotDispName);
                                    string strMsg = String.Format(PVcSettingsPkgStrRes.InvlidWholeNumberMessage, slotDispName, string.Empty, 1, MAX_SLOTS);
                                    MessageBox.Show(strMsg,
                                                    PVcSettingsPkgStrRes.Warning,
                                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                            else //If slot not present.
                            {
                                isWriteSucess = false;
                            }
                        }
                        // The new module is appended only if every existing module has a non-empty
                        // Slot. Otherwise a warning appears for each empty Slot, and nothing is
                        // written or rebuilt.
                        if (isWriteSucess)
                        {
                            jArray.Add(simpleObject);
                        }

                    }
                    else //If "[" or "" is present.
                    {
                        // An empty list is stored as "" or "[]" rather than as an array, so a
                        // fresh array holding only the new module is built.
                        jArray = new JArray(simpleObject);

                        //The root parent should not contain "[]" or ""  or null
                        if (curJToken.Parent != null)
                        {
                            //remove the existing property which have no content
                            curJToken.Parent.Remove();
                            
                            // JObject.Add throws when the name already exists, so the empty
                            // SLCModuleList property is removed from its parent before the new one
                            // holding the array is added.
                            jObject.Add(new JProperty("SLCModuleList", jArray));
                        }
                    }

                    if (isWriteSucess)//write json file only when it is valid
                    {
                        var tmpStr = opts.ToString();
                        CommsConfigWriter.CurCommsconfig = tmpStr;
                        // The grid is rebuilt from the text just written, so the new row and its
                        // Tags come from the config.
                        SetupCustomProperties();
                    }
                }
            }

        }

        /// <summary>
        /// Event handler for "Delete" button
        /// </summary>
        private void _btnDelete_Click(object sender, EventArgs e)
        {
            //Get the selected Rows
            if (_propDataGrid.SelectedRows.Count <= 0)
            {
                MessageBox.Show(PVcSettingsPkgStrRes.SelectRowsBeforeDeleteMessage, PVcSettingsPkgStrRes.Warning,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            //Give message to confirm the delete operation
            if (MessageBox.Show(PVcSettingsPkgStrRes.GeneralDeleteSlotsMessage,
                PVcSettingsPkgStrRes.Delete, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                //Delete the rows
                JObject opts = JObject.Parse(CommsConfigWriter.CurCommsconfig);
                JArray devicesArray = CommsConfigReader.GetJArrayOfDevices(opts);
                int parentRowIndex = _curCellInParent.RowIndex;
                JToken deviceToken = devicesArray[parentRowIndex];

                if(deviceToken != null)
                {
                    JToken device = deviceToken["Device"];
                    //find the correct property location and modify it
                    string findStr = _custProperty.PropPath;
                    int startIndex = _custProperty.PropPath.IndexOf("CustomDeviceProperties");
                    findStr = findStr.Substring(startIndex);

                    JToken curJToken = CommsConfigReader.GetJTokenByPathNoJArray(device, findStr);
                    if (curJToken != null)
                    {
                        JArray jArray = (JArray) curJToken;      

                        //remember to delete the module from the end
                        List<int> selectedIndexes = new List<int>();
                        foreach (DataGridViewRow selectedRow in _propDataGrid.SelectedRows)
                        {
                            selectedIndexes.Add(selectedRow.Index);
                        }
                        // SelectedRows need not follow row order, so the indexes are sorted and
                        // then removed from the highest down. With rows 1 and 3 selected out of 5,
                        // removing 3 and then 1 takes the right elements. Removing 1 first would
                        // move the old element 3 to index 2.
                        selectedIndexes.Sort();
                        for (int index = selectedIndexes.Count - 1; index >= 0; index--)
                        {
                            jArray.RemoveAt(selectedIndexes[index]);
                        }
                        var tmpStr = opts.ToString();
                        CommsConfigWriter.CurCommsconfig = tmpStr;
                        SetupCustomProperties();
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for Validating event in the grid of customized property.
        /// </summary>
        private void _propDataGrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridViewCell curCell =
                _propDataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
            CellValidating(e, curCell);
        }

        /// <summary>
        /// Validation for cell value
        /// </summary>
        /// <param name="e">DataGridViewCellValidatingEventArgs</param>
        /// <param name="curCell">the input cell </param>
        private void CellValidating(DataGridViewCellValidatingEventArgs e, DataGridViewCell curCell)
        {
            if (curCell.Tag != null)
            {
                var valueCur = e.FormattedValue;

                var valueCurStr = valueCur.ToString();

                //Get the property
                //Get the stored value in Tag 
                CustPropDesc custProp = curCell.Tag as CustPropDesc;

                //Validate the value in cell based on max and min defined in the config
                //Now just validation for string type and unsigned int type
                int min = 0;
                // Without MinValue or MaxValue the range is 0 to Int32.MaxValue, and both must
                // parse as Int32 when present. For XS_STRING they bound the length, and for
                // XS_UNSIGNEDINT the number. With MinValue "1" and MaxValue "30", 31 is rejected.
                int max = Int32.MaxValue;
                if(!string.IsNullOrEmpty(custProp.MinValue))
                {
                    min = Int32.Parse(custProp.MinValue);
                }
                if(!string.IsNullOrEmpty(custProp.MaxValue))
                {
                    max = Int32.Parse(custProp.MaxValue);
                }

                if (custProp.ValueType == EnumValueType.XS_STRING)
                {
                    int valueCurLength = valueCurStr.Length;
                    if (valueCurLength < min || valueCurLength > max)
                    {
                        string strMsg =
                            String.Format(PVcSettingsPkgStrRes.InvalidStringLengthSmallerThanMinMessage,
                                custProp.DispName, min, max);
                        // A value that is too short keeps the smaller-than-min message. One that
                        // is too long gets the larger-than-max one.
                        if (valueCurLength > max)
                        {
                            strMsg = String.Format(PVcSettingsPkgStrRes.InvalidStringLengthLargerThanMaxMessage,
                                custProp.DispName, min, max);
                        }
                        MessageBox.Show(
                            strMsg,
                            PVcSettingsPkgStrRes.ValidationWarning,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                        // The last committed value is put back into the editor, and e.Cancel then
                        // keeps the cell in edit mode.
                        if (curCell.Value != null)
                        {
                            string tmpStr = curCell.Value.ToString();
                            if (!string.IsNullOrEmpty(tmpStr))
                            {
                                _propDataGrid.EditingControl.Text = tmpStr;
                            }
                        }

                        e.Cancel = true;
                        return;
                    }
                }
                else if (custProp.ValueType == EnumValueType.XS_UNSIGNEDINT)
                {
                    int valueCurInt;
                    // The text is parsed as Int32, so anything above Int32.MaxValue counts as not
                    // a number even though the type is unsigned.
                    bool isDigit = Int32.TryParse(valueCurStr, out valueCurInt);
                    bool isValid = true;
                    if (isDigit)
                    {
                        #region MyRegion
                        if (valueCurInt >= min && valueCurInt <= max)
                        {
                            isValid = false;
                        }
                        #endregion

                    }
                    // The flag ends true when the text is not an integer or lies outside min..max,
                    // and only then is the warning shown and the edit cancelled. There is no
                    // return, so the uniqueness check below still runs.
                    if (isValid)
                    {
                        #region Validation
                        string strMsg = string.Format(PVcSettingsPkgStrRes.InvlidWholeNumberMessage, 
                            custProp.DispName, valueCur, min, max);
                        MessageBox.Show(strMsg,
                                        PVcSettingsPkgStrRes.ValidationWarning,
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        if (curCell.Value != null)
                        {
                            string tmpStr = curCell.Value.ToString();
                            if (!string.IsNullOrEmpty(tmpStr))
                            {
                                _propDataGrid.EditingControl.Text = tmpStr;
                            }
                        }
                        e.Cancel = true;
                        #endregion
                    }

                    // Unique input validation if need
                    //"Slot" means "0,1,2,3" special for this
                    if (curCell.ColumnIndex == 0 || custProp.Name == "Slot")
                    {
                        // This runs for the first column or the Slot column. A duplicate cancels
                        // the edit even when the range check passed.
                        bool isUnique = IsCurInputUnique(valueCurInt, curCell.RowIndex);
                        if (!isUnique)
                        {
                            string strMsg = String.Format(PVcSettingsPkgStrRes.ValueMustUniqueMessage,
                                custProp.DispName, valueCurInt);
                            MessageBox.Show(
                                strMsg,
                                PVcSettingsPkgStrRes.ValidationWarning,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            if (curCell.Value != null)
                            {
                                string tmpStr = curCell.Value.ToString();
                                if (!string.IsNullOrEmpty(tmpStr) && _propDataGrid.EditingControl != null)
                                {
                                    _propDataGrid.EditingControl.Text = tmpStr;
                                }
                            }

                            e.Cancel = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Event handler on CellClick , make the delete button enable or disable
        /// regarding selected rows in the custom gird
        /// </summary>
        private void _propDataGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // ColumnIndex is -1 on a row header. RowIndex is -1 on the column header, which is
            // ignored.
            if (e.ColumnIndex < 0 && e.RowIndex >= 0)
            {
                //Clicking the row independent area, which means clicking the row header
                //(not include the column which numbers are shown, which is row header either)
                _btnDelete.Enabled = _propDataGrid.SelectedRows.Count > 0;
            }
        }

    }
}
