/*
 * Binds the dynamic peripheral module of a DPI device to the model. A static constructor registers
 * the definition, upload and download adapters for the module GUID, and Initialize registers the
 * per-instance live adapters and builds one DpiDynamicPeripheralItem per definition entry. Each
 * item maps a port number to parameter numbers of the manager's parameter class, so live data is
 * read and written through those parameters rather than stored here. Once all module data is
 * initialized, the parameter compare adapter is wrapped so dynamic peripheral parameters can be
 * filtered out of compares, and BlockParameters can hook a write test that blocks writes to those
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.DPI.BasicParameters;

namespace LORLEVEX.Model.DPI.DynamicPeripheral
{
    #region DpiDynamicPeripheralClass
    internal class DpiDynamicPeripheralClass : DpiModuleData, IDpiDynamicPeripheralClass
    {
        #region Constructor
        /// <summary>
        /// Runs once per type, before the first instance is used, so the adapter tables are filled
        /// before any device initializes; the upload/download key pairs the module GUID with the
        /// DpiMessage GUID, and the same key serves both the definition and the record download
        /// tables.
        /// </summary>
        static DpiDynamicPeripheralClass()
        {
            // Moduledata and Definition Adapter
            var moduleguid = typeof(IDpiDynamicPeripheralClass).GUID;
            IuxmlAdapters.IudxModuleDataDefinitionAdapters[moduleguid] = new DynamicPeripheralDefinitionIuxmlAdapter();

            //Definition to connection upload adapter
            var key2 = new DataToConnectionId(moduleguid, typeof(DpiMessage).GUID);
            Adapters.DefinitionConnectionAdapters[key2] = new DynamicPeripheralDefinitionDpiAdapter();

            //Record to connection upload to record adapter
            Adapters.RecordDownloadAdapters[key2] = new DynamicPeripheralUploadDownloadAdapter();
        }

        public DpiDynamicPeripheralClass()
            : base(typeof(IDpiDynamicPeripheralClass).GUID)
        {
        }
        #endregion Constructor        

        #region Private Fields
        private DynamicPeripheralDefinitionData m_definitionData = new DynamicPeripheralDefinitionData();

        private List<IDpiDynamicPeripheralItem> m_items = new List<IDpiDynamicPeripheralItem>();

        private Result m_blockParameters = Result.GetSuccessResult();
        #endregion Private Fields

        #region CacheableObject Memebers
        
        protected override Version Initialize(TaskToken token)
        {
            base.Initialize(token);

            // Unsupported devices get Math2.Version0 after base initialization and skip all
            // adapter registration and item creation, so Items stays empty and the live data calls
            // also exit early.
            if (!IsSupported)
            {
                return Math2.Version0;
            }
                       


            //Add Adapters
            Owner.CompareCacheAdapters[DataGuid] = new DynamicPeripheralLiveCompareAdapter(this);

            Owner.ConfigActualAdapters[DataGuid] = new DynamicPeripheralLiveConfigActualAdapter(this);

            // One adapter instance serves both the upload and the download port for this module's
            // DataGuid.
            var allAdapter = new DynamicPeripheralUploadDownloadAdapter(this);


            DeviceInfo.UploadPort.AllUploadAdapters[DataGuid] = allAdapter;
            DeviceInfo.DownloadPort.AllDownloadAdapters[DataGuid] = allAdapter;

            // Items are built from the definition as it is at this point, with 1-based instance
            // numbers: the third definition entry becomes instance 3. Assigning DefinitionData
            // later does not rebuild m_items.
            for (int i = 0; i < m_definitionData.Items.Count; ++i)
            {
                m_items.Add(new DpiDynamicPeripheralItem((ushort)(i + 1), m_definitionData.Items[i], this));
            }

            // The compare wrapper must wait until all module data exists, since it wraps whatever
            // parameter compare adapter has been registered by then.
            Owner.AllModuleDataInitialized += Owner_AllModuleDataInitialized;

            return DefinitionData.Version;
        }

        /// <summary>
        /// AddOrUpdate wraps the adapter already stored for the parameter class GUID, or installs a
        /// wrapper with a null base when none exists; such a wrapper's GetData always returns null.
        /// </summary>
        private void Owner_AllModuleDataInitialized(object sender, EventArgs e)
        {
            // These will be the compare channels that are passed along for all items
            Owner.CompareCacheAdapters.AddOrUpdate(typeof(IDpiParametersClass).GUID, new DynamicPeripheralLiveParameterCompareAdapter(this, null),
                (guid, oldAdapter) => new DynamicPeripheralLiveParameterCompareAdapter(this, oldAdapter));
        }

        public DynamicPeripheralDefinitionData DefinitionData
        {
            get { return m_definitionData; }
            set
            {
                Guard.ArgumentNotNull(value, nameof(value));
                m_definitionData = value;
            }
        }

        public override Boolean IsSupported
        {
            get
            {
                // Both checks read device info on every call: boot mode, or a missing dynamic
                // peripheral extended option, makes the module unsupported.
                if (DpiInterpreter.IsInBootMode(DeviceInfo.SupportBits.Data.Value))
                {
                    return false;
                }

                if (!(DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.DynamicPeriphearalObject)))
                {
                    return false;
                }

                return true;
            }
        }

        public IReadOnlyList<IDpiDynamicPeripheralItem> Items
        {
            get { return m_items; }
        }

        /// <summary>
        /// Collects the configuration-side parameters of every item: first selection, second
        /// selection and configured selector, not the actual-value parameters. Numbers with no item
        /// in the parameter class are skipped, a number shared by several items is listed once per
        /// occurrence, and each found item is cast to IDpiBasicParameterItem.
        /// </summary>
        public IList<IDpiBasicParameterItem> GetDynamicPeripheralParameters()
        {
            List<IDpiBasicParameterItem> parameters = new List<IDpiBasicParameterItem>();

            List<UInt16> parameterNumbers = new List<UInt16>();

            foreach(IDpiDynamicPeripheralItem item in Items)
            {
                parameterNumbers.Add(item.FirstParameterNumber);
                parameterNumbers.Add(item.SecondParameterNumber);
                parameterNumbers.Add(item.SelectorParameterNumberConfig);
            }


            foreach(var number in parameterNumbers)
            {
                IDpiParameterItem item;
                // When the lookup fails, item is left null and the check below skips it.
                Parameters.Items.TryGetValue(number, out item);
                if(item.IsNotNull())
                {
                    parameters.Add((IDpiBasicParameterItem)item);
                }
            }

            return parameters;
        }

        /// <summary>
        /// This module exposes no changing data, so every path lookup fails with a null result.
        /// </summary>
        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            changingData = null;
            return false;
        }

        public override string Description
        {
            get { return Resources.DynamicPeripheral_Description; }
        }

        protected override CacheableObject CloneWithoutData()
        {
            return new DpiDynamicPeripheralClass();
        }



        /// <summary>
        /// A non-success Result installs the write test on Node and a success Result removes it;
        /// removing before adding keeps the handler from being subscribed twice when failing values
        /// are set repeatedly.
        /// </summary>
        public Result BlockParameters
        {
            get { return m_blockParameters; }
            set
            {
                m_blockParameters = value;

                if(!m_blockParameters.IsSuccess())
                {
                    Node.TestCanWrite -= TestCanWriteHandeler;
                    Node.TestCanWrite += TestCanWriteHandeler;
                }
                else
                {
                    Node.TestCanWrite -= TestCanWriteHandeler;
                }
            }
        }



        public Boolean CompareClassNotParameters { get; set; }

        /// <summary>
        /// Only parameter values whose item is one of the dynamic peripheral parameters are
        /// affected, and their CanWrite is set to the blocking Result; null and other writables are
        /// left unchanged. The parameter list is rebuilt on every call.
        /// </summary>
        private void TestCanWriteHandeler(Object obj, TestCanWriteEventArgs e)
        {
            if (e.Writable.IsNull())
            {
                return;
            }

            var setableData = e.Writable as IDpiBasicParameterItemValue;
            if (setableData.IsNull())
            {
                return;
            }

            if(GetDynamicPeripheralParameters().Contains(setableData.ParameterItem))
            {
                e.CanWrite = BlockParameters;
            }
        }


        
        #endregion CacheableObject Memebers

        #region Read and Write Live Data

        /// <summary>
        /// Each item looks up its entry by port number; an item with no entry gets an empty
        /// DynamicPeripheralLiveItemData, so SetDataOrDefault receives null data for its three
        /// parameters instead of leaving them untouched.
        /// </summary>
        public void SetLiveData(DynamicPeripheralLiveData data,
                                            SetLiveDataOptions options,
                                            DateTime utcTimeStamp,
                                            UpdatedDataSet updater)
        {
            if(IsSupported == false)
            {
                return;
            }

            foreach (DpiDynamicPeripheralItem subItem in Items)
            {
                DynamicPeripheralLiveItemData itemData;
                if (!data.Items.TryGetValue(subItem.PortNumber, out itemData))
                {
                    itemData = new DynamicPeripheralLiveItemData();
                }
                subItem.SetData(itemData, options, utcTimeStamp, updater);
            }
        }


        /// <summary>
        /// Returns null on unsupported devices; otherwise the record carries the requested record
        /// types, ObjectVersion and one entry per item keyed by port number.
        /// </summary>
        public DynamicPeripheralLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            if (IsSupported == false)
            {
                return null;
            }

            var record = new DynamicPeripheralLiveData();

            record.RecordType = loadTypes;
            record.Version = ObjectVersion;


            foreach (DpiDynamicPeripheralItem subItem in Items)
            {
                var itemData = subItem.GetLiveData(loadTypes);
                record.Items.Add(subItem.PortNumber, itemData);
            }

            return record;
        }
        #endregion
    }
    #endregion DpiDynamicPeripheralClass

    #region DpiDynamicPeripheralItem
    /// <summary>
    /// Fixed view of one definition entry, holding its parameter numbers and the manager whose
    /// Parameters class resolves them.
    /// </summary>
    internal class DpiDynamicPeripheralItem : IDpiDynamicPeripheralItem
    {


        public DpiDynamicPeripheralItem(UInt16 instance, DynamicPeripheralDefinitionItemData definitionData, IDpiDynamicPeripheralClass manager)
        {
            Instance = instance;
            PortNumber = definitionData.PortNumber;
            FirstParameterNumber = definitionData.FirstSelectionParameterNumber;
            SecondParameterNumber = definitionData.SecondSelectionParameterNumber;
            FirstActualParameterNumber = definitionData.FirstActualParameterNumber;
            SecondActualParameterNumber = definitionData.SecondActualParameterNumber;
            SelectorParameterNumberConfig = definitionData.SelectorParmeterNumberConfig;
            SelectorParameterNumberActual = definitionData.SelectorParameterNumberActual;
            SelectorEnumerationValue = definitionData.SelectorEnumerationValue;
            // MappingData is a separate list holding the same entry objects as the definition's
            // mapping table, so freezing them here also freezes the definition's entries.
            MappingData = definitionData.MappingTable.ToList();
            Manager = manager;

            foreach(var item in MappingData)
            {
                item.Freeze();
            }
        }

        public UInt16 Instance { get; }

        public Byte PortNumber { get; }

        public UInt16 FirstParameterNumber { get; }

        public UInt16 SecondParameterNumber { get; }

        public UInt16 FirstActualParameterNumber { get; }

        public UInt16 SecondActualParameterNumber { get; }

        public UInt16 SelectorParameterNumberConfig { get; }

        public UInt16 SelectorParameterNumberActual { get; }

        public Byte SelectorEnumerationValue { get; }

        public IReadOnlyList<DynamicPeripheralDefinitionItemMappingTableData> MappingData { get;  }

        public IDpiDynamicPeripheralClass Manager { get; }


        /// <summary>
        /// Values come from the manager's parameter items; a parameter number with no item yields
        /// null for that field, since the null-conditional covers the whole chain.
        /// </summary>
        internal DynamicPeripheralLiveItemData GetLiveData(RecordTypes loadTypes)
        {
            var record = new DynamicPeripheralLiveItemData();
            if (loadTypes.HasFlag(RecordTypes.ConfigNvsData))
            {
                record.FirstSelectionParameterValue = Manager.Parameters.Items.TryGetValueOrDefault(FirstParameterNumber)?.InternalValue.Data.Value.GetUIntToWrite();
                record.SecondSelectionParameterValue = Manager.Parameters.Items.TryGetValueOrDefault(SecondParameterNumber)?.InternalValue.Data.Value.GetUIntToWrite();
                record.SelectorParameterValue = Manager.Parameters.Items.TryGetValueOrDefault(SelectorParameterNumberConfig)?.InternalValue.Data.Value.GetUIntToWrite();
            }
            
            // When both flags are set, the configuration selector value read above is kept.
            if(loadTypes.HasFlag(RecordTypes.VolatileData))
            {
                record.FirstSelectionParameterValueActual = Manager.Parameters.Items.TryGetValueOrDefault(FirstActualParameterNumber)?.InternalValue.Data.Value.GetUIntToWrite();
                record.SecondSelectionParameterValueActual = Manager.Parameters.Items.TryGetValueOrDefault(SecondActualParameterNumber)?.InternalValue.Data.Value.GetUIntToWrite();
                if (!loadTypes.HasFlag(RecordTypes.ConfigNvsData))
                {
                    record.SelectorParameterValue = Manager.Parameters.Items.TryGetValueOrDefault(SelectorParameterNumberActual)?.InternalValue.Data.Value.GetUIntToWrite();
                }
            }

            return record;
        }

        /// <summary>
        /// Writes only the configuration-side parameters; the actual-value parameter numbers are
        /// read by GetLiveData but never written here.
        /// </summary>
        internal void SetData(DynamicPeripheralLiveItemData toLoad,
                              SetLiveDataOptions options,
                              DateTime utcTimeStamp,
                              UpdatedDataSet updater)
        {

            SetParameterValue(FirstParameterNumber, toLoad.FirstSelectionParameterValue, options, utcTimeStamp, updater);
            SetParameterValue(SecondParameterNumber, toLoad.SecondSelectionParameterValue, options, utcTimeStamp, updater);
            SetParameterValue(SelectorParameterNumberConfig, toLoad.SelectorParameterValue, options, utcTimeStamp, updater);

        }


        /// <summary>
        /// An unknown parameter number is ignored. A present value is converted to internal
        /// parameter data by the basic parameter item, and a null value passes null data to
        /// SetDataOrDefault.
        /// </summary>
        private void SetParameterValue(UInt16 parameterNumber,
                                        UInt32? parameterValue,
                                        SetLiveDataOptions options,
                                        DateTime utcTimeStamp,
                                        UpdatedDataSet updater)
        {
            if (!Manager.Parameters.Items.TryGetValue(parameterNumber, out IDpiParameterItem parameterItem))
            {
                return;
            }

            DpiParameterData parameterValueData = null;
            if (parameterValue.HasValue)
            {
                parameterValueData = ((IDpiBasicParameterItem)parameterItem).GetInternalValue(parameterValue.Value);
            }

            parameterItem.InternalValue.SetDataOrDefault(parameterValueData, options, utcTimeStamp, updater);
        }
    }
    #endregion DpiDynamicPeripheralItem
}
