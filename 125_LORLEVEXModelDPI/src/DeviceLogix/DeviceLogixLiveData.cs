using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
    /// <summary>
    /// Contains live data for the DeviceLogix client.
    /// </summary>
    public class DeviceLogixLiveData : RecordInfo
    {
        /// <summary>
        /// Starts as an empty JSON set so SoftwareJson is never null, matching the null guard in
        /// its setter.
        /// </summary>
        private SoftwareDlxJson m_softwareJson = new SoftwareDlxJson(Enumerable.Empty<SoftwareDlxJsonItem>());
        
        #region Constructor

        /// <summary>
        /// Instantiates a new instance of DeviceLogixLiveData
        /// </summary>
        public DeviceLogixLiveData()
        {
            // Initializations
            // Create new objects for all array types in device classes to
            // ensure that there are no null references at run time.
            DlxHlpData = new List<byte>();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets the set of device logix hlp data bytes.
        /// </summary>
        public IList<byte> DlxHlpData { get; private set; }

        /// <summary>
        /// Gets an object representing the set of software logic bits in JSON
        /// format.
        /// </summary>
        public SoftwareDlxJson SoftwareJson
        {
            get
            {
                return m_softwareJson;
            }
            set
            {
                // Null is refused so Equals and GetHashCode can call into SoftwareJson without
                // checks.
                Guard.ArgumentNotNull(value, nameof(value));

                // Must come before the assignment, so a frozen record throws and keeps its old
                // value.
                FailIfImmutable();
                m_softwareJson = value;
            }
        }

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
            DeviceLogixLiveData record = obj as DeviceLogixLiveData;
            if (record.RefEquals(null))
            {
                return false;
            }

            // Both the help bytes and the software JSON are compared only when Values is
            // requested; with any other record types, two live data records always compare equal.
            bool eqResult = true;
            if (recordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                eqResult &= DlxHlpData.SequenceEqual2(record.DlxHlpData);
                // Uses the SoftwareJson type's own Equals, so what counts as equal here is up to
                // that type.
                eqResult &= SoftwareJson.Equals(record.SoftwareJson);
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
            // Hashes the help bytes by content and includes the JSON object, so records that
            // compare equal on Values get the same hash.
            return IntHashAlgorithm.GetHashCode(
                IntHashAlgorithm.GetSequenceHash(DlxHlpData),
                SoftwareJson);
        }

        /// <summary>
        /// Clones RecordInfo in an unfrozen state.
        /// </summary>
        /// <returns>A new instance of the derived type.</returns>
        protected override RecordInfo CloneUnfrozenOverride()
        {
            // The help bytes get a fresh list, but the JSON object is shared by reference with the
            // clone; assigning it goes through the setter while the new record is still unfrozen.
            return new DeviceLogixLiveData
            {
                DlxHlpData = new List<byte>(DlxHlpData),
                SoftwareJson = SoftwareJson
            };
        }

        /// <summary>
        /// Called when this object is frozen
        /// </summary>
        protected override void OnFrozen()
        {
            base.OnFrozen();

            // Only the byte list needs wrapping; after freezing, the SoftwareJson setter already
            // refuses changes.
            DlxHlpData = DlxHlpData.AsReadOnly();
        }

        #endregion Methods
    }
}
