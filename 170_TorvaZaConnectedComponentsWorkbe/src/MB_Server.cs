namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    #region using

    using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
    using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
    using TorvaZa.ConnectedComponentsWorkbench.Utilities;
    using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using System;
    using System.IO;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Linq;
    using SELDALOR.RunModeDownload.VariableMarker;
    using SELDALOR.Logger;
    using System.Diagnostics;
    using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
    using SELDALOR.CCWShellUtilities;

    #endregion

    [Serializable]
    [TypeVersion("9.0")]
    public class MB_Server : CIPFile, IVariableConsumer, IMBAddrMapTable, ICrcAdapter
    {
        #region Variable declaration/declaration

        [NonSerialized]
        private static CCWLogger logger;
        /// <summary>
        /// The table is not part of the serialized state. It is filled from the XML file by
        /// InitializeMapping.
        /// </summary>
        [NonSerialized]
        private SortableBindingList<ModbusServerMapping> mappingTable;

        #endregion

        #region IVariableConsumer/IVariableConsumer

        public System.Collections.Generic.IEnumerable<string> GetReferencedVariableName()
        {
            // The query is lazy: enumerating it reflects the table's contents at that moment, not
            // at the call.
            return MappingTable.Select(mbMapItem => mbMapItem.VariableName);
        }

        /// <summary>
        /// Subscribers are kept out of serialization along with the event field.
        /// </summary>
        [field: NonSerialized]
        public event VarRefChangedEventHandler VariableReferenceChanged;

        private void OnVarRefChanged(VarRefChangedAction action, string varName)
        {
            if (VariableReferenceChanged != null)
            {
                VariableReferenceChanged(this, new VarRefChangedEventArgs(action, new List<string>() { varName }, null));
            }
        }

        private void OnVarRefChanged(string newVarName, string oriVarName)
        {
            if (VariableReferenceChanged != null)
            {
                VariableReferenceChanged(this, new VarRefChangedEventArgs(VarRefChangedAction.Replace, new List<string>() { newVarName }, new List<string>() { oriVarName }));
            }
        }
        #endregion

        #region properties/属性

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static CCWLogger Logger
        {
            get
            {
                if (logger == null)
                {
                    logger = CCWLogger.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
                }
                return logger;
            }
        }

        public IAcfResource Resource
        {
            get { return Micro800Utility.GetMicro800Resource(); }
        }

        public string XmlFilePath
        {
            get
            {
                return MappingUtility.GetXmlFileFullPath();
            }
        }

        public SortableBindingList<ModbusServerMapping> MappingTable { get { return mappingTable; } }

        #endregion

        #region construct
        /// <summary>
        /// Creates the object with no controller data.
        /// </summary>
        public MB_Server() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MB_Server class.
        /// </summary>
        /// <param name="controllerData"></param>
        public MB_Server(IMicro800Data controllerData)
            : base(0x0123, 0, controllerData)
        {
            InitializeMapping();
            // Registration happens after the table is loaded, so the monitor sees the mappings
            // from the file.
            VarRefMonitor.Instance.Register(this);
        }
        #endregion construct

        #region Events
        [field: NonSerialized]
        public event EventHandler<EventArgs> MappingTableChanged;

        private void OnMappingTableChanged()
        {
            if (MappingTableChanged != null)
            {
                //Call subscribers
                MappingTableChanged(this, new EventArgs());
            }
        }
        #endregion

        #region Helper methods

        public static void SetModified()
        {
            // Compile status is cleared even when no MB_Server object is found. The
            // edited-configuration notice is sent only when one exists.
            Micro800Utility.SetModbusCompileStatus(false);
            MB_Server mbServer = DeviceInfo.Instance.FindObject<MB_Server>(SuperTDBConstants.GUID_MODBUSMAP);

            if (mbServer != null)
            {
                DeviceInfo.Instance.EditedConfiguationChanged(mbServer);
            }
        }

        /// <summary>
        /// Initialize the mapping
        /// </summary>
        public void InitializeMapping()
        {
            // Clearing the existing list, rather than replacing it, keeps the same instance for
            // anyone holding MappingTable.
            if (mappingTable == null)
            {
                mappingTable = new SortableBindingList<ModbusServerMapping>();
            }
            else
            {
                mappingTable.Clear();
            }

            string mbMapPath = GetMbCfgFilePathName();
            if (MappingUtility.XMLFileExist(mbMapPath))
            {
                ModbusServerXMLAccessor xmlAccess = new ModbusServerXMLAccessor(mbMapPath);
                xmlAccess.LoadMappingTable(this.mappingTable);

                // Hook up the event handler after load.
                foreach (var item in mappingTable)
                {
                    // Items loaded from XML must be wired here so later edits mark the
                    // configuration modified.
                    item.ConfigurationChanged += this.mappingItem_ConfigurationChanged;
                }

                // Raised only when the file exists. Without the file the table is left empty.
                this.OnMappingTableChanged();
            }

            UpdateMbServerStatus();
        }

        /// <summary>
        /// Merge the import mapping table with current one
        /// </summary>
        /// <param name="importMappings">Import mapping table</param>
        /// <returns>True if any mapping in import mapping is merged into current mapping table</returns>
        public bool MergeImportMappingTable(SortableBindingList<ModbusServerMapping> importMappings)
        {
            if (mappingTable == null)
            {
                mappingTable = new SortableBindingList<ModbusServerMapping>();
            }

            bool mapChanged = false;

            //Don't need to do merge if there is no mapping exist
            if (mappingTable.Count == 0)
            {
                foreach (ModbusServerMapping mapping in importMappings)
                {
                    mapping.ConfigurationChanged += new EventHandler(mappingItem_ConfigurationChanged);
                    mappingTable.Add(mapping);
                }
                return true;
            }

            //Merge the mapping
            foreach (ModbusServerMapping mapping in importMappings)
            {
                ModbusServerMapping task = mapping;
                // An import counts as already present only if name, Modbus address and data type
                // all match. Each added item is checked by later ones, so repeats within the
                // import are added once.
                if (!mappingTable.Where(tempMapping => ((tempMapping.VariableName == task.VariableName)
                    && (tempMapping.ModbusAddress == task.ModbusAddress)
                    && (tempMapping.VariableDataType == task.VariableDataType))).Any())
                {
                    task.ConfigurationChanged += new EventHandler(mappingItem_ConfigurationChanged);
                    mappingTable.Add(task);
                    mapChanged = true;
                }
            }

            return mapChanged;
        }

        protected virtual string GetMbCfgFilePathName()
        {
            return Path.Combine(XmlFilePath, "MbSrvConf.xml");
        }

        protected virtual void UpdateMbServerStatus()
        {
            MappingUtility.UpdateMBServerStatus(this);
        }


        public void RemoveEmptyMap()
        {
            // Removes entries with no Modbus address whose variable name is empty, or is "..."
            // with an empty or that specific parent name. Entries that have an address always
            // stay.
            List<ModbusServerMapping> emptyMaps = MappingTable.Where(tempMapping => String.IsNullOrEmpty(tempMapping.ModbusAddress) && (String.IsNullOrEmpty(tempMapping.VariableName) || tempMapping.VariableName == "..." && (string.IsNullOrEmpty(tempMapping.ParentName) || tempMapping.ParentName == "{F3C5471C-AF56-4a82-B3F2-867780634428}"))).ToList();
            // delete the map
            foreach (var t in emptyMaps)
            {
                MappingTable.Remove(t);
            }

        }

        // sort based on the register type and then the pdu address
        public void SortMapEntries()
        {
            // copy the whole list
            var allMapItems = mappingTable.ToList();

            // clear the mapping table
            while (mappingTable.Count > 0)
            {
                mappingTable.RemoveAt(0);
            }

            // custom sorter
            allMapItems.Sort((x, y) => (((x.RegisterType < y.RegisterType) ? -1 : ((x.RegisterType > y.RegisterType) ? 1 : ((x.PDUAddress < y.PDUAddress) ? -1 : (x.PDUAddress > y.PDUAddress) ? 1 : 0)))));

            // remove the empty entries
            allMapItems = allMapItems.Where(x => ((!string.IsNullOrEmpty(x.VariableName)) && !String.IsNullOrEmpty(x.ModbusAddress))).ToList();

            // add the entries back to the map
            var nonEmptyMap = allMapItems;
            // Entries with an empty variable name or Modbus address are dropped here and not
            // re-added. List.Sort is unstable, so entries with equal register type and PDU address
            // keep no fixed order.
            foreach (var t in nonEmptyMap)
            {
                mappingTable.Add(t);
            }
        }

        public void UpdateVA(ModbusServerMapping mappingItem, uint vaAddress)
        {
            // A null item is ignored.
            if (mappingItem != null)
            {
                // Don't need to compare previous VA and set the modified bit manually, 
                // as the property store and get methods have considered this case.
                mappingItem.VA = vaAddress;
            }
        }

        private bool ModifyMapping(ModbusServerMapping target, IAcfVariable variable)
        {
            bool mapModified = false;
            // When the data type does not suit the register type, the target is left untouched and
            // no rename event is raised.
            if (MappingUtility.IsValidDataType(variable, target.RegisterType))
            {
                string newVarDataType = variable.DataType.StandardDataType.ToString();
                string oldVarName = target.VariableName;

                // Remove the old address and get assigned new PDU at save in UpdateAutoAssignedAddress
                target.UpdateMapping(variable, newVarDataType, string.Empty, 0);

                // The rename event carries the old name so consumers can move their reference to
                // the new variable.
                OnVarRefChanged(MappingUtility.GetVariableName(variable), oldVarName);

                mapModified = true;
            }
            return mapModified;
        }

        //Added as part of enhancements to mapping which require Table view support
        public void RemoveMapping(ModbusServerMapping item)
        {
            // Removing an item not in the table does nothing: it neither marks the configuration
            // modified nor raises an event.
            if (false == this.MappingTable.Contains(item))
            {
                return;
            }
            this.MappingTable.Remove(item);
            // Detach the handler so later edits to the removed item no longer mark the
            // configuration modified.
            item.ConfigurationChanged -= this.mappingItem_ConfigurationChanged;
            SetModified();
            OnVarRefChanged(VarRefChangedAction.Remove, item.VariableName);
        }

        public ModbusServerMapping AddNewMapping(IAcfVariable iAcfVariable, out string errorMessage)
        {
            errorMessage = string.Empty;
            string dataTypesList = string.Empty;
            ModbusServerMapping newMapItem = new ModbusServerMapping();
            try
            {
                // Failures never throw to the caller. The method returns null and sets
                // errorMessage, including for any exception caught below.
                if (iAcfVariable == null || this.MappingTable == null)
                {
                    errorMessage = "iAcfVariable or MappingTable is null";
                    return null;
                }

                if (ModifyMapping(newMapItem, iAcfVariable))
                {
                    this.MappingTable.Add(newMapItem);
                    // The handler is attached only after a successful add, so a rejected item
                    // never reports changes.
                    newMapItem.ConfigurationChanged += this.mappingItem_ConfigurationChanged;
                    SetModified();
                    return newMapItem;
                }
                else
                {
                    errorMessage = string.Format(SELDALOR.Micro800.Globalization.DataAndMetadataRes.MBMappingInvalidDataTypeOrSizeMessage, iAcfVariable.Name, dataTypesList);
                    return null;
                }

            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return null;
            }
        }

        private void mappingItem_ConfigurationChanged(object sender, EventArgs e)
        {
            SetModified();
        }


        #endregion //Helper methods

        #region CIP Object override
        /// <summary>
        /// Called from DeviceDetails.GenericCIPSerialize
        /// when we click the upload or download button
        /// all our members in MB_Server will have been
        /// loaded
        /// </summary>
        /// <returns></returns>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            if (uploadDownloadType == eUploadDownload.Download)
            {
                // A download is offered only when the target file is up to date or the table is
                // empty. Otherwise no download info is returned.
                return (MappingUtility.IsTargetFileUpToDate() || mappingTable.Count == 0) ? new UploadDownloadInfo(eUploadDownload.Download, new List<Guid> { SuperTDBConstants.GUID_Download }, 13) : null;
            }
            else
            {
                return new UploadDownloadInfo(eUploadDownload.Upload, new List<Guid> { SuperTDBConstants.GUID_Upload }, 13);
            }

        }
        /// <summary>
        /// Populate the members from the binary data
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="data"></param>
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            // We done't need to take any action here
        }

        /// <summary>
        /// Create binary data when we click the "Inspect/Create Code" button, 
        /// then this method is called
        /// Note: Micro800 n the high level will not support setting class parameters 
        /// via Ladder like it does in current GuardLogix and ControlLogix. 
        /// So in Micro800, the download buttons are disabled and displayed in the Micro800 Details Panel.
        /// Automatic Download capabilities will exist
        /// via CCW's Run Mode Download feature and the Run Mode Download options in Micro800 Startup Dialog.
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            //Try to remove all the redundant entries first
            RemoveEmptyMap();

            //If there are no valid mapping. We just stick to the default rules. Obviously, there are cases where
            //even the default values are messed up. To remedy that a later on upload will be required
            if (mappingTable.Count == 0)
            {
                // An empty table is sent as two zero bytes. That reads as a zero entry count in
                // either byte order.
                return new byte[2] { 0, 0 };
            }
            // Packet layout: a ushort entry count, then for each entry the PDU address, a
            // register-type byte, a conversion byte, the VA and the element size in bits as a
            // ushort. The byte order follows the controller's endianness.
            OptimusWriter writer = new OptimusWriter(SuperTDB.Instance.IsBigEndianController); // 1 for Big Endian Controller 0 for Little Endian controller

            // The count is written as 16 bits, so the table must hold fewer than 65536 entries.
            ushort count = (ushort)MappingTable.Count();
            
            if (count > 0)
            {
                writer.Add(count);

                foreach (ModbusServerMapping map in MappingTable)
                {
                    IAcfVariable rootVar = Micro800Utility.GetRootIAcfVariable(map.VariableName, map.ParentName);

                    // One mapping whose variable is missing or deleted aborts the whole packet, so
                    // nothing partial is produced.
                    if (rootVar == null || rootVar.Status == AcfElementStatus.Deleted)
                    {
                        string errorMessage = string.Format("IAcfVariable does not exist for mapping item: {0}", map.VariableName);
                        Logger.Error(errorMessage);
                        throw new ApplicationException(errorMessage);
                    }

                    IAcfDataType iAcfDataType = rootVar.DataType;

                    //If the variable name contains "[", then it is an element of an array. So, we need to retrive the data type of the element, not that of the array
                    if (MappingUtility.IsSubElement(map.VariableName))
                    {
                        iAcfDataType = MappingUtility.GetSubElementTypeForArray(rootVar);
                        if (iAcfDataType == null)
                        {
                            string errorMessage = string.Format("Data Type does not match for mapping item: {0}", map.VariableName);
                            Logger.Error(errorMessage);
                            throw new ApplicationException(errorMessage);
                        }
                    }

                    writer.Add(map.PDUAddress);
                    writer.Add((byte)MappingUtility.GetModbusDataTypeAttribute(map.RegisterType));
                    byte conversion = (byte)MappingUtility.GetDataTypeConversion(iAcfDataType);
                    writer.Add(conversion);
                    writer.Add(map.VA);
                    // Example: a 4-byte element type gives 4 * 8 = 32 bits.
                    writer.Add((ushort)(DatatypeUtility.GetDataTypeSizeForModbus(iAcfDataType) * 8));//To get in bits, size in bytes need to get multiplied by 8
                }

                return writer.Data.ToArray();

            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Create the category
        /// </summary>
        /// <returns></returns>
        public override Guid GetCategory()
        {
            return SuperTDBConstants.CAT_AddressMapping;
        }

        /// <summary>
        /// Create the GUID
        /// </summary>
        /// <returns></returns>
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_MODBUSMAP;
        }
        #endregion //CIP Object override

        #region ICrcAdapter override
        public object CrcAdapter
        {
            get
            {
                // The CRC covers the mapping table, so any entry change alters it.
                return this.MappingTable;
            }
        }
        #endregion //ICrcAdapter override
    }

    // Sort Comparer from 
    // http://support.microsoft.com/default.aspx?scid=KB;EN-US;Q319401
    internal class SortComparer<T> : System.Collections.Generic.IComparer<T>
    {
        private PropertyDescriptor m_PropDesc;
        private ListSortDirection m_Direction;

        public SortComparer(PropertyDescriptor propDesc, ListSortDirection direction)
        {
            m_PropDesc = propDesc;
            m_Direction = direction;
        }

        int System.Collections.Generic.IComparer<T>.Compare(T x, T y)
        {
            object xValue = m_PropDesc.GetValue(x);
            object yValue = m_PropDesc.GetValue(y);
            return CompareValues(xValue, yValue, m_Direction);
        }

        private int CompareValues(object xValue, object yValue, ListSortDirection direction)
        {
            int retValue = 0;
            // Values made only of digits compare numerically, so "9" sorts before "10". Other
            // values use IComparable or their string form.
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("^\\d+$");

            // Both values must be non-null, as ToString is called on each.
            string xStr = xValue.ToString();
            string yStr = yValue.ToString();

            if (r.IsMatch(xStr) && r.IsMatch(yStr))
            {
                UInt32 xUInt = Utility.UInt32Parse(xStr);
                UInt32 yUInt = Utility.UInt32Parse(yStr);
                if (xUInt < yUInt)
                {
                    retValue = -1;
                }
                else if (xUInt == yUInt)
                {
                    retValue = 0;
                }
                else if (xUInt > yUInt)
                {
                    retValue = 1;
                }
            }
            else if (xValue is IComparable)
            {
                retValue = ((IComparable)xValue).CompareTo(yValue);
            }
            else if (yValue is IComparable)
            {
                retValue = ((IComparable)yValue).CompareTo(xValue);
            }
            else if (!xValue.Equals(yValue))
            {
                retValue = xValue.ToString().CompareTo(yValue.ToString());
            }
            if (direction == ListSortDirection.Ascending)
            {
                return retValue;
            }
            else
            {
                // Descending order negates the ascending result.
                return retValue * -1;
            }
        }
    }
}
