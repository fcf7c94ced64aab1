using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive;
using System.Diagnostics;
namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// Catalog settings for time zones; frozen instances reject every setter.
    /// </summary>
    public class TimeCatalogData : FreezableBase
    {
        private IDictionary<string, UInt16> m_timeZoneMap = new Dictionary<string, UInt16>();

        UInt16 m_defaultActiveTimeZoneID;
        Boolean m_forceTimezoneOutsideConfigBlocks;

        /// default active timezone ID/Number as set in Timer node, also as set from Live data write
        public UInt16 DefaultActiveTimeZoneID
        {
            [DebuggerStepThrough]
            get { return m_defaultActiveTimeZoneID; }
            set { FailIfImmutable(); m_defaultActiveTimeZoneID = value; }
        }

        /// Timezone Catalog Map of timezone name to Timezone ID reference used for default setting from live data
        public IDictionary<String, UInt16> TimeZoneMap 
        { 
            [DebuggerStepThrough]
            get { return m_timeZoneMap; }
            // Replacing the map bypasses the read-only wrap done at freeze only while unfrozen,
            // since FailIfImmutable guards it.
            set { FailIfImmutable(); m_timeZoneMap = value; }
        }
        
        /// When using HMI timezone management :   
        /// should live data changes sent to devices mark Config Blocks dirty (false), or is changing time zone via
        /// live data normal and should not mark config blocks dirty (true)
        public Boolean ForceTimezoneOutsideConfigBlocks
        {
            [DebuggerStepThrough]
            get { return m_forceTimezoneOutsideConfigBlocks; }
            set { FailIfImmutable(); m_forceTimezoneOutsideConfigBlocks = value; }
        }

        public override IFreezable CloneUnfrozen()
        {
            var unfrozenClone = new TimeCatalogData
			{
                DefaultActiveTimeZoneID = this.DefaultActiveTimeZoneID,
                ForceTimezoneOutsideConfigBlocks = this.ForceTimezoneOutsideConfigBlocks
            };
            // Entries are copied into the clone's own new dictionary, so editing the clone leaves
            // this map unchanged.
            unfrozenClone.TimeZoneMap.AddRange(TimeZoneMap);

            return unfrozenClone;
        }

        public override bool Equals(object obj)
        {
            var otherRecord = obj as TimeCatalogData;

            if (otherRecord.IsNull()) return false;

            // Map equality is by contents, matching the content hash used in GetHashCode.
            return this.DefaultActiveTimeZoneID == otherRecord.DefaultActiveTimeZoneID &&
                ForceTimezoneOutsideConfigBlocks == otherRecord.ForceTimezoneOutsideConfigBlocks &&
                TimeZoneMap.DictionaryEqual(otherRecord.TimeZoneMap);
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode
            (
                this.DefaultActiveTimeZoneID,
                this.ForceTimezoneOutsideConfigBlocks,
                this.TimeZoneMap.GetDictionaryHash()
            );
        }

        protected override void OnFrozen()
        {
            base.OnFrozen();
            // After freezing, the map is swapped for a read-only view, so holders of TimeZoneMap
            // can no longer modify it.
            this.m_timeZoneMap = m_timeZoneMap.AsReadOnly();
        }

    }
}
