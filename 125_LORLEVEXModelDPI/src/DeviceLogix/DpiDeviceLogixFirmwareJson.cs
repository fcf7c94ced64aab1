//*************************************************************************************************
//  DpiDeviceLogixFirmwareJson.cs
//  File defines the Json being executed on the device
//
//*************************************************************************************************

using System;
using System.Linq;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;

//TMPX using static LORLEVEX.Utilities.DeviceLogix.DeviceLogixConstants;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
    /// <summary>Represents the DPI DeviceLogix firmware JSON.</summary>
    /// <seealso cref="LORLEVEX.Model.Core.IChangingData{T}" />  
    class DpiDeviceLogixFirmwareJson :
                BasicChangingData<SoftwareDlxJson, IDpiDeviceLogixClass>,
                IDpiDeviceLogixFirmwareJson
    {
        #region Datum Paths

        /// <summary>The data value's path name.</summary>
        public const String PathName = "FirmwareJson";

        #endregion Datum Paths

        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="DpiDeviceLogixFirmwareJson"/> class.</summary>
        /// <param name="owner">The owner.</param>  
        public DpiDeviceLogixFirmwareJson(IDpiDeviceLogixClass owner)
            : base(owner, PathName)
        { }

        #endregion Constructor

        #region Public & Protected Methods

        internal void Initialize(DeviceLogixPlugin plugin)
        {
            m_plugin = plugin;
        }

        #endregion Public & Protected Methods

        #region BasicChangingData

        /// <summary>Gets or sets the read source.</summary>
        /// <value>The read source.</value>
        public override IReadable ReadSource
        {
            get
            {
                // Reads come from the HLP data's read source, so refreshing the firmware tag
                // description shares that read instead of having its own.
                return Manager.HlpData.ReadSource;
            }
            // Assignments are ignored; the read source is always taken from the manager's HLP
            // data.
            set
            {
            }
        }

        /// <summary>Gets a new datum composed with this object's path, given values, and given time stamp.</summary>
        /// <param name="value">A value from which this datum is defined.</param>
        /// <param name="utcTimeStamp">The UTC time stamp.</param>
        /// <returns>A new <see cref="Datum{T}" /> instance composed from the given values.</returns>
        public override Datum<SoftwareDlxJson> GetData(SoftwareDlxJson value,
                                                       DateTime utcTimeStamp)
            => new Datum<SoftwareDlxJson>(value, String.Empty, utcTimeStamp);

        /// <summary>Gets a description (like a tool tip) of the whole data value.</summary>
        /// <value>The <see cref="System.String" /> description.</value>
        public override String Description
            => Resources.DeviceLogixJson_Desc;

        /// <summary>Gets a default value for this object.</summary>
        /// <value>The default <see cref="SoftwareDlxJson"/>.</value>
        public override Datum<SoftwareDlxJson> Default
        {
            get
            {
                // Created lazily once; the default is an empty tag list stamped with
                // DateTime.MinValue.
                if (m_default.IsNull())
                {
                    var items = Enumerable.Empty<SoftwareDlxJsonItem>();

                    m_default = GetData(new SoftwareDlxJson(items),
                                        DateTime.MinValue);
                }

                return m_default;
            }
        }

        /// <summary>Sets the data value instance with new data.</summary>
        /// <param name="data">A new data value instance.</param>
        /// <param name="updater">The update set, contains the committed changed units where this unit can be added.</param>
        /// <returns><c>true</c> if the set is allowed and different from the current value; otherwise, <c>false</c>.</returns>
        public override Boolean SetData(Datum data,
                                        UpdatedDataSet updater)
        {
            // The base result is returned unchanged, so whether the value changed is decided
            // before the software tag list is updated.
            var retVal = base.SetData(data, updater);

            // The lock keeps the software description from changing between reading its current
            // value and writing the filtered one.
            lock (Manager.SoftwareJson.SyncRoot)
            {
                // The current software tags are combined with the new firmware tags, and only the
                // tags accepted by GetValidTags are kept; this cast throws if the datum is not a
                // SoftwareDlxJson datum.
                var validTags = Manager.SoftwareJson.GetValidTags(Manager.SoftwareJson.Data.Value,
                                                                  ((Datum<SoftwareDlxJson>)data).Value);

                // This runs even when the base set reported no change, so the software tags are
                // always refreshed with the firmware time stamp.
                Manager.SoftwareJson.SetData(validTags,
                                             data.UtcTimeStamp,
                                             updater);
            }

            return retVal;
        }

        #endregion BasicChangingData

        #region Private Fields

        private Datum<SoftwareDlxJson> m_default;

        private DeviceLogixPlugin m_plugin;

        #endregion Private Fields
    }
}
