/*
 * Represents a device's diagnostic module: it decides whether the device supports diagnostics,
 * builds one item per diagnostic from definition data, and exposes those items under three
 * interfaces. The static constructor registers DPI and Iuxml adapters for this module's GUID.
 * Initialize needs DefinitionData in place: it registers cache and upload adapters, creates the
 * items, attaches read sources and reapplies any language data stored earlier. TryGetChangingData,
 * SetLanguageData and GetLiveData then work over the created items, with SyncRoot serialising
 * language updates.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace LORLEVEX.Model.DPI.Diagnostics
{
    class DpiDiagnosticsClass : DpiModuleData,
        IDpiDiagnosticsClass
    {
        internal const string IDpiDiagnosticsGuid = "8CC8F8D6-326F-416b-A441-9A1C7454E51A";

        public bool IsUnicode
        {
            // Recomputed from the current extended support bits on every read.
            get { return DpiInterpreter.IsUnicode(this.DeviceInfo.ExtendedSupportBits.Data.Value); }
        }

        public object SyncRoot { get; private set; }

        public DiagnosticDefinitionData DefinitionData { get; set; } = new DiagnosticDefinitionData();

        public ISet<UInt16> BlockedItems { get; } = new BlockingSet<UInt16>();

        #region IDpiDevice Members

        public override bool IsSupported
        {
            // Supported only when the device is not in boot mode and its constant support options
            // include the diagnostic object.
            get { return !this.DeviceInfo.SupportBits.Data.Value.HasFlag(DpiProductSupportOptions.DeviceInBootMode) && this.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.DiagnosticObj); }
        }

        #endregion IDpiDevice Members

        /// <summary>
        /// The same item objects go into all three lists under the same instance key, each list
        /// typed for a different interface.
        /// </summary>
        private SortedList<UInt16, IDpiDiagnosticItem> m_diagnostics = new SortedList<UInt16, IDpiDiagnosticItem>();
        private SortedList<UInt16, IDpiBasicParameterItem> m_basicDiagnostics = new SortedList<UInt16, IDpiBasicParameterItem>();
        private SortedList<UInt16, IStdDriveParameterItem> m_stdParameters = new SortedList<ushort, IStdDriveParameterItem>();

        private ReadOnlySortedList<UInt16, IDpiDiagnosticItem> m_readOnlyDiagnostics;
        private ReadOnlySortedList<UInt16, IDpiBasicParameterItem> m_readOnlyBasicDiagnostics;
        private ReadOnlySortedList<UInt16, IStdDriveParameterItem> m_readOnlyStdParameters;

        /// <summary>
        /// Keeps the last language data so Initialize can apply it to items created after it was
        /// set.
        /// </summary>
        DiagnosticLanguageData m_langData = null;

        /// <summary>
        /// The DPI registries are keyed by the module GUID paired with DpiMessage's type GUID,
        /// while the Iuxml and live-utility registries use the module GUID alone. Assignment
        /// replaces any existing entry for a key.
        /// </summary>
        static DpiDiagnosticsClass()
        {
            //----------------------------------------------------
            // DPI Adapters
            //----------------------------------------------------
            var key = new DataToConnectionId(new Guid(IDpiDiagnosticsGuid),
                typeof(DpiMessage).GUID);
            Adapters.ChangingDataToSourceAdapterFactories[key] = new DpiDiagnosticReadSourceFactory();
            Adapters.DefinitionConnectionAdapters[key] = new DiagnosticsDefinitionDpiAdapter();
            StdDriveAdapters.ConnectionLangAdapters[key] = new DiagnosticsLanguageDpiAdapter();

            //---------------------------------------------------
            // Iuxml Adapters
            //---------------------------------------------------
            var type = new Guid(IDpiDiagnosticsGuid);
            IuxmlAdapters.IudxModuleDataDefinitionAdapters[type] = new DiagnosticDefinitionIuxmlAdapter();
            StdDriveAdapters.IudxLangAdapters[type] = new DiagnosticLanguageIuxmlAdapter();

            //----------------------------------------------------
            // Converters
            //----------------------------------------------------
            Adapters.LiveUtilityAdapters[type] = new ParametersLiveUtilityAdapter();
        }

        public DpiDiagnosticsClass()
            : base(new Guid(IDpiDiagnosticsGuid))
        {
            this.SyncRoot = new Object();
            m_readOnlyDiagnostics = new ReadOnlySortedList<ushort, IDpiDiagnosticItem>(m_diagnostics);
            m_readOnlyBasicDiagnostics = new ReadOnlySortedList<ushort, IDpiBasicParameterItem>(m_basicDiagnostics);
            m_readOnlyStdParameters = new ReadOnlySortedList<ushort, IStdDriveParameterItem>(m_stdParameters);
        }

        protected override CacheableObject CloneWithoutData()
        {
            // Returns a new, empty instance; no definition, items or language data are carried
            // over.
            return new DpiDiagnosticsClass();
        }

        protected override Version Initialize(TaskToken token)
        {
            base.Initialize(token);
            // An unsupported device gets no adapters or items and reports Version0 instead of the
            // definition's version.
            if (!IsSupported)
                return Math2.Version0;
            ((IModuleNode)this.Owner).RecordCacheAdapters[this.DataGuid] = new ParametersLiveCacheAdapter(this);
            DiagnosticUploadAdapter adapter = new DiagnosticUploadAdapter(this);
            this.DeviceInfo.UploadPort.UploadAdapters.Add(adapter);
            foreach (var kvp in DefinitionData.Diagnostics)
            {
                // Create may return null; such definitions are skipped and get no entry in any of
                // the three lists.
                var item = DpiDiagnosticItem.Create(this, kvp.Key, kvp.Value);
                if (item != null)
                {
                    m_diagnostics.Add(kvp.Key, item);
                    m_basicDiagnostics.Add(kvp.Key, item);
                    m_stdParameters.Add(kvp.Key, item);
                }
            }

            // Update data sources
            object o;
            // The factory is looked up for the connection's primary type. When none is registered,
            // the items' read sources are left untouched.
            Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(new DataToConnectionId(
                new Guid(IDpiDiagnosticsGuid), Connection.PrimaryConnectionType), out o);
            var factory = o as IReadSourceFactory;
            if (factory.IsNotNull())
            {
                foreach (var item in Items.Values)
                {
                    ((DpiDiagnosticItem)item).UpdateReadSources(factory);
                }
            }

            // Language data set before Initialize reached no items, because none existed yet;
            // applying it again here gives the new items their texts.
            if (m_langData.IsNotNull())
                SetLanguageData(m_langData);

            return DefinitionData.Version;
        }

        #region IDpiParameterClass Members

        public ReadOnlySortedList<UInt16, IDpiDiagnosticItem> Items
        {
            [DebuggerStepThrough]
            get { return m_readOnlyDiagnostics; }
        }

        ReadOnlySortedList<UInt16, IDpiBasicParameterItem> IDpiBasicParametersClass.Items
        {
            [DebuggerStepThrough]
            get { return m_readOnlyBasicDiagnostics; }
        }

        #endregion IDpiParameterClass Members
        /// <summary>
        /// Splits the path into an item instance and a sub-instance. An unparsable path or an
        /// unknown instance returns false with a null result; otherwise the item resolves the
        /// sub-instance.
        /// </summary>
        public override Boolean TryGetChangingData(String pathId, out IChangingData changingData)
        {
            UInt16 instance;
            String subInstance;
            if (DpiDiagnosticItem.TryGetInstance(pathId, out instance, out subInstance))
            {
                IDpiDiagnosticItem item;
                if (!Items.TryGetValue(instance, out item))
                {
                    changingData = default(IChangingData);
                    return false;
                }
                return ((DpiDiagnosticItem)item).TryGetChangingData(subInstance, out changingData);
            }
            changingData = default(IChangingData);
            return false;
        }

        #region IDpiDiagnosticsClass Members

        public override String Description
        {
            get { return Properties.Resources.Diagnostic_Description; }
        }

        #endregion IDpiDiagnosticsClass Members


        #region IStdDriveParameterClass Members

        ReadOnlySortedList<UInt16, IStdDriveParameterItem> IStdDriveParameterClass.Items
        {
            [DebuggerStepThrough]
            get { return m_readOnlyStdParameters; }
        }


        #endregion

        #region IDpiDiagnosticsClass Members


        public void SetLanguageData(DiagnosticLanguageData langData)
        {
            Guard.ArgumentNotNull(langData, "langData");
            m_langData = langData;
            lock (SyncRoot)
            {
                DiagnosticLanguageItemData v;
                // Items with no entry in langData share one frozen empty entry, so every item
                // receives language data and none receives null.
                DiagnosticLanguageItemData emptyLang = new DiagnosticLanguageItemData();
                ((FreezableBase)emptyLang).Freeze();
                foreach (DpiDiagnosticItem item in this.Items.Values)
                {
                    if (!langData.Diagnostics.TryGetValue(item.Instance, out v))
                        v = emptyLang;
                    item.SetLanguageData(v);
                }

                // A separate pass runs only after every item has its own language data, so no item
                // reloads link language while later items still hold the old data.
                foreach (IDpiDiagnosticItem item in this.Items.Values)
                {
                    ((DpiDiagnosticItem)item).ReloadLinkLanguage();
                }
            }
        }

        #endregion
        public void SetLiveData(ParameterLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
        }

        /// <summary>
        /// Returns null when unsupported. Otherwise it adds each item whose value differs from its
        /// default, or every item when SaveDefaultDataAlso is set. Config items need ConfigNvsData
        /// and all other items need VolatileData. Example: a config item with value 7 and default 5
        /// is included for ConfigNvsData alone but left out for VolatileData alone.
        /// </summary>
        public ParameterLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            if (!IsSupported)
                return null;
            ParameterLiveData result = new ParameterLiveData();
            result.RecordType = loadTypes;
            result.Version = ObjectVersion;
            bool loadConfigParameters = loadTypes.HasFlag(RecordTypes.ConfigNvsData);
            bool loadUserParameters = loadTypes.HasFlag(RecordTypes.VolatileData);
            bool loadAll = options.HasAnyFlag(GetLiveDataOptions.SaveDefaultDataAlso);
            foreach (IDpiDiagnosticItem item in Items.Values)
            {
                UInt32 livevalue;
                livevalue = item.InternalValue.Data.Value.GetUIntToWrite();
                // Both sides are compared in the 32-bit form from GetUIntToWrite, which is also
                // the value stored in the result.
                if (livevalue != item.DefaultInternalData.Data.Value.GetUIntToWrite() || loadAll)
                {
                    if ((item.IsConfigParameter && loadConfigParameters) || (!item.IsConfigParameter && loadUserParameters))
                    {
                        result.Parameters.Add(item.Instance, new ParameterLiveItemData()
                        {
                            Value = livevalue
                        });
                    }
                }
            }
            return result;
        }
    }
}
