using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
    /// <summary>
    /// Defines the data content used to identify Device Logix capabilities
    /// that will be reported under a device's 'Definision' object (e.g. does
    /// this device support Device Logix).
    /// </summary>
    public class DeviceLogixDefinitionData : RecordInfo
    {
        #region Constructors

        /// <summary>
        /// Instantiates a new instance of DeviceLogixDefinitionData.
        /// </summary>
        public DeviceLogixDefinitionData()
        {
            // Starts empty so equality, hashing and cloning can walk the list without null checks;
            // callers fill it before the record is frozen.
            DlxCapabilities = new List<byte>();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the set of DeviceLogix capability flags (bytes) for this record.
        /// </summary>
        public IList<byte> DlxCapabilities { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Determines whether the specified RecordInfo is equal to the current RecordInfo.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            // A null argument or a record of another type yields null here, so both cases report
            // not equal rather than throwing.
            DeviceLogixDefinitionData record = obj as DeviceLogixDefinitionData;
            if (record.RefEquals(null))
            {
                return false;
            }

            // Starts true so each compared part can only narrow the result; when the requested
            // record types exclude Data, every pair of definition records compares equal.
            bool eqResult = true;

            // Currently we can only get the data, so if we are not asked to compare
            // the data, don't bother to do it.
            if (recordType.HasFlag(RecordTypes.Database))
            {
                // Element-by-element comparison of the capability bytes, so the same bytes in a
                // different order are not equal.
                eqResult &= DlxCapabilities.SequenceEqual2(record.DlxCapabilities);
            }

            return eqResult;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current System.Object.
        /// </returns>
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(
                IntHashAlgorithm.GetSequenceHash(DlxCapabilities));
        }

        /// <summary>
        /// Clones RecordInfo in an unfrozen state.
        /// </summary>
        /// <returns>A new instance of the derived type.</returns>
        protected override RecordInfo CloneUnfrozenOverride()
        {
            // Copies the list so the unfrozen clone can be changed without touching this record,
            // which may already be frozen.
            return new DeviceLogixDefinitionData
            {
                DlxCapabilities = new List<byte>(DlxCapabilities)
            };
        }

        /// <summary>
        /// Called after this record was frozen.
        /// </summary>
        protected override void OnFrozen()
        {
            base.OnFrozen();

            // Swaps the list for a read-only view once frozen, so later Add or Remove calls throw
            // instead of changing a frozen record.
            DlxCapabilities = DlxCapabilities.AsReadOnly();
        }

        #endregion Methods
    }
}
