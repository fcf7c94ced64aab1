/*
 * Builds the status and event module for a DPI device and the list of status event items through
 * which faults and alarms are read. A static constructor registers live, definition, IUXML and
 * language adapters for the faults, alarms and status event GUIDs. Initialize then picks one
 * layout from the device's support bits: items from the advanced status and event definition, a
 * fault item plus an alarm item, or a fault item alone. Items are numbered from 1, and
 * TryGetChangingData maps a path's item number onto that list before passing the rest of the path
 * to the item.
 */
namespace LORLEVEX.Model.DPI.StatusEvent
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.Core.Iuxml;
    using SD = LORLEVEX.Model.StdDrive;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.Message;
    using Properties = LORLEVEX.Model.DPI.Properties;

    internal class DpiStatusEventClass : DpiModuleData,
            IDpiStatusEventClass
    {
        /// <summary>
        /// Instance GUIDs for the three module-data objects. DpiFaultsClass and DpiAlarmsClass take
        /// their identity from the faults and alarms constants, and the static constructor uses all
        /// three as adapter keys.
        /// </summary>
        internal const String IDpiStatusEventGuid = "D4D2F9A8-0E7D-44C0-9CA4-88215EB96A71";
        internal const String IDpiFaultsGuid = "02FAE38C-5B12-4cad-9D10-C11045A23040";
        internal const String IDpiAlarmsGuid = "F613A62F-FFB9-4c45-9539-399A23B1224C";
 
        /// <summary>
        /// The definition holders start as empty instances and their setters reject null, so the
        /// getters never return null.
        /// </summary>
        private StatusEventDefinitionData m_definitionData = new StatusEventDefinitionData();
        private AlarmsDefinitionData m_alarmsDefinitionData = new AlarmsDefinitionData();
        private FaultsDefinitionData m_faultsDefinitionData = new FaultsDefinitionData();
        /// <summary>
        /// Filled only by the Initialize methods, in item-number order, so list position plus one
        /// is the item number used in paths.
        /// </summary>
        private List<IDpiStatusEventItem> m_items = new List<IDpiStatusEventItem>();

        #region Static registration

        /// <summary>
        /// Runs once before the type is first used, so the adapter tables are filled before any
        /// instance initializes. Each assignment uses the indexer, so a repeated key replaces the
        /// earlier adapter instead of throwing.
        /// </summary>
        static DpiStatusEventClass()
        {
            // Register Live's and Definition's DPI adapters
            //
            // Faults
            Guid faultsGuidInstance = Guid.Parse(IDpiFaultsGuid);
            // Live and definition adapters are keyed by the object GUID paired with the DpiMessage
            // type GUID, while IUXML adapters are keyed by the object GUID alone.
            DataToConnectionId DPIfaultsDataKey = new DataToConnectionId(faultsGuidInstance, typeof(DpiMessage).GUID);
            Adapters.ChangingDataToSourceAdapterFactories[DPIfaultsDataKey] = new FaultsDpiLiveAdapterFactory();
            Adapters.DefinitionConnectionAdapters[DPIfaultsDataKey] = new FaultsDefinitionDpiAdapter();
            IuxmlAdapters.IudxModuleDataDefinitionAdapters[faultsGuidInstance] = new FaultsDefinitionIuxmlAdapter();

            // Alarms
            Guid alarmsGuidInstance = Guid.Parse(IDpiAlarmsGuid);
            DataToConnectionId DPIalarmsDataKey = new DataToConnectionId(alarmsGuidInstance, typeof(DpiMessage).GUID);
            Adapters.ChangingDataToSourceAdapterFactories[DPIalarmsDataKey] = new AlarmsDpiLiveAdapterFactory();
            Adapters.DefinitionConnectionAdapters[DPIalarmsDataKey] = new AlarmsDefinitionDpiAdapter();
            IuxmlAdapters.IudxModuleDataDefinitionAdapters[alarmsGuidInstance] = new AlarmsDefinitionIuxmlAdapter();

            // Both Fault and Alarms use Status and Event Object. Only need IUXML adapter once but will need
            // it for each of the SetLanguageData instances.
            Guid statusEventGuidInstance = Guid.Parse(IDpiStatusEventGuid);
            DataToConnectionId statusEventKeys = new DataToConnectionId(statusEventGuidInstance, typeof(DpiMessage).GUID);
            Adapters.ChangingDataToSourceAdapterFactories[statusEventKeys] = new StatusEventDpiLiveAdapterFactory();
            Adapters.DefinitionConnectionAdapters[statusEventKeys] = new StatusEventDefinitionDpiAdapter();
            IuxmlAdapters.IudxModuleDataDefinitionAdapters[statusEventGuidInstance] = new StatusEventDefinitionIuxmlAdapter();

            // Always use StatusEvent for this information.
            SD.StdDriveAdapters.ConnectionLangAdapters[statusEventKeys] = new StatusEventLanguageDpiAdapter();
            SD.StdDriveAdapters.IudxLangAdapters[statusEventGuidInstance] = new StatusEventLanguageIuxmlAdapter();
        }

        #endregion

        /// <summary>
        /// Status Event object INSTANCE (e.g. "D4D2F9A8-0E7D-44C0-9CA4-88215EB96A71")
        /// </summary>
        public DpiStatusEventClass()
            : base(new Guid(IDpiStatusEventGuid))
        {
        }

        /// <summary>
        /// Returns the definition version of the layout chosen, or Math2.Version0 in boot mode,
        /// when no items are built and Items stays empty.
        /// </summary>
        protected override Version Initialize(TaskToken token)
        {
            base.Initialize(token);

            if (!IsSupported)
            {
                return Math2.Version0;
            }

            // The advanced object is checked first, so a device with both the advanced flag and
            // AlarmObj takes the definition-driven path and never builds the fixed fault and alarm
            // items.
            if (this.DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.AdvancedStatusAndEventObject))
            {
                return InitializeAdvancedStatusAndEvents(token);
            }
            else if (this.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.AlarmObj))
            {
                // Each initializer gets its own split token. C# evaluates arguments left to right,
                // so the fault item is added first as item 1 and the alarm item second as item 2.
                List<TaskToken> tokens = token.Split(2);
                return Math2.Max(InitializeFaults(tokens[0]), InitializeAlarms(tokens[1]));
            }
            else
            {
                return InitializeFaults(token);
            }
        }

        /// <summary>
        /// Builds the single fault item from FaultsDefinitionData as it stands when Initialize
        /// runs, and returns that definition's version.
        /// </summary>
        private Version InitializeFaults(TaskToken token)
        {
            // Get the key for the cached live data adapter
            Object cachedValue;
            // The factory is looked up under the faults GUID and the connection's primary type,
            // not the DpiMessage key used at registration. The as cast below gives null if the
            // stored object is not an IStatusEventDpiLiveAdapterFactory.
            Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(
                new DataToConnectionId(
                    new Guid(IDpiFaultsGuid),
                    this.Connection.PrimaryConnectionType),
                out cachedValue);

            IStatusEventDpiLiveAdapterFactory statusEventDpiLiveAdapterFactory = cachedValue as IStatusEventDpiLiveAdapterFactory;

            // Supports all queue clear operations (since this is outside the boot-mode test).
            //
            StatusEventItemSupportBits supportBits = StatusEventItemSupportBits.SupportsClearEvents | StatusEventItemSupportBits.SupportsClearQueue;

            // Product will generate an error if the clear event operation is attempted.
            //
            if (this.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.DeviceIsPeripheral))
            {
                // Peripherals keep only queue clearing, which hides DpiEventClearCommand while
                // DpiEventQueueClearCommand can still appear.
                supportBits = StatusEventItemSupportBits.SupportsClearQueue;
            }

            // Item number 1, with queue depth NumberOfFaults and a parameter list built from the
            // first element of each FaultDataList tuple.
            DpiStatusEventItem faultsEventItem =
                new DpiStatusEventItem(this,
                supportBits,
                1,
                this.FaultsDefinitionData.NumberOfFaults,
                this.FaultsDefinitionData.FaultDataList.Select(a => a.Item1).ToList().AsReadOnly(),
                statusEventDpiLiveAdapterFactory);

            // Just one status event classes in an ESL system i.e. Faults. Only GS20, GS21, GH5, and GC100
            // will be read to this point since these products don't have the Advanced Status and Event Object.
            faultsEventItem.SetLanguageData(new StatusEventLanguageItemData
            {
                FunctionName = (Port.Number == 0)
                    ? Properties.Resources.Desc_StatusEvent_Fault
                    : Properties.Resources.Desc_StatusEvent_Event
            });

            m_items.Add(faultsEventItem);

            return FaultsDefinitionData.Version;
        }

        /// <summary>
        /// Same pattern as InitializeFaults for the alarm item: number 2, queue clearing only.
        /// Names are set here because SetLanguageData returns early for these devices.
        /// </summary>
        private Version InitializeAlarms(TaskToken token)
        {
            // Get the key for the cached live data adapter
            Object cachedValue;
            Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(
                new DataToConnectionId(
                    new Guid(IDpiAlarmsGuid),
                    this.Connection.PrimaryConnectionType),
                out cachedValue);

            IStatusEventDpiLiveAdapterFactory statusEventDpiLiveAdapterFactory = cachedValue as IStatusEventDpiLiveAdapterFactory;
            DpiStatusEventItem alarmsEventItem =
                new DpiStatusEventItem(this,
                StatusEventItemSupportBits.SupportsClearQueue,
                2,
                this.AlarmsDefinitionData.NumberOfAlarms,
                this.AlarmsDefinitionData.AlarmDataList.Select(a => a.Item1).ToList().AsReadOnly(),
                statusEventDpiLiveAdapterFactory);

            alarmsEventItem.SetLanguageData(new StatusEventLanguageItemData
            {
                FunctionName = Properties.Resources.Desc_StatusEvent_Alarm
            });

            m_items.Add(alarmsEventItem);

            return AlarmsDefinitionData.Version;
        }

        /// <summary>
        /// Creates one item per entry in DefinitionData.Items, each with its own support bits,
        /// queue depth and parameter list. All of them share the factory found under the status
        /// event GUID.
        /// </summary>
        private Version InitializeAdvancedStatusAndEvents(TaskToken token)
        {

            Object cachedValue;
            Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(
                new DataToConnectionId(
                    new Guid(IDpiStatusEventGuid),
                    this.Connection.PrimaryConnectionType),
                out cachedValue);

            IStatusEventDpiLiveAdapterFactory statusEventDpiLiveAdapterFactory = cachedValue as IStatusEventDpiLiveAdapterFactory;

            // Incremented before use in the loop, so the first definition entry becomes item 1;
            // three entries give items 1, 2 and 3.
            ushort itemIndex = 0;

            // Iterate over each of the Status Event Items read in the definition in order (starting
            // with the first Item e.g. Fault, then Alarm, then Event).
            foreach (StatusEventDefinitionItemData sedid in DefinitionData.Items)
            {
                itemIndex++;

                DpiStatusEventItem item = new DpiStatusEventItem(this,
                    sedid.SupportBits,
                    itemIndex,
                    sedid.DepthOfQueue,
                    sedid.ParameterList.AsReadOnly(),
                    statusEventDpiLiveAdapterFactory);

                m_items.Add(item);
            }

            return DefinitionData.Version;
        }

        public StatusEventDefinitionData DefinitionData
        {   [System.Diagnostics.DebuggerStepThrough]
            get { return m_definitionData; }
            set
            {
                // Rejecting null here keeps the non-null guarantee set up by the field
                // initializer.
                Guard.ArgumentNotNull(value, "value");
                m_definitionData = value;
            }
        }

        public FaultsDefinitionData FaultsDefinitionData
        {   [System.Diagnostics.DebuggerStepThrough]
            get { return m_faultsDefinitionData; }
            set
            {
                Guard.ArgumentNotNull(value, "value");
                m_faultsDefinitionData = value;
            }
        }

        public AlarmsDefinitionData AlarmsDefinitionData
        {   [System.Diagnostics.DebuggerStepThrough]
            get { return m_alarmsDefinitionData; }
            set
            {
                Guard.ArgumentNotNull(value, "value");
                m_alarmsDefinitionData = value;
            }
        }

        /// <summary>
        /// Only boot mode makes this object unsupported. That state is read from the current
        /// support-bit data rather than the constant options.
        /// </summary>
        public override bool IsSupported
        {
            get
            {
                if (this.DeviceInfo.SupportBits.Data.Value.HasFlag(DpiProductSupportOptions.DeviceInBootMode))
                {
                    return false;
                }

                return true;
            }
        }

        #region Implementation of IDpiStatusEventClass

        /// <summary>
        /// Exposes the backing list through a read-only interface: callers cannot add items, but
        /// they see those added by Initialize.
        /// </summary>
        public IReadOnlyList<IDpiStatusEventItem> Items
        {   [System.Diagnostics.DebuggerStepThrough]
            get { return m_items; }
        }

        #endregion

        public override bool TryGetChangingData(String pathId, out LORLEVEX.Model.Core.IChangingData changingData)
        {
            ushort itemIndex;
            string restOfPath;
            // TryGetInstance splits the path into a 1-based item number and the remainder that the
            // item itself resolves.
            if (DpiStatusEventItem.TryGetInstance(pathId, out itemIndex, out restOfPath))
            {
                // Only non-zero Items are relevant, so any out of range number beyond the
                // supported value is an error.
                IDpiStatusEventItem obj;
                // The subtraction is done in int, so item number 0 gives -1 rather than wrapping.
                // Item 1 maps to Items[0] and item 3 to Items[2].
                if (!this.Items.TryGetAtReadOnly(itemIndex - 1, out obj))
                {
                    changingData = null;
                    return false;
                }

                // Finally, try to get the data item by path from the Item object, returning
                // that directly.
                return ((DpiStatusEventItem)obj).TryGetChangingData(restOfPath, out changingData);
            }
            else
            {
                // Paths that do not name an item resolve to nothing.
                changingData = null;
                return false;
            }
        }

        public override String Description
        {
            get
            {
                return Properties.Resources.StatusEvents_Description;
            }
        }

        #region CacheableObject methods

        /// <summary>
        /// Returns a new object with empty definitions and no items; nothing from this instance is
        /// carried over.
        /// </summary>
        protected override LORLEVEX.Model.Core.CacheableObject CloneWithoutData()
        {
            return new DpiStatusEventClass();
        }

        #endregion
        #region IDpiStatusEventClass Members

        /// <summary>
        /// Applies language entries to items by position, so entry 0 goes to item 1, entry 1 to
        /// item 2, and so on.
        /// </summary>
        public void SetLanguageData(StatusEventLanguageData languageData)
        {
            // Return, not supported ESL so the Faults and Alarms already have their language data
            // set.
            if (!this.DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.AdvancedStatusAndEventObject))
            {
                return;
            }

            // Iterate over each of the items that were read based on the definition of the Status Event object
            for (int index = 0; index < Items.Count; ++index)
            {
                StatusEventLanguageItemData languageItemData;
                // A missing entry is replaced by an empty StatusEventLanguageItemData, so every
                // item is still updated. With three items and two entries, item 3 receives the
                // empty data.
                if (!languageData.Items.TryGetAt(index, out languageItemData))
                {
                    languageItemData = new StatusEventLanguageItemData();
                }

                ((DpiStatusEventItem)Items[index]).SetLanguageData(languageItemData);
            }
        }

        #endregion
    }
}
